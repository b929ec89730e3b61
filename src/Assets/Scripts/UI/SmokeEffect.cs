/*
 * Loops a rising, growing, fading puff on its own object, starting in Awake from the scale and
 * local position the object had at that moment. StopFromThisTimeFinsih sets flags that are read at
 * the end of each rise, so the loop stops after the current cycle and can destroy the object.
 */
using UnityEngine;
using DG.Tweening;

public class SmokeEffect :MonoBehaviour{

    /// <summary>
    /// Read only when the rise completes, so setting it mid-cycle still lets that cycle finish.
    /// </summary>
    protected bool m_stopThisTimeFinish = false;
    protected bool m_stopThisTimeFinsihWithDestroy = false;

    #region 烟雾
    private Vector2 smoScale;
    private Vector2 smoPos;

    [Header("运动的曲线")]
    public DG.Tweening.Ease propEase = DG.Tweening.Ease.Linear;

    [Header("放大和移动一次的时间")]
    public float time = 1.5f;

    [Header("放大的倍数")]
    public Vector2 scale = new Vector2(2.5f, 2.5f);

    [Header("上升的距离")]
    public float moveUp = 20;

    [Header("透明值到1的时间")]
    public float fadeInTime = 0.75f;

    [Header("透明值到0的时间")]
    public float fadeOutTime = 0.75f;

    protected void Awake() {
        smoScale = this.transform.localScale;
        smoPos = this.transform.localPosition;
        PlayEffect(this.transform);
    }

    /// <summary>
    /// Each cycle resets scale, position and alpha, then scales and rises over time with propEase.
    /// Alpha goes to 1 over fadeInTime and back to 0 over fadeOutTime; with the defaults, 0.75 +
    /// 0.75 matches the 1.5 s rise.
    /// </summary>
    protected void PlayEffect(Transform item) {
        item.localScale = smoScale;
        item.localPosition = smoPos;
        item.GetComponent<UITexture>().alpha = 0;

        item.DOScale(scale, time).SetEase(propEase);

        item.DOLocalMoveY(smoPos.y + moveUp, time).SetEase(propEase).OnComplete(
        delegate () {
            if (!m_stopThisTimeFinish) {
                PlayEffect(item);
            }else if (m_stopThisTimeFinsihWithDestroy){
                Destroy(this.gameObject);
            }
        });

        DOTween.To(() => { return item.GetComponent<UITexture>().alpha; },
         (x) => { item.GetComponent<UITexture>().alpha = x; },
         1, fadeInTime).OnComplete(
         delegate () {
             DOTween.To(() => { return item.GetComponent<UITexture>().alpha; },
             (x) => { item.GetComponent<UITexture>().alpha = x; },
             0, fadeOutTime);
         }
     );
    }
    #endregion

    public void StopFromThisTimeFinsih(bool destroy = false) {
        m_stopThisTimeFinish = true;
        m_stopThisTimeFinsihWithDestroy = destroy;
    }
}
