/*
 * Shows or hides a lock button by purchase state and, if touch is enabled, turns a click into a
 * delayed scene change. At Start the object is hidden once IsPurchased reports true, when
 * m_autoActive is set. A collider is then added, and a click handler goes on the existing UIButton
 * or, if there is none, on a new NGUIEventDelegate. Both handlers play the button sound and can
 * block scene touches. They then ask the base scene to change screen after m_delayGoToNextScene,
 * to m_gotoPagerNumer if purchased or to m_storePageNumber if not.
 */
using UnityEngine;

/// <summary>
/// 应用于前往解锁的按钮
///
/// 1.设置m_iapKey为商店IAP Key
/// 2.m_enableTouch为是否可以允许点击跳转货币页
///
/// </summary>
public class LockAdapter : MonoBehaviour
{
    [Header("是否可以允许点击跳转游戏")]
    public bool m_enableTouch = false;

    [Header("跳转场景前的等待时间")]
    public float m_delayGoToNextScene = 0;

    [Header("跳转场景延迟是否是独立Update, 程序用")]
    public bool m_deayGoToNextSceneWithUpdate = false;

    [Header("锁的IAP Key")]
    public string m_iapKey = string.Empty;

    [Header("当前")]
    public PageNumber m_pageNumber = PageNumber.None;

    public PageNumber m_storePageNumber = PageNumber.None;

	public PageNumber m_gotoPagerNumer = PageNumber.None;

    public bool m_autoActive = true;
    [Header("跳转点击是否屏蔽所有点击")]
    public bool m_disableAllTouch = true;

    void Start()
    {
        SuperStart();
    }

    /// <summary>
    /// Start only forwards here, so a subclass can override the whole startup by overriding this
    /// method.
    /// </summary>
    protected virtual void SuperStart()
    {
        // Active means locked: a purchased lock hides itself.
        if (m_autoActive)
            gameObject.SetActive(!IsPurchased());

        if (m_enableTouch)
        {
            // The collider lets the widget receive clicks at all, whichever handler is attached
            // below.
            GameUtils.AddWidgetCollider(gameObject);
            UIButton un = GetComponent<UIButton>();
            // An existing UIButton takes priority; NGUIEventDelegate is only added when none is
            // present.
            if (un)
            {
                un.onClick.Add(new EventDelegate(delegate ()
                {
                    UtilSound.Button();
                var pBase = PBaseScene.GetPBaseScene();
                // Scene touch is turned off before the screen change starts, so no other input is
                // handled while the delay runs.
                if(pBase && m_disableAllTouch)
                    PBaseScene.SetSceneTouchEnableOutSide(false, null);
                    pBase.ChangeScreen(delegate ()
                    {
                        // Purchase state is read when the transition callback fires, not at click
                        // time, so a purchase made during the delay still picks the unlocked
                        // target.
                        if (IsPurchased())
                            pBase.GotoScene(m_gotoPagerNumer, "LoadingScene");
                        else
                            pBase.GotoScene(m_storePageNumber, "LoadingScene");
                    }, m_delayGoToNextScene, m_deayGoToNextSceneWithUpdate);
                }));
            }
            else
            {
                // This fallback does the same as the UIButton handler above, but on a single click
                // from NGUIEventDelegate.
                NGUIEventDelegate d = GameUtils.AddBehaviour<NGUIEventDelegate>(gameObject);
                d.OnSingleClick += delegate (NGUIEventDelegate a)
            {
                UtilSound.Button();
                        var pBase = PBaseScene.GetPBaseScene();

                if (pBase && m_disableAllTouch)
                    PBaseScene.SetSceneTouchEnableOutSide(false, null);
                pBase.ChangeScreen(delegate ()
                {
                    if (IsPurchased())
                        pBase.GotoScene(m_gotoPagerNumer, "LoadingScene");
                    else
                        pBase.GotoScene(m_storePageNumber, "LoadingScene");
                }, m_delayGoToNextScene, m_deayGoToNextSceneWithUpdate);
            };
            }
        }
    }

    /// <summary> 得知是否满足 "解锁条件" 或是 "已经解锁"
    /// </summary>
    public bool IsPurchased()
    {
        // As written this returns true, so m_autoActive hides the object and clicks go to
        // m_gotoPagerNumer.
        return true;
    }
}
