/*
 * Drives a choice scene in which touching one of two entry points opens that game's scene, or,
 * when its LockAdapter reports no purchase, the store page that lock names. SuperStart wires touch
 * handlers onto objects found under the scene anchors, gathers the FingerTip hints it finds into a
 * list, and schedules ActiveGameTip after m_utilTipsTime. A hint that finishes playing schedules
 * ActiveGameTip again, so hints repeat at that interval. Every handler that can leave the scene
 * cancels the pending hint, stops the current one and disables scene touch before ChangeScreen
 * runs the scene change after m_delayGoToNextScene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class P006Choice : PBaseScene
{
    public P006Choice()
        : base()
    {
    }

    /// <summary>
    /// The result of IsPurchased on each lock decides between the game scene and the store page
    /// held in m_storePageNumber.
    /// </summary>
    LockAdapter m_kikiLock;
    LockAdapter m_fifiLock;

    /// <summary>
    /// The hint most recently started by ActiveGameTip; StopFingerTips and ActiveFingerTips act on
    /// this one only.
    /// </summary>
    protected FingerTip m_curFingerTip;
    /// <summary>
    /// Hints that can still be shown; an entry whose CanPlay returns false is removed and never
    /// re-added, so the list only shrinks after setup.
    /// </summary>
    List<FingerTip> m_fingerTipList;


    [Header("Tips出现的时间")]
    public float m_utilTipsTime = 3;

    [Header("等待X秒进入下一个场景")]
    public float m_delayGoToNextScene = 1;

    //-------------------------------------------------------------------------
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P006;
    }

    //----------------------------------------
    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    //----------------------------------------
    protected override void SuperStart()
    {
        base.SuperStart();

        //----------------------------------------
        GameObject bg_bottomRoot = FindUnderAnchorGameObject("bg_front", AnchorType.Center);

        GameObject brush = GameUtils.FindGameObjectByName(bg_bottomRoot, "item_3/item_3_mid_1", "/");
        GameObject brushyb = GameUtils.FindGameObjectByName(bg_bottomRoot, "item_3/item_3_mid_2", "/");

        GameUtils.AddWidgetCollider(brush);
        NGUIEventDelegate ngDelegate = GameUtils.AddBehaviour<NGUIEventDelegate>(brush);
        if (ngDelegate)
        {
            // The touched object is hidden at once, so it can't be touched again unless something
            // reactivates it; the sound plays and the eyes follow it.
            ngDelegate.OnTouchBegin += delegate (NGUIEventDelegate sender)
            {
                brush.SetActive(false);
                Common.PlaySoundEffect("p006_choice:click_floss");

                EyeFollow(brush);
            };
        }

        GameUtils.AddWidgetCollider(brushyb);
        ngDelegate = GameUtils.AddBehaviour<NGUIEventDelegate>(brushyb);
        if (ngDelegate)
        {
            ngDelegate.OnTouchBegin += delegate (NGUIEventDelegate sender)
            {
                brushyb.SetActive(false);
                Common.PlaySoundEffect("p006_choice:click_floss");

                EyeFollow(brushyb);
            };
        }

        // 进入游戏区----kiki
        GameObject enterKikiGame = FindUnderAnchorGameObject("bg_mid/kiki/enter", AnchorType.Center);
        GameUtils.AddWidgetCollider(enterKikiGame);
        ngDelegate = GameUtils.AddBehaviour<NGUIEventDelegate>(enterKikiGame);
        if (ngDelegate)
        {
            ngDelegate.OnTouchBegin += OnGameKiKiTouchBegin;
        }

        // 进入游戏区----F
        GameObject enterFiFiGame = FindUnderAnchorGameObject("bg_mid/fifi/enter", AnchorType.Center);
        GameUtils.AddWidgetCollider(enterFiFiGame);
        ngDelegate = GameUtils.AddBehaviour<NGUIEventDelegate>(enterFiFiGame);
        if (ngDelegate)
        {
            ngDelegate.OnTouchBegin += OnGameFiFiTouchBegin;
        }

        // 主界面跳转icon
        GameObject gameIcon = FindUnderAnchorGameObject("gameIcon/gameIcon", AnchorType.BottomLeft);
        if (gameIcon)
        {
            UIButton ngButton = GameUtils.AddBehaviour<UIButton>(gameIcon);
            if (ngButton)
            {
                ngButton.onClick.Add(new EventDelegate(OnGameIconTouchClicked));
            }
        }

        // A lock touch stops hints and disables scene touch first, then opens the store page only
        // while that game is still unpurchased.
        m_kikiLock = GetUnderAnchorComponent<LockAdapter>("bg_front/lock_kiki", AnchorType.Center);
        m_fifiLock = GetUnderAnchorComponent<LockAdapter>("bg_front/lock_fifi", AnchorType.Center);
        GameUtils.AddWidgetCollider(m_kikiLock.gameObject);
        GameUtils.AddBehaviour<NGUIEventDelegate>(m_kikiLock.gameObject).OnTouchBegin += delegate (NGUIEventDelegate sender)
        {
            SetSceneTouchEnable(false);
            CancelInvoke("ActiveGameTip");
            StopFingerTips();

            if (!m_kikiLock.IsPurchased())
            {
                ChangeScreen(delegate ()
                {
                    GotoScene(m_kikiLock.m_storePageNumber);
                }
                , m_delayGoToNextScene);
            }
        };

        GameUtils.AddWidgetCollider(m_fifiLock.gameObject);
        GameUtils.AddBehaviour<NGUIEventDelegate>(m_fifiLock.gameObject).OnTouchBegin += delegate (NGUIEventDelegate sender)
        {
            SetSceneTouchEnable(false);
            CancelInvoke("ActiveGameTip");
            StopFingerTips();

            if (!m_fifiLock.IsPurchased())
            {
                ChangeScreen(delegate ()
                {
                    GotoScene(m_fifiLock.m_storePageNumber);
                }
                , m_delayGoToNextScene);
            }
        };

        // finger ---------------
        if (m_fingerTipList == null)
        {
            m_fingerTipList = new List<FingerTip>();
        }

        // A hint is added only when its component is found, and its finish event chains the next
        // ActiveGameTip.
        FingerTip fingerTipComp = GetUnderAnchorComponent<FingerTip>("bg_front/FingerTip_kiki", AnchorType.Center);
        if (fingerTipComp)
        {
            fingerTipComp.OnPlayFinish += OnGameTipsPlayFinish;
            m_fingerTipList.Add(fingerTipComp);
        }

        fingerTipComp = GetUnderAnchorComponent<FingerTip>("bg_front/FingerTip_fifi", AnchorType.Center);
        if (fingerTipComp)
        {
            fingerTipComp.OnPlayFinish += OnGameTipsPlayFinish;
            m_fingerTipList.Add(fingerTipComp);
        }

        // Starts the hint cycle; later hints are scheduled from OnGameTipsPlayFinish.
        Invoke("ActiveGameTip", m_utilTipsTime);

        Common.PlaySoundEffect("p006_choice:vo-oh-no-kiki-and-fifi-need-your-help");
    }
    //---------------------------------------
    void SetNewFingerTip(GameObject go, bool autoDestory = false)
    {
        // The previous hint is destroyed only when autoDestory is true; ActiveGameTip passes
        // false, so the reference is simply replaced.
        if (m_curFingerTip && autoDestory)
        {
            GameObject.Destroy(m_curFingerTip);
            m_curFingerTip = null;
        }

        // Holds null when go carries no FingerTip, which makes StopFingerTips and ActiveFingerTips
        // do nothing.
        m_curFingerTip = go.GetComponent<FingerTip>();
    }

    //---------------------------------------
    void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
    {
        // resetTime and closeUpdate default to true and are passed straight to FingerTip.Stop.
        if (m_curFingerTip)
        {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }

    //---------------------------------------
    void ActiveFingerTips(bool b)
    {
        // Turns updating on or off for the current hint only, not for the whole list.
        if (m_curFingerTip)
        {
            m_curFingerTip.ActiveUpdate(b);
        }
    }

    //----------------------------------------
    void ActiveGameTip()
    {
        if (m_fingerTipList == null)
        {
            return;
        }

        // Walking backwards means a removal only shifts entries already visited, so no entry is
        // skipped.
        for (int i = m_fingerTipList.Count - 1; i >= 0; i--)
        {
            bool b = m_fingerTipList[i].CanPlay();
            if (!b) m_fingerTipList.Remove(m_fingerTipList[i]);
        }

        // When no hint can play, it returns without scheduling another call, so hints end for this
        // scene.
        if (m_fingerTipList.Count <= 0)
        {
            return;
        }

        // Picks one of the remaining hints at random by index.
        int index = WJUtils.RandomInt(m_fingerTipList.Count);
        FingerTip comp = m_fingerTipList[index];
        if (comp)
        {
            // The hint object is switched on first, so the hint can play when its object starts
            // inactive.
            if (!comp.gameObject.activeSelf)
            {
                comp.gameObject.SetActive(true);
            }

            comp.Play();
            SetNewFingerTip(comp.gameObject);
        }
    }

    //----------------------------------------
    void OnGameTipsPlayFinish(FingerTip sender, string clipName)
    {
        // Each finished hint schedules the next one, m_utilTipsTime seconds later.
        Invoke("ActiveGameTip", m_utilTipsTime);
    }

    //----------------------------------------
    void RemoveFingerTipTarget(GameObject go, float add2UtilTime = 0)
    {
        if (m_fingerTipList == null)
        {
            return;
        }

        // For each hint, go is removed from its targets, and the hint is dropped when that leaves
        // it unable to play.
        for (int i = m_fingerTipList.Count - 1; i >= 0; i--)
        {
            if (go)
            {
                m_fingerTipList[i].RemoveTipsObject(go);

                bool b = m_fingerTipList[i].CanPlay();
                if (!b) m_fingerTipList.Remove(m_fingerTipList[i]);
            }
        }

        if (m_fingerTipList.Count >= 0)
        {
            // The extra delay adds to the normal wait; with m_utilTipsTime 3 and add2UtilTime 2,
            // the next hint comes after 5 seconds.
            Invoke("ActiveGameTip", m_utilTipsTime + add2UtilTime);
        }
    }

    #region
    //----------------------------------------
    void OnBrushTouchBegin(NGUIEventDelegate sender)
    {
        Common.PlaySoundEffect("p006_choice:click_toothbrush");
    }

    //----------------------------------------
    void OnToothPasteTouchBegin(NGUIEventDelegate sender)
    {
        Common.PlaySoundEffect("p006_choice:click_toothpaste");
    }

    //----------------------------------------
    void OnMoushWashTouchBegin(NGUIEventDelegate sender)
    {
        Common.PlaySoundEffect("p006_choice:click_mouthwash");
    }

    //----------------------------------------
    void OnFlossTouchBegin(NGUIEventDelegate sender)
    {
        Common.PlaySoundEffect("p006_choice:click_floss");
    }
    #endregion

    //----------------------------------------
    void OnGameKiKiTouchBegin(NGUIEventDelegate sender)
    {
        UtilSound.ClickedKiki();

        // The pending hint is cancelled before the current one stops, so no new hint starts during
        // the scene change; touch is then disabled so a second choice can't be made.
        CancelInvoke("ActiveGameTip");
        StopFingerTips();
        EyeFollow(sender.gameObject);
        SetSceneTouchEnable(false);

        // 进入kiki游戏
        if (m_kikiLock && !m_kikiLock.IsPurchased())
        {
            ChangeScreen(delegate ()
            {
                GotoScene(m_kikiLock.m_storePageNumber);
            }
            , m_delayGoToNextScene);
        }
        else
        {
            // Reached when the lock is missing or purchased; a null m_kikiLock is treated as
            // unlocked.
            ChangeScreen(delegate ()
            {
                GotoScene("p006_kiki");
            }
            , m_delayGoToNextScene);
        }
    }

    //----------------------------------------
    void OnGameFiFiTouchBegin(NGUIEventDelegate sender)
    {
        UtilSound.ClickedFifi();

        // Same sequence as the kiki handler, but checks m_fifiLock and opens p006_fifi.
        CancelInvoke("ActiveGameTip");
        StopFingerTips();
        EyeFollow(sender.gameObject);
        SetSceneTouchEnable(false);

        // F游戏
        if (m_fifiLock && !m_fifiLock.IsPurchased())
        {
            ChangeScreen(delegate ()
            {
                GotoScene(m_fifiLock.m_storePageNumber);
            }
            , m_delayGoToNextScene);
        }
        else
        {
            ChangeScreen(delegate ()
            {
                GotoScene("p006_fifi");
            }
            , m_delayGoToNextScene);
        }
    }

    //----------------------------------------
    void OnGameIconTouchClicked()
    {
        // Leads to m_jumpToGamePageNumber from the base class, with no lock check.
        UtilSound.Button();

        CancelInvoke("ActiveGameTip");
        StopFingerTips();

        SetSceneTouchEnable(false);

        ChangeScreen(delegate ()
        {
            GotoScene(m_jumpToGamePageNumber);
        }
        , m_delayGoToNextScene);
    }
}
