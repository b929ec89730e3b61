/*
 * Runs a choice page that can play an intro before showing its icon group. GameStart either shows
 * the intro with its voice lines and, after wait seconds, passes Step2 to ChangeScreen, or calls
 * Step2 directly. Step2 shows the choice panel, and after moveWait GameMoveIn slides the icon
 * group in from above. Click handlers and the finger tip are attached only when that slide ends.
 */
using DG.Tweening;
using UnityEngine;

public class P003 : PBaseScene
{
    GameObject intro;
    GameObject kiki;
    GameObject fifi;
    GameObject gameIcon;

    GameObject choice;
    GameObject game;
    GameObject kikiFeed;
    GameObject pizzaFeed;
    GameObject fifiFeed;

    /// <summary>
    /// Static, so other code can set it false to skip the intro for one entry; GameStart sets it
    /// back to true every time.
    /// </summary>
    private static bool isNeedIntro = true;
    private bool isJump;

    [Header("道具移动的曲线")]
    public Ease propEase = Ease.OutCubic;
    [Header("多少时间后跳场景")]
    public float wait = 2.5f;
    [Header("游戏图标移入前等待时间")]
    public float moveWait = 0.1f;
    [Header("游戏图标移入时间")]
    public float gameMoveIn = 0.6f;
    [Header("黑屏跳转前等待时间")]
    public float jumpWait = 0.1f;

    FingerTip m_curFingerTip;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }
    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
    }
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P003;
    }

    protected void Initialize()
    {
        intro = WJUtils.FindGameObjectByName(mCenter, "intro");
        kiki = WJUtils.FindGameObjectByName(intro, "kiki");
        fifi = WJUtils.FindGameObjectByName(intro, "fifi");
        // Two objects named gameIcon are looked up, one under the bottom-left anchor and one under
        // choice; both stay hidden until Step2 and GameMoveIn.
        gameIcon = WJUtils.FindGameObjectByName(mBottomLeft, "gameIcon");

        choice = WJUtils.FindGameObjectByName(mCenter, "choice");
        game = WJUtils.FindGameObjectByName(choice, "gameIcon");
        kikiFeed = WJUtils.FindGameObjectByName(game, "p003_kiki");
        pizzaFeed = WJUtils.FindGameObjectByName(game, "p003_pizza");
        fifiFeed = WJUtils.FindGameObjectByName(game, "p003_fifi");

        m_curFingerTip = WJUtils.FindGameObjectByName(game, "FingerTip").GetComponent<FingerTip>();

        gameIcon.SetActive(false);
        game.SetActive(false);
    }
    private void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
    {
        if (m_curFingerTip)
        {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }
    private void ActiveFingerTips(bool b)
    {
        if (m_curFingerTip)
        {
            m_curFingerTip.ActiveUpdate(b, false);
        }

    }

    public static bool IsNeedIntro
    {
        get { return isNeedIntro; }
        set { isNeedIntro = value; }
    }
    protected void GameStart()
    {
        if (IsNeedIntro)
        {
            Step1();
            Common.PlaySoundEffect("P003_intro:vo-kiki-and-fifi-are-hungry");
            Common.PlaySoundEffect("P003_intro:sound_cat3");
        }
        else
        {
            Step2();
        }
        isNeedIntro = true;
    }
    protected void Step1()
    {
        intro.SetActive(true);
        choice.SetActive(false);
        // Step2In runs after wait seconds and hands Step2 to ChangeScreen rather than calling it
        // directly.
        Invoke("Step2In", wait);
    }
    protected void Step2In()
    {
        ChangeScreen(Step2, 0, false);
    }
    protected void Step2()
    {
        gameIcon.SetActive(true);
        intro.SetActive(false);
        choice.SetActive(true);

        Common.PlaySoundEffect("P003_choice:vo-can-you-feed-them");
        Invoke("GameMoveIn", moveWait);
    }
    protected void GameMoveIn()
    {
        game.SetActive(true);
        // The group is placed at local y 410 and tweened back to its authored y over gameMoveIn
        // seconds; for example, a group authored at y 0 moves from 410 down to 0.
        Vector2 pos = game.transform.localPosition;
        game.transform.localPosition = new Vector2(pos.x, 410);
        game.transform.DOLocalMoveY(pos.y, gameMoveIn)
            .SetEase(propEase)
            .OnComplete(
                () =>
                {
                    m_curFingerTip.gameObject.SetActive(true);
                    ActiveFingerTips(true);

                    // Handlers are added when the slide completes, so clicks during the slide
                    // reach no IconClick.
                    kikiFeed.GetComponent<NGUIEventDelegate>().OnSingleClick += IconClick;
                    fifiFeed.GetComponent<NGUIEventDelegate>().OnSingleClick += IconClick;
                    pizzaFeed.GetComponent<NGUIEventDelegate>().OnSingleClick += IconClick;
                    gameIcon.GetComponent<NGUIEventDelegate>().OnSingleClick += IconClick;
                });
    }

    /// <summary>
    /// A click on any of the four icons stops the finger tip and starts the follow-touch effect on
    /// the clicked icon.
    /// </summary>
    protected void IconClick(NGUIEventDelegate sender)
    {
        StopFingerTips();
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<NGUIEventDelegate>(sender, FollowTouch.TouchType.Begin);
        }
    }
}
