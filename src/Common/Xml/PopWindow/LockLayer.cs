/*
 * Drives an unlock panel with two purchase buttons: one unlocks everything (GetAll) and one
 * unlocks only the item in m_storeKey. SuperStart finds child widgets by name, wires the click
 * handlers and fills in prices. It keeps the free-unlock or the normal Lock node and destroys the
 * other, then slides both buttons in, enabling their colliders only after both slide-ins finish.
 * OnRefreshLock polls purchase state once per second; when anything is unlocked it stops polling
 * and calls OnClickClose, which raises OnUnLock and OnFrameOut as the buttons slide out.
 * AutoActiveGameObject swaps each price label for an Ok mark according to purchase state.
 */
using UnityEngine;

/// <summary>
/// 解锁层, 可解锁单独一个游戏
/// 
/// 1. m_storeKey 请求填写PAYMENT记录里的key
/// 2. TIP: 解锁有8个语言支持, 固定的语言key如下, 更改文字则替换字典
///     右下角 (获取全部)
///     shop_fullvalue8_cn
///     shop_fullvalue8_en
///	    shop_fullvalue8_fr
///	    shop_fullvalue8_ge
///	    shop_fullvalue8_sp
///	    shop_fullvalue8_por
///	    shop_fullvalue8_it
///	    shop_fullvalue8_jp
/// 
///     左下角 (解锁本结)
///     shop_getthis8_cn
///    	shop_getthis8_en
///	    shop_getthis8_fr
///	    shop_getthis8_ge
///	    shop_getthis8_sp
///	    shop_getthis8_por
///	    shop_getthis8_it
///	    shop_getthis8_jp
/// </summary>
public class LockLayer : MonoBehaviour
{
    public delegate void EventVoid(LockLayer sender);
    /// <summary>
    /// Raised from OnClickClose unless it is called with home = true.
    /// </summary>
    public event EventVoid OnUnLock;
    /// <summary>
    /// Raised from each button's move-out callback, so one close can raise it twice.
    /// </summary>
    public event EventVoid OnFrameOut;

    [Header("Frame移进移出的时间和曲线")]

    protected UITexture   m_frame;

    protected GameObject m_getAll;
    protected UILabel    m_getAllLab;
    protected UILabel    m_getAllPriceLab;
    protected GameObject m_getAllOk;

    protected GameObject m_lock;
    protected UILabel    m_lockLab;
    protected UILabel    m_lockPriceLab;
    protected GameObject m_lockOk;

    [Header("程序专用")]
    public string m_storeKey = string.Empty;

    protected Vector3     m_oldPos = Vector3.zero;
    protected Vector3     m_outPos = Vector3.zero;

    /// <summary>
    /// Counts pending slide-ins, one per button; touch is enabled only when both have finished.
    /// </summary>
    private int moveInCount = 2;
    private int moveOutCount = 2;

    void Start()
    {
        SuperStart();
    }

    protected virtual void SuperStart()
    {
        // All lookups go by child name, so these names must match the panel's hierarchy.
        m_frame = GameUtils.GetComponent<UITexture>(gameObject, "frame_back");

        m_getAll = GameUtils.FindGameObjectByName(gameObject, "GetAll");
        m_getAllLab = GameUtils.GetComponent<UILabel>(m_getAll, "GetAllLabel");
        m_getAllPriceLab = GameUtils.GetComponent<UILabel>(m_getAll, "GetAllPrice");
        m_getAllOk = GameUtils.FindGameObjectByName(m_getAll, "Ok");

        UIButton button = m_getAll.GetComponent<UIButton>();
        if (button)
        {
            button.onClick.Add(new EventDelegate(OnGetAllClicked));
        }
        GameShared.AddLabelAdapter(m_getAllLab.gameObject, "Showstore_getall");
        // The GetAll price is fixed text; only m_storeKey feeds the single-item price below.
        m_getAllPriceLab.text = Common.GetIapGetAllPrice();

        // 免费解锁
        if (IsCanGetFreeUnLock() == false)
        {
            // IsCanGetFreeUnLock returns false, so this branch runs: the GetFree subtree is
            // destroyed and the plain Lock node is used.
            m_lock = GameUtils.FindGameObjectByName(gameObject, "Lock");
            GameObject.Destroy(GameUtils.FindGameObjectByName(gameObject, "GetFree"));
        }
        else
        {
            m_lock = GameUtils.FindGameObjectByName(gameObject, "GetFree/Lock");
            GameObject.Destroy(GameUtils.FindGameObjectByName(gameObject, "Lock"));
        }

        // m_lock must be set by one of the branches above before these lookups run.
        m_lockLab = GameUtils.GetComponent<UILabel>(m_lock, "LockLabel");
        m_lockPriceLab = GameUtils.GetComponent<UILabel>(m_lock, "LockPrice");
        m_lockOk = GameUtils.FindGameObjectByName(m_lock, "Ok");

        button = m_lock.GetComponent<UIButton>();
        if (button)
        {
            button.onClick.Add(new EventDelegate(OnLockClicked));
        }
        GameShared.AddLabelAdapter(m_lockLab.gameObject, "Showstore_buy");
        m_lockPriceLab.text = Common.GetIapPrice(m_storeKey);

        // Sets the starting price/Ok visibility, then keeps the buttons unclickable until both
        // slide-ins complete.
        AutoActiveGameObject();
        EnableTouch(false);

        // Polls every second, starting after one second; the method is named as a string here and
        // in CancelInvoke, so renaming it breaks both calls without a compile error.
        InvokeRepeating("OnRefreshLock", 1, 1);

        {
            MoveInOutScreenAdapter adapter = m_getAll.GetComponent<MoveInOutScreenAdapter>();
            if (adapter)
            {
                adapter.SetOutScreenAndMoveIn(delegate (MoveInOutScreenAdapter a)
                {
                    {
                        // Each button's finished slide-in decrements the shared counter; the
                        // second one reaches 0 and enables both colliders.
                        moveInCount--;
                        if (moveInCount <= 0)
                            EnableTouch(true);
                    }
                }, true);
            }
        }

        {
            MoveInOutScreenAdapter adapter = m_lock.GetComponent<MoveInOutScreenAdapter>();
            if (adapter)
            {
                adapter.SetOutScreenAndMoveIn(delegate (MoveInOutScreenAdapter a)
                {
                    {
                        moveInCount--;
                        if (moveInCount <= 0)
                            EnableTouch(true);
                    }
                }, true);
            }
        }
    }

