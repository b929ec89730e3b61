/*
 * Shows the player's coin total from the GameData singleton and animates every change to it. Start
 * caches the child widgets named frame, coin, num, add and reduce, along with the coin's original
 * scale. Update then compares the number on the label with GameData once per frame. On a gain it
 * spawns a floating copy of the add label, pulses the coin and plays a sound; on a loss it spawns
 * a floating copy of the reduce label. Every tween uses SetUpdate(true), so it runs on unscaled
 * time and still plays while Time.timeScale is 0.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class UI_CoinBox : MonoBehaviour
{
    private void Start()
    {
        SuperStart();
    }

    /// <summary>
    /// Fills the cached fields that SuperUpdate and CoinPosition depend on. Unity calls Start
    /// before the first Update, so the label already holds a number when SuperUpdate first parses
    /// it.
    /// </summary>
    protected virtual void SuperStart()
    {
        UIPanel panel = this.gameObject.GetComponent<UIPanel>();
        if (panel)
        {
            panel.sortingLayerName = "CoinBox_LevelBox";
        }

        this.m_frame = GameUtils.GetComponent<UISprite>(this.gameObject, "frame");
        this.m_coin = GameUtils.GetComponent<UISprite>(this.gameObject, "coin");
        this.m_num = GameUtils.GetComponent<UILabel>(this.gameObject, "num");
        this.m_add = GameUtils.GetComponent<UILabel>(this.gameObject, "add");
        this.m_reduce = GameUtils.GetComponent<UILabel>(this.gameObject, "reduce");
        m_coinTransform = m_coin.transform;
        // The scale is cached once, so every pulse grows from this value and returns to it, even
        // if an earlier pulse was killed halfway.
        m_coinDefaultScale = m_coin.transform.localScale;


        UpdateCoinLabel();

        // The add label is only a template that clones are copied from, so it stays hidden.
        m_add.gameObject.SetActive(false);
    }

    private void Update() { SuperUpdate(); }

    protected void SuperUpdate()
    {
        // The label text is the only record of the last shown total. Commas are stripped before
        // parsing, so "1,250" reads as 1250.
        int iOld = int.Parse(this.m_num.text.Replace(",", string.Empty));
        int iNew = this.gameData.GetCoins();
        if (iOld == iNew)
        {
            return;
        }
        // The label is refreshed first, so the next frame sees equal values and each change starts
        // its animations only once.
        UpdateCoinLabel();

        // For example, going from 1250 to 1300 gives di = 50 and shows "50"; going from 1300 to
        // 1270 gives di = -30 and shows "-30".
        int di = iNew - iOld;
        if (di > 0)
        {
            GameObject clone = GameObject.Instantiate(this.m_add.gameObject, this.m_add.transform.parent);
            UILabel cloneLabel = clone.GetComponent<UILabel>();
            cloneLabel.color = AddLabelColor;
            cloneLabel.text = di.ToString();
            // The clone starts offset from the template and slides back onto it. With the default
            // offset (-100,0,0) it enters from 100 units to the left.
            clone.transform.localPosition = m_add.transform.localPosition + AddLabelOffset;
            clone.SetActive(true);

            // The move and the alpha fade are both joined, so they run together; the fade to 0 is
            // given a 0.2 second delay.
            Sequence moveSeqence = DOTween.Sequence();
            moveSeqence.Join(
                                cloneLabel.transform
                                .DOLocalMove(this.m_add.transform.localPosition, AddLabelMoveTime)
                                .SetEase(AddLabelEase)
                                .SetUpdate(true)
                            );

            // 淡入淡出Alpha
            moveSeqence.Join(
                                DOTween
                                    .ToAlpha(() => cloneLabel.color, x => { cloneLabel.color = x; }, 0f, AddLabelMoveTime)
                                    .SetUpdate(true)
                                    .SetDelay(0.2f)
                            );


            // Appended after the joined tweens, so the clone is destroyed only once they have
            // finished.
            moveSeqence.AppendCallback(() =>
            {
                GameObject.Destroy(clone);
            });

            moveSeqence.SetUpdate(true);



            // Coin动画
            DOTween.Kill(m_coinTransform);


            // The Kill just above stops any pulse still running on the coin transform, so rapid
            // gains don't stack scale tweens. Each half takes CoinScaleTime / 2: with the
            // defaults, 0.25 s up to 1.1 times the cached scale, then 0.25 s back.
            Sequence CoinSequence = DOTween.Sequence();
            CoinSequence.Append(
                                m_coinTransform.DOScale(m_coinDefaultScale * CoinScale, CoinScaleTime / 2f)
                                .SetEase(CoinEase1)
                                .SetUpdate(true)
                                );
            CoinSequence.Append(
                                m_coinTransform.DOScale(m_coinDefaultScale, CoinScaleTime / 2f)
                                .SetEase(CoinEase2)
                                .SetUpdate(true)
                                );
            CoinSequence.SetUpdate(true);
            UtilSound.CoinGet();
        }
        else if (di < 0)
        {
            GameObject clone = GameObject.Instantiate(this.m_reduce.gameObject, this.m_reduce.transform.parent);
            UILabel cloneLabel = clone.GetComponent<UILabel>();
            cloneLabel.color = ReduceLabelColor;
            cloneLabel.text = di.ToString();
            // Unlike the add clone, this one starts on the template and moves away by
            // ReduceLabelOffset, which is 50 units down by default.
            clone.transform.localPosition = m_reduce.transform.localPosition;
            clone.SetActive(true);

            Sequence moveSeqence = DOTween.Sequence();
            moveSeqence.Join(
                                cloneLabel.transform
                                .DOLocalMove(clone.transform.localPosition + ReduceLabelOffset, ReduceLabelMoveTime)
                                .SetEase(ReduceLabelEase)
                                .SetUpdate(true)
                            );

            // 淡入淡出Alpha
            moveSeqence.Join(
                                DOTween
                                    .ToAlpha(() => cloneLabel.color, x => { cloneLabel.color = x; }, 0f, ReduceLabelMoveTime)
                                    .SetUpdate(true)
                                    .SetDelay(0.2f)
                            );


            moveSeqence.AppendCallback(() =>
            {
                GameObject.Destroy(clone);
            });
            moveSeqence.SetUpdate(true);

        }
    }

    /// <summary>
    /// SuperUpdate parses this text back with int.Parse after removing commas, so GetCoinsString
    /// has to return digits with optional commas.
    /// </summary>
    protected void UpdateCoinLabel() { m_num.text = gameData.GetCoinsString(); }

    /// <summary>
    /// CoinEase1 eases the growing half of the coin pulse and CoinEase2 eases the shrinking half.
    /// </summary>
    [Header("金币的缩放Ease")]
    public Ease CoinEase1 = Ease.InBounce;
    public Ease CoinEase2 = Ease.OutBack;
    [Header("金币缩放一次的时间")]
    public float CoinScaleTime = 0.5f;
    [Header("金币缩放的大小")]
    public float CoinScale = 1.1f;


    [Header("增加金币的Label的相对初始化位置的偏移")]
    public Vector3 AddLabelOffset = new Vector3(-100, 0, 0);
    [Header("增加金币的Label移动Ease")]
    public Ease AddLabelEase = Ease.InOutSine;
    [Header("增加金币的Label移动的时间")]
    public float AddLabelMoveTime = 0.5f;
    [Header("增加金币的Label的Color")]
    public Color AddLabelColor = Color.green;

    [Header("减少金币的Label的相对初始化位置的偏移")]
    public Vector3 ReduceLabelOffset = new Vector3(0, -50, 0);
    [Header("减少金币的Label移动Ease")]
    public Ease ReduceLabelEase = Ease.InOutSine;
    [Header("减少金币的Label移动的时间")]
    public float ReduceLabelMoveTime = 0.5f;
    [Header("减少金币的Label的Color")]
    public Color ReduceLabelColor = Color.red;
    protected UISprite m_frame;//头框
    protected UISprite m_coin;//金币
    protected UILabel m_num;//金币数量

    protected UILabel m_add;//增加的金币数量
    protected UILabel m_reduce;//减少的金币数量
    protected Transform m_coinTransform;//金币SpriteTransform
    protected Vector3 m_coinDefaultScale;//金币原始缩放

    /*****
     * public fuctions.
     *****/
    public GameData gameData { get { return Singleton<GameData>.Instance; } }

    // 创建一个CoinBox
    public static GameObject CreateUI_CoinBox(GameObject parent = null)
    {
        GameObject o;
        if (!parent)
        {
            // With no parent given, the prefab goes under the scene object named Screen_Top, which
            // is found with GameObject.Find.
            o = WJUtils.InstantiatePrefab("Prefab/UI_CoinBox", GameObject.Find("Screen_Top"));
        }
        else
        {
            o = WJUtils.InstantiatePrefab("Prefab/UI_CoinBox", parent);
        }

        return o;
    }

    /// <summary>
    /// Until Start has cached the coin sprite, this returns GameUtils.ErrVector3 instead of a world
    /// position.
    /// </summary>
    public Vector3 CoinPosition { get { return m_coin == null ? GameUtils.ErrVector3 : this.m_coin.transform.position; } }
}
