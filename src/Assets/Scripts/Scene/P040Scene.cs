/*
 * Runs the daily sign-in bonus screen: a seven-day row of coin boxes where the player can collect
 * one reward per calendar day. The last sign-in date and the streak of consecutive days are kept
 * in PlayerPrefs under keys prefixed with the scene name. SuperAwake first resets a broken streak
 * and then lays out the boxes from that streak. SuperStart wires the collect button and today's
 * box to SignIn only while today's reward is still open. SignIn advances the streak, stores
 * today's date, plays the coin flight and then leaves for P051, while the teddy decorations are
 * restored from the P007 save data.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
public class P040Scene : PBaseScene
{

    [Header("是否开启测试数据")]
    public bool m_debugOpen = false;
    /// <summary>
    /// Static copy of m_debugOpen, set in SuperAwake, so that the static DaysSinceSignIn (also
    /// called from P050) knows whether to use the debug date; being static, it keeps its value
    /// across scene loads.
    /// </summary>
    public static bool s_debugOpen = false;
    public static string s_yearKey = "Year";
    public static string s_monthKey = "Month";
    public static string s_dayKey = "Day";
    public static string s_signInDays = "SignInDays";
    /// <summary>
    /// Coins for days 1 to 7, indexed by a box's trailing name number minus one, so box 1 shows
    /// 201.
    /// </summary>
    [Header("每一天的金币数量")]
    public int[] m_gold = new int[] { 201, 351, 501, 801, 1401, 2601, 5001 };

    [Header("连续签到的天数")]
    public int m_debugSignDay = 0;

    /// <summary>
    /// Added to the box row's original position whenever no ad is showing, which moves the row 50
    /// units down by default.
    /// </summary>
    [Header("如果没有广告layer_dayBox的偏移")]
    public Vector3 m_layerBoxOffset = new Vector3(0, -50, 0);



    /// <summary>
    /// Set in SuperAwake to the box whose number is streak + 1; stays null if no such box exists.
    /// </summary>
    protected GameObject m_day;//外面拿到每一天当前奖励的标志
    protected GameObject m_collect;//领取奖励按起那
    protected ParticleSystem m_particle;//领取以后的爆炸效果
    protected FingerTip m_fingerTip;
    protected Animation m_teddyJump;

    [Header("触发金币以后等待x秒再黑屏")]
    public float m_waitSecond = 3;

    // 年月日
    [Header("上一次签到的日期年月日")]
    public int m_debugYear = 1;
    public int m_debugMonth = 1;
    public int m_debugDay = 1;
    [Header("当前的日期年月日")]
    public int m_debugCurYear = 1;
    public int m_debugCurMonth = 1;
    public int m_debugCurDay = 1;
    /// <summary>
    /// While s_debugOpen is true, DaysSinceSignIn compares the stored date against these instead of
    /// DateTime.Now.
    /// </summary>
    public static int s_debugCurrentYear = 1;
    public static int s_debugCurrentMonth = 1;
    public static int s_debugCurrentDay = 1;
    [Header("是否显示广告")]
    public bool m_debugShowAds = true;

    /// <summary>
    /// Captured in SuperAwake before any offset is applied; Update always offsets from this value,
    /// so the shift never accumulates.
    /// </summary>
    protected Vector3 m_boxOldPos = Vector3.zero;


    protected override PageNumber GetPageNum()
    {
        return PageNumber.P040;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        // In debug mode the stored sign-in date and streak are overwritten on every load, so the
        // scene always starts from the inspector values.
        if (m_debugOpen)
        {
            PlayerPrefs.SetInt(GetPlayerPrefsKey(s_yearKey), m_debugYear);
            PlayerPrefs.SetInt(GetPlayerPrefsKey(s_monthKey), m_debugMonth);
            PlayerPrefs.SetInt(GetPlayerPrefsKey(s_dayKey), m_debugDay);
            //下面这一行测试使用，设置已经连续签到的天数
            SetSignInDays(m_debugSignDay);
        }
        s_debugOpen = m_debugOpen;
        {
            // Copied unconditionally, but they only take effect while s_debugOpen is true.
            s_debugCurrentYear = m_debugCurYear;
            s_debugCurrentMonth = m_debugCurMonth;
            s_debugCurrentDay = m_debugCurDay;
        }
        {
            //重置每日签到的状态
            int daysSinceSignIn = DaysSinceSignIn();
            int signIndays = GetSignInDays();
            // The streak reset has to run before the boxes are laid out, because the loop below
            // reads the streak again. A gap of two or more days breaks the streak: last sign-in on
            // the 3rd and today the 6th gives 3, so the row restarts at day 1.
            if (daysSinceSignIn > 1)
            {
                signIndays = 0;
                SetSignInDays(0);
            }
            else if (daysSinceSignIn == 1 && signIndays >= 7)
            {
                // After a full week, coming back the next day starts a new cycle at day 1.
                signIndays = 0;
                SetSignInDays(0);
            }
        }
        GameObject box = FindUnderAnchorGameObject("layer_dayBox", AnchorType.Center);
        this.m_boxOldPos = box.transform.localPosition;
        // Each child whose name ends in a number n is day n's box, and children without a trailing
        // number are skipped; n must lie between 1 and m_gold.Length or the array lookup throws.
        for (int i = 0; i < box.transform.childCount; i++)
        {
            Transform trans = box.transform.GetChild(i);
            string nameEndNumber = GameUtils.GetStringLastNumber(trans.name);
            if (string.IsNullOrEmpty(nameEndNumber))
                continue;
            int index = int.Parse(nameEndNumber);
            GameObject scaleLayer = GameUtils.FindGameObjectByName(trans.gameObject, "ScaleLayer", "/");
            //text_coinNum
            UILabel coinLabel = GameUtils.GetComponent<UILabel>(scaleLayer, "text_coinNum", "/");
            if (coinLabel)
            {
                coinLabel.text = this.m_gold[index - 1].ToString();
            }
            int sighDay = GetSignInDays();
            // With a streak of 2, boxes 1 and 2 are already collected and keep their ok mark, box
            // 3 becomes today's box and keeps its pulsing TweenScale, and boxes 4 to 7 lose the
            // tween and have ok hidden.
            if (index <= sighDay)
            {
                Destroy(trans.GetComponent<TweenScale>());
            }
            else
            {
                if (index == sighDay + 1)
                {
                    m_day = trans.gameObject;
                    m_day.AddComponent<GameObjectAdapter>().SaveCurrentTransform("DefaultTransform");
                }
                else
                {
                    Destroy(trans.GetComponent<TweenScale>());
                }
                // 为Ok图片隐藏
                GameObject ok = WJUtils.FindGameObjectByName(scaleLayer, "ok");
                if (ok)
                {
                    ok.SetActive(false);
                }
            }
        }
        m_particle = this.GetUnderAnchorComponent<ParticleSystem>("button_collect/fivestar_p040", AnchorType.Center);

        InitTeddy();
        Common.PlaySoundEffect("P040:vo-come-back-every-day-and-collect-daily-bonus");
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        int daysSinceSignIn = DaysSinceSignIn(); // 判断玩家是否已经领取奖励了（当天已经领完了返回0，返回非零是没有领）
        m_collect = this.FindUnderAnchorGameObject("button_collect", AnchorType.Center);
        if (m_collect)
        {
            // Only when today's reward is still open do the button and today's box get a collider
            // that forwards touches to SignIn; otherwise the button is hidden and today's box
            // stops pulsing.
            if (daysSinceSignIn != 0)
            {
                NGUITools.AddWidgetCollider(m_collect);
                NGUIEventDelegate del = m_collect.AddComponent<NGUIEventDelegate>();
                del.OnTouchBegin += SignIn;
            }
            else
            {
                m_collect.SetActive(false);
            }
        }
        if (m_day)
        {
            if (daysSinceSignIn != 0)
            {
                NGUITools.AddWidgetCollider(m_day.gameObject);
                NGUIEventDelegate del = m_day.gameObject.AddComponent<NGUIEventDelegate>();
                del.OnTouchBegin += SignIn;
            }
            else
            {
                Destroy(m_day.GetComponent<TweenScale>());
            }
        }
        m_fingerTip = this.GetUnderAnchorComponent<FingerTip>("FingerTip", AnchorType.Center);
        this.m_teddyJump = this.GetUnderAnchorComponent<Animation>("layer_bg/bg_item_7", AnchorType.Center);
        // The teddy animation plays at once and then every m_teddyJumpInterval seconds for the
        // life of the scene.
        InvokeRepeating("TeddyJump", 0, this.m_teddyJumpInterval);
        UIButton btnTeddy = GameUtils.AddBehaviour<UIButton>(this.m_teddyJump.gameObject);
        btnTeddy.onClick.Add(new EventDelegate(() =>
        {
            Common.PlaySoundEffect("P040:click_teddy");
        }));
        RemoveFollowTouchControl(true);
        // Called once directly so the box row gets its ad-dependent position right away instead of
        // waiting for the next Update call.
        Update();
    }

    /// <summary>
    /// Re-applies the box row position every frame so it follows ad visibility as it changes:
    /// original position when an ad shows, shifted by m_layerBoxOffset when none does. In debug
    /// mode m_debugShowAds stands in for the real ad check.
    /// </summary>
    private void Update()
    {
        GameObject box = FindUnderAnchorGameObject("layer_dayBox", AnchorType.Center);
        if (this.m_debugOpen)
        {
            if (this.m_debugShowAds)
            {
                box.transform.localPosition = this.m_boxOldPos;
            }
            else
            {
                box.transform.localPosition = this.m_boxOldPos + this.m_layerBoxOffset;
            }
        }
        else
        {
            if (Common.IsAdsReallyVisible())
            {
                box.transform.localPosition = this.m_boxOldPos;
            }
            else
            {
                box.transform.localPosition = this.m_boxOldPos + this.m_layerBoxOffset;
            }
        }
    }

    /// <summary>
    /// The stored date is midnight of the last sign-in day, so subtracting it from now and taking
    /// whole days counts calendar days: signed in on the 10th and now the 11th at 08:00 gives 1 day
    /// 8 hours, so 1. With no stored date the defaults give year 1, January 1, a very large count.
    /// An invalid stored or debug date makes the DateTime constructor throw.
    /// </summary>
    public static int DaysSinceSignIn()
    {
        //返回值
        // 0 玩家已经领取今天的签到奖励
        // 1 玩家可以领取奖励，没有过夜
        // 大于1 玩家可以领取奖励，过夜了（计算玩家最后一次领取奖励是n天前）
        int curYear = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_yearKey), 1);
        int curMonth = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_monthKey), 1);
        int curDay = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_dayKey), 1);
        if (s_debugOpen)
        {
            DateTime oldDay = new DateTime(curYear, curMonth, curDay);
            DateTime currentDay = new DateTime(s_debugCurrentYear, s_debugCurrentMonth, s_debugCurrentDay);
            TimeSpan span = currentDay.Subtract(oldDay);
            return span.Days;
        }
        else
        {
            DateTime oldDay = new DateTime(curYear, curMonth, curDay);
            DateTime currentDay = DateTime.Now;
            TimeSpan span = currentDay.Subtract(oldDay);
            return span.Days;
        }
    }

    /// <summary>
    /// Prefixes each key with the scene name, so "Year" becomes "P040Year".
    /// </summary>
    public static string GetPlayerPrefsKey(string key)
    {
        string scene = "P040";
        return scene + key;
    }

    /// <summary>
    /// Stores the real system date even when debug mode is on.
    /// </summary>
    public void WirteDateTime()
    {
        PlayerPrefs.SetInt(GetPlayerPrefsKey(s_yearKey), DateTime.Now.Year);
        PlayerPrefs.SetInt(GetPlayerPrefsKey(s_monthKey), DateTime.Now.Month);
        PlayerPrefs.SetInt(GetPlayerPrefsKey(s_dayKey), DateTime.Now.Day);
    }
    public static int GetSignInDays()
    {
        int day = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_signInDays), 0);
        return day;
    }
    /// <summary>
    /// Negatives become 0 and anything above 6 wraps to 0, so the stored streak stays within 0 to
    /// 6; signing in on day 7 (streak 6 to 7) stores 0, and the next cycle starts at box 1.
    /// </summary>
    public static void SetSignInDays(int day)//设置连续签到天数
    {
        if (day < 0)
        {
            day = 0;
        }
        if (day > 6)
        {
            day = 0;
        }
        PlayerPrefs.SetInt(GetPlayerPrefsKey(s_signInDays), day);
    }


    /// <summary>
    /// Both touch targets lose their colliders first, so a second touch cannot collect twice. The
    /// streak and the date are saved before the coin animation starts, so leaving mid-animation
    /// still counts the sign-in.
    /// </summary>
    protected void SignIn(NGUIEventDelegate sender)
    {
        Common.PlaySoundEffect("P040:yeah");
        UtilSound.Button();
        m_fingerTip.Stop(true, true);
        GameUtils.EnableBehaviour<BoxCollider>(m_day, false);
        GameUtils.EnableBehaviour<BoxCollider>(m_collect.gameObject, false);
        this.EnableHomeButton(false);
        {
            //更新连续签到天数
            SetSignInDays(GetSignInDays() + 1);
        }
        {
            // 更新签到时间
            WirteDateTime();
        }
        if (m_particle)
        {
            m_particle.Play();
        }
        // Falls back to 10 coins if today's box has no label; otherwise the label text, filled
        // from m_gold in SuperAwake, gives the amount.
        int coins = 10;
        UILabel lblCoin = GameUtils.GetComponent<UILabel>(m_day, "ScaleLayer/text_coinNum", "/");
        if (lblCoin)
        {
            coins = int.Parse(lblCoin.text);
        }
        Vector3 collectOldScale = m_collect.transform.localScale;
        // Only a touch on the collect button gets the short 5% grow-and-shrink bounce.
        if (sender.gameObject == m_collect)
        {
            Sequence seq = DOTween.Sequence();
            seq.Append(m_collect.transform.DOScale(collectOldScale * 1.05f, 0.1f).SetEase(Ease.OutSine));
            seq.Append(m_collect.transform.DOScale(collectOldScale, 0.1f).SetEase(Ease.InSine));
        }
        GameObject ok = GameUtils.FindGameObjectByName(m_day, "ScaleLayer/ok", "/");
        if (ok)
        {
            ok.SetActive(true);
        }
        // Coins fly from today's box to the coin counter; once they arrive, the scene waits
        // m_waitSecond seconds and then changes to P051.
        CoinEffectUtil.CreateGoldAndMoveToUI(mCoinPanel, m_day.transform.position, mUICoinBox.GetComponent<UI_CoinBox>().CoinPosition, coins, 0.5f, () =>
        {
            Invoke("DelayGoToMain", m_waitSecond);
        }, false);
    }

    private void TeddyJump()
    {
        m_teddyJump.Play("teddyJump");
    }
    /// <summary>
    /// Schedules one more TeddyJump after m_teddyJumpInterval seconds.
    /// </summary>
    private void TeddyJumpFinish()
    {
        Invoke("TeddyJump", m_teddyJumpInterval);
    }
    /// <summary>
    /// Touch is turned off first so nothing else fires during the screen transition.
    /// </summary>
    protected void DelayGoToMain()
    {
        this.SetSceneTouchEnable(false);
        this.ChangeScreen(() =>
        {
            this.GotoScene(PageNumber.P051, "LoadingScene");
        });
    }

    public override bool OnHomeButtonClicked(UtilButtonHome sender)
    {
        this.ChangeScreen(() =>
        {
            this.GotoScene(PageNumber.P050, "LoadingScene");
        });//跳转场景
        return true;
    }

    [Header("Teddy 跳一次间隔时间")]
    public float m_teddyJumpInterval = 3f;

    #region Teddy 玩偶
    /// <summary>
    /// Teddy decorations keyed first by the trailing number of each group under bg_item_7, then by
    /// each decoration's trailing number within its group.
    /// </summary>
    private Dictionary<int, Dictionary<int, GameObject>> m_teddyDecorateArray;

    /// <summary>
    /// Builds the lookup, then applies the saved choices from the P007 save data, where save entry
    /// i-1 belongs to group i. A select index of 0 or less hides every decoration in the group;
    /// otherwise all siblings except container objects are hidden and the chosen one is shown.
    /// Duplicate trailing numbers make Dictionary.Add throw.
    /// </summary>
    private void InitTeddy()
    {
        if (this.m_teddyDecorateArray == null)
        {
            this.m_teddyDecorateArray = new Dictionary<int, Dictionary<int, GameObject>>();
        }
        GameObject decorate = this.FindUnderAnchorGameObject("layer_bg/bg_item_7", AnchorType.Center);
        for (int i = 0; i < decorate.transform.childCount; i++)
        {
            Transform group = decorate.transform.GetChild(i);
            int groupid = this.GetGameObjectNameLastNumber(group.gameObject);
            Dictionary<int, GameObject> list = new Dictionary<int, GameObject>();
            for (int j = 0; j < group.transform.childCount; j++)
            {
                Transform child = group.GetChild(j);
                if ("container" == child.name)
                {
                    continue;
                }
                int childid = this.GetGameObjectNameLastNumber(child.gameObject);
                list.Add(childid, child.gameObject);
            }
            this.m_teddyDecorateArray.Add(groupid, list);
        }
        PlayerPrefsControl control = new PlayerPrefsControl("P007", this.m_teddyDecorateArray.Count);
        control.ReadAll(true);
        List<DIYPlayerPrefs> prefList = control.List;
        for (int i = 1; i <= prefList.Count; i++)
        {
            DIYPlayerPrefs pref = prefList[i - 1];
            // Entries whose IsDirty flag is set are left as they are.
            if (pref.IsDirty || pref.IsDirty)
            {
                continue;
            }
            if (pref.m_selectIndex <= 0)
            {
                if (this.m_teddyDecorateArray.ContainsKey(i))
                {
                    Dictionary<int, GameObject> collection = this.m_teddyDecorateArray[i];
                    var enumerator = collection.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        var pair = enumerator.Current;
                        pair.Value.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                GameObject selected = this.GetTeddyDecorate(i, pref.m_selectIndex);
                // A select index with no matching decoration leaves the group untouched.
                if (selected)
                {
                    Transform parent = selected.transform.parent;
                    for (int j = 0; parent && j < parent.transform.childCount; j++)
                    {
                        Transform ch = parent.transform.GetChild(j);
                        if (ch.name.StartsWith("container"))
                        {
                            continue;
                        }
                        parent.transform.GetChild(j).gameObject.SetActive(false);
                    }
                    selected.SetActive(true);
                }
            }
        }
    }

    private GameObject GetTeddyDecorate(int parent, int index)
    {
        if (!this.m_teddyDecorateArray.ContainsKey(parent)) return null;
        Dictionary<int, GameObject> collection = this.m_teddyDecorateArray[parent];
        if (!collection.ContainsKey(index)) return null;
        return collection[index];
    }

    #endregion


}