    protected void OnRefreshLock()
    {
        bool isInAppPurchased = Common.IsInAppPurchased();
        // isPurchased already includes isInAppPurchased, so the test below is true whenever any of
        // the three checks is true.
        bool isPurchased = Common.IsPurchased(m_storeKey) || IsUnLockedFromGetFree() || isInAppPurchased;

        if (isInAppPurchased || isPurchased)
        {
            // Polling is stopped before closing, so a later tick cannot close the panel again.
            CancelInvoke("OnRefreshLock");
            OnClickClose();
            AutoActiveGameObject();
        }
    }

    protected void OnGetAllClicked()
    {
        UtilSound.Button();
        StoreTemplate tem = StoreTemplate.Tem("GetAll");
        // The callback refreshes the Ok marks, disables the buttons and plays the star effect;
        // polling then sees the purchase and closes the panel.
        WJUtils.InAppPurchase(9002, tem.IapId, delegate (int callbackTag, string callbackValue)
{
    AutoActiveGameObject();
    EnableTouch(false);
    UtilSound.Yeah();
    GameUtils.VisibleParticleSystem(m_getAll.gameObject, "fivestar");
});

        // This log runs as soon as the purchase is started, not after it succeeds.
        Debug.Log("解锁相应的游戏");
    }

    /// <summary> 解锁按钮事件 
    /// </summary>
    protected void OnLockClicked()
    {
        UtilSound.Button();
        StoreTemplate tem = StoreTemplate.Tem(m_storeKey);
        // Buys only the item for m_storeKey, looked up through its store template.
        WJUtils.InAppPurchase(9002, tem.IapId, delegate (int callbackTag, string callbackValue)
{
    UtilSound.Yeah();
    AutoActiveGameObject();
    EnableTouch(false);
    GameUtils.VisibleParticleSystem(m_lock.gameObject, "fivestar");
});

        Debug.Log("解锁相应的游戏");
    }

    /// <summary> 关闭事件 
    /// </summary>
    public void OnClickClose(bool home = false)
    {
        // OnClickClose is public, so polling is cancelled here too in case a caller closes the
        // panel directly.
        CancelInvoke("OnRefreshLock");

        EnableTouch(false);
        // home = true closes without reporting an unlock.
        if (!home && OnUnLock != null)
        {
            OnUnLock(this);
        }

        // Buttons without a MoveInOutScreenAdapter are skipped and raise no OnFrameOut.
        MoveInOutScreenAdapter getAllAdapter = m_getAll.GetComponent<MoveInOutScreenAdapter>();
        if (getAllAdapter)
        {
            getAllAdapter.MoveOut(delegate (MoveInOutScreenAdapter a)
            {
                {
                    moveOutCount--;
                    if (OnFrameOut != null)
                        OnFrameOut(this);
                }
            }, true);
        }

        MoveInOutScreenAdapter lockAdapter = m_lock.GetComponent<MoveInOutScreenAdapter>();
        if (lockAdapter)
        {
            lockAdapter.MoveOut(delegate (MoveInOutScreenAdapter a)
            {
                {
                    moveOutCount--;
                    if (OnFrameOut != null)
                        OnFrameOut(this);
                }
            }, true);
        }
    }

    public bool IsUnLocked()
    {
        bool isInAppPurchased = Common.IsInAppPurchased();
        // Applies the same three-way test as OnRefreshLock without changing any state.
        return Common.IsPurchased(m_storeKey) || IsUnLockedFromGetFree() || isInAppPurchased;
    }

    public bool IsCanGetFreeUnLock()
    {
        return false;
    }

    public bool IsUnLockedFromGetFree()
    {
        return false;
    }

    public void EnableTouch(bool b)
    {
        // Only the BoxColliders on the two button roots are toggled; the rest of the panel is
        // unaffected.
        GameUtils.EnableBehaviour<BoxCollider>(m_getAll, b);
        GameUtils.EnableBehaviour<BoxCollider>(m_lock, b);
    }

    public void ActiveGameObject(GameObject go, bool b)
    {
        // A null object is ignored, and SetActive is skipped when the object is already in the
        // requested state.
        if (go && go.activeSelf != b)
            go.SetActive(b);
    }

    public void AutoActiveGameObject()
    {
        bool isInAppPurchased = Common.IsInAppPurchased();
        bool isPurchased = Common.IsPurchased(m_storeKey) || IsUnLockedFromGetFree() || isInAppPurchased;

        // GetAll shows Ok only for the global in-app flag, while the single lock shows Ok for any
        // of the three unlock checks.
        ActiveGameObject(m_getAllPriceLab.gameObject, !isInAppPurchased);
        ActiveGameObject(m_getAllOk, isInAppPurchased);
        ActiveGameObject(m_lockPriceLab.gameObject, !isPurchased);
        ActiveGameObject(m_lockOk, isPurchased);
    }
}
