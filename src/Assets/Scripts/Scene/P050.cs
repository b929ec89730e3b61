/*
 * Runs the title screen: the characters and the title animate in, and the start button, after a
 * short delay, sends the player to the daily bonus scene P040 if today's reward has not been
 * collected, or straight to P051 otherwise. A hidden sprite in the bottom-right corner adds 100
 * coins per click.
 */
using DG.Tweening;
using UnityEngine;
public class P050 : PBaseScene
{

    [Header("点击Play按钮以后延时 进入其它场景的时间")]
    public float _DelayTime = 1;

    [Header("Title Scale 属性")]
    public Vector3 _TitleScale = Vector3.one * 1.5f;
    public float _TitleScaleTime = 1.5f;
    public float _TitleScaleDelay = 1;
    public Ease _TitleScaleEase = Ease.InBounce;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P050;
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        UIButton btn = this.GetUnderAnchorComponent<UIButton>("button_start/btn", AnchorType.Center);
        if (btn)
        {
            btn.onClick.Add(new EventDelegate(() =>
            {
                //点击按钮的声音
                UtilSound.Button();
                // Removing the collider stops further clicks, so Go2NextScene is scheduled only
                // once.
                UnityEngine.Object.Destroy(btn.GetComponent<BoxCollider>());
                Invoke("Go2NextScene", _DelayTime);
            }));
        }

        Common.PlaySoundEffect("P050:title");

        GameObject kiki = this.FindUnderAnchorGameObject("kiki", AnchorType.Center);
        this.AddTouchSoundEffect(kiki, "P050:click_kiki", false, false);
        MoveInOutScreenAdapter kiki_moveInOut = GameUtils.AddBehaviour<MoveInOutScreenAdapter>(kiki);
        if (kiki_moveInOut)
        {
            // Kiki starts off-screen and moves in.
            kiki_moveInOut.SetOutScreenAndMoveIn(null, true);
        }
        GameObject fifi = this.FindUnderAnchorGameObject("fifi", AnchorType.Center);
        this.AddTouchSoundEffect(fifi, "P050:click_fifi", false, false);

        GameObject title = this.FindUnderAnchorGameObject("title", AnchorType.Center);
        this.AddTouchSoundEffect(title, "P050:click_title", false, false);
        // The title waits _TitleScaleDelay seconds, then grows to _TitleScale over _TitleScaleTime
        // seconds.
        title.transform.DOScale(_TitleScale, _TitleScaleTime).SetEase(_TitleScaleEase).SetDelay(_TitleScaleDelay);

        // 隐藏按钮，点击后增加金币，用于测试
        GameObject hideSubSprite = GameUtils.FindGameObjectByName(mBottomRight, "Sprite", "/");
        if (hideSubSprite)
        {
            GameUtils.AddBehaviour<NGUIEventDelegate>(hideSubSprite).OnSingleClick += (sender) =>
            {
                Singleton<GameData>.Instance.AddCoins(100);
            };
        }
    }

    private void Go2NextScene()
    {
        // Any value above 0 means today's bonus is still open, and 0 means it was collected today;
        // the check uses P040Scene's static debug flag as last set in this session.
        if (P040Scene.DaysSinceSignIn() > 0)
        {
            this.SetSceneTouchEnable(false);
            this.ChangeScreen(() =>
            {
                this.GotoScene(PageNumber.P040, "LoadingScene");
            });
        }
        else
        {
            this.SetSceneTouchEnable(false);
            this.ChangeScreen(() =>
            {
                this.GotoScene(PageNumber.P051, "LoadingScene");
            });
        }
    }
}
