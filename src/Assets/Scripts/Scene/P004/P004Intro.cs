/*
 * Runs a short intro page. On awake it looks up the smoke, the two dirt sprites and the two pets
 * under the center anchor, and it wires click handlers to the dirt. On start it plays the
 * narration, makes the pets clickable and schedules the jump to the next scene. Each dirt click
 * hides that sprite, plays its particle burst and tells one smoke puff to stop after its current
 * rise. The start step depends on the awake step having already filled the kiki and fifi fields.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// P004
/// </summary>
public class P004Intro :PBaseScene {

    protected override void SuperAwake() {
        base.SuperAwake();
        // Runs inside the base awake, so the lookups and handlers exist before SuperStart calls
        // GameStart.
        Initialize();
    }

    protected override void SuperStart() {
        base.SuperStart();
        GameStart();
    }

    protected override void SuperDestroy() {
        base.SuperDestroy();
    }

    protected override PageNumber GetPageNum() {
        return PageNumber.P004_intro;
    }

    #region P004


    private GameObject smoke;
    private GameObject kiki;
    private GameObject fifi;

    [Header("道具移动的曲线")]
    public DG.Tweening.Ease propEase = DG.Tweening.Ease.OutCubic;

    [Header("转换场景前等待时间")]
    public float wait = 2.5f;

    protected void Initialize() {

        // smoke is the parent whose children carry SmokeEffect. The handlers below pair them
        // crosswise: shit1 stops smoke_02 and shit2 stops smoke_01.
        smoke = WJUtils.FindGameObjectByName(mCenter, "smoke");

        var shit1 = GameUtils.FindGameObjectByName(mCenter, "bg/bg_shit");
        var shit2 = GameUtils.FindGameObjectByName(mCenter, "bg/bg_shit_02");

        var smoke1 = WJUtils.FindGameObjectByName(smoke, "smoke_02");
        var smoke2 = WJUtils.FindGameObjectByName(smoke, "smoke_01");

        kiki = WJUtils.FindGameObjectByName(mCenter, "kiki");
        fifi = WJUtils.FindGameObjectByName(mCenter, "fifi");

        // Hiding the sprite and disabling its collider makes each dirt sprite one-shot, because a
        // second tap cannot reach it. The smoke is only flagged to stop, so its current rise
        // finishes first and the object is kept.
        shit1.GetComponent<NGUIEventDelegate>().OnSingleClick += delegate (NGUIEventDelegate sender) {

            Common.PlaySoundEffect("P004:click_shit");

            if (mFollowTouchControl){
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
            }

            sender.transform.gameObject.GetComponent<UISprite>().enabled = false;
            sender.transform.gameObject.GetComponent<BoxCollider>().enabled = false;

            WJUtils.FindGameObjectByName(shit1, "click_shit").GetComponent<ParticleSystem>().Play();
            smoke1.GetComponent<SmokeEffect>().StopFromThisTimeFinsih();

        };

        shit2.GetComponent<NGUIEventDelegate>().OnSingleClick += delegate (NGUIEventDelegate sender) {

            Common.PlaySoundEffect("P004:click_shit");

            if (mFollowTouchControl){
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
            }

            sender.transform.gameObject.GetComponent<UISprite>().enabled = false;
            sender.transform.gameObject.GetComponent<BoxCollider>().enabled = false;

            WJUtils.FindGameObjectByName(shit2, "click_shit").GetComponent<ParticleSystem>().Play();

            smoke2.GetComponent<SmokeEffect>().StopFromThisTimeFinsih();

        };

    }

    protected void GameStart() {
        // Invoke calls the method by name, so renaming GameEnd silently drops the scene change.
        // With the default wait of 2.5, the transition starts 2.5 s after start whether or not the
        // dirt was cleared.
        Invoke("GameEnd", wait);

        Common.PlaySoundEffect("P004:vo-laugh-look-at-those-two-they-need-to-take-bath");

        // The pet click delegates are added at runtime here. Each tap only follows the touch and
        // plays a sound from another page's sound bank.
        NGUIEventDelegate kikiClick = kiki.AddComponent<NGUIEventDelegate>();
        kikiClick.OnSingleClick += delegate (NGUIEventDelegate sender) {

            if (mFollowTouchControl){
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
            }

            Common.PlaySoundEffect("P008:sound_cat");
        };

        NGUIEventDelegate fifiClick = fifi.AddComponent<NGUIEventDelegate>();
        fifiClick.OnSingleClick += delegate (NGUIEventDelegate sender) {

            if (mFollowTouchControl){
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
            }

            Common.PlaySoundEffect("P005:sound_dog2");
        };

    }

    protected void GameEnd() {
        // The jump is passed as a callback, so GotoScene runs only when the screen transition
        // invokes it.
        ChangeScreen(delegate () { JumpScreen(); });
    }

    protected void JumpScreen() {
        GotoScene("p004");
    }

    #endregion

    #region 烟雾
    private Vector2[] smoScale = new Vector2[6];
    private Vector2[] smoPos = new Vector2[6];

    protected void InitSmoke() {
        int tag = 0;
        foreach(Transform item in smoke.transform) {
            smoScale[tag] = item.localScale;
            smoPos[tag] = item.localPosition;
            tag++;
        }

        tag = 0;
        foreach(Transform item in smoke.transform) {
            PlayEffect(item,tag);
            tag++;
        }

    }

    protected void PlayEffect(Transform item,int tag) {
        item.localScale = smoScale[tag];
        item.localPosition = smoPos[tag];
        item.GetComponent<UITexture>().alpha = 0;
        item.DOScale(new Vector2(2.3f,2.3f), 2f).SetEase(Ease.OutCubic);
        item.DOLocalMoveY(smoPos[tag].y+90f, 2f).SetEase(Ease.OutCubic).OnComplete(
            delegate () {
                PlayEffect(item,tag);
            });

                    DOTween.To(() => { return item.GetComponent<UITexture>().alpha; },
             (x) => { item.GetComponent<UITexture>().alpha = x; },
             1, 1.1f).OnComplete(
             delegate () {
                 DOTween.To(() => { return item.GetComponent<UITexture>().alpha; },
                 (x) => { item.GetComponent<UITexture>().alpha = x; },
                 0, 0.7f);
             }
         );
                

    }
    #endregion
}
