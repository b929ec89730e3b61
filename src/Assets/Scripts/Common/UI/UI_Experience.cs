/*
 * Shows the player's level, a progress bar and a star badge, polling GameData every frame and
 * animating when values change. Start and Update delegate to virtual SuperStart and SuperUpdate so
 * subclasses can extend them. SuperStart must run first because it resolves the child widgets and
 * caches the star scale and bar color that later animations return to. SuperUpdate compares fresh
 * GameData values with the cached ones. A higher level refreshes the label and opens the level-up
 * popup, while a progress or experience change sets the slider and plays a star pulse and a color
 * flash.
 */
using UnityEngine;
using DG.Tweening;

public class UI_Experience : MonoBehaviour
{
    protected UISprite      m_frame;                ///<边框
    protected UISprite      m_star;                 ///<五角星
    protected UILabel       m_levelLabel;           ///<等级标签
    protected UISprite      m_progress;             ///<进度条
    protected UISlider      m_slider;               ///<进度条种的滑动条
    protected int           m_levelNumber;          ///<等级
	protected float 		m_percentage;			///<经验值比
	protected int 			m_experience;			///<经验值

    [Header("经验条的color")]
    public Color            ProgressColor   = Color.green;
    [Header("经验条变化的时间")]
    public float            ProgressTime    = 0.5f;

    [Header("Star的缩放")]
    public float            StarScale       = 1.5f;
    [Header("Star的缩放时间")]
    public float            StarScaleTime   = 0.5f;
    [Header("Star的Ease")]
    public DG.Tweening.Ease StarEase1       = DG.Tweening.Ease.InOutSine;
    public DG.Tweening.Ease StarEase2       = DG.Tweening.Ease.InOutSine;
    public DG.Tweening.Ease StarEase3       = DG.Tweening.Ease.InOutSine;
    public DG.Tweening.Ease StarEase4       = DG.Tweening.Ease.InOutSine;

    /// <summary>
    /// This is the baseline captured in SuperStart, and each star pulse ends at this scale, so an
    /// interrupted pulse is undone by the next one.
    /// </summary>
    private Vector3         m_starOldScale  = Vector3.one;
    private Color           m_progressOldColor = Color.white;
    /////////////////////////////////////////////////////////////////////
    // private function
    /////////////////////////////////////////////////////////////////////
    void Start()
    {
        SuperStart();
    }
	protected virtual void SuperStart()
    {
		var panel = gameObject.GetComponent<UIPanel>();
		if(panel)
		{
			panel.sortingLayerName = "CoinBox_LevelBox";
		}
        m_frame         = GameUtils.GetComponent<UISprite>(gameObject, "frame", "/");
        m_star          = GameUtils.GetComponent<UISprite>(gameObject, "star", "/");
        m_levelLabel    = GameUtils.GetComponent<UILabel>(gameObject, "star/level", "/");
        m_progress      = GameUtils.GetComponent<UISprite>(gameObject, "progress", "/");
        m_slider        = m_progress.gameObject.GetComponent<UISlider>();

        m_starOldScale  = m_star.transform.localScale;
        m_progressOldColor = m_progress.color;
        // The level comes back as a float and is truncated to int, while the progress value feeds
        // the slider directly.
        m_levelNumber   = (int)Singleton<GameData>.Instance.GetLevelOrProgress(true);
        m_percentage    = Singleton<GameData>.Instance.GetLevelOrProgress(false);
		m_experience	= Singleton<GameData>.Instance.GetExperience();
		

        SliderValue     = m_percentage;

        UpdateLevelLabel();
    }
    void Update()
    {
        SuperUpdate();
    }
    protected virtual void SuperUpdate()
    {
        int  levelNumber    = (int)Singleton<GameData>.Instance.GetLevelOrProgress(true);
        float percentage    = Singleton<GameData>.Instance.GetLevelOrProgress(false);
		int  experience 	= Singleton<GameData>.Instance.GetExperience();

		// Only an increase counts, so a lower level from GameData leaves the label and the cached
		// level untouched.
		if (levelNumber > m_levelNumber) 
		{
			m_levelNumber = levelNumber;
			UpdateLevelLabel();
			Debug.Log("弹出升级弹窗");

			PBaseScene pBaseScene = PBaseScene.GetPBaseScene();
			LevelUp lv = LevelUp.ShowLevelUp();
			pBaseScene.SetOnPressFalse();
			// The touch-enable handler is hooked only when ShowLevelUp returned a popup.
			if(lv)
			{
				pBaseScene.OnSceneTouchEnableChange += lv.OnSceneTouchEnableChange;
			}

			
		}
		// At the maximum level the progress value may stay put, so an experience change alone also
		// triggers the update and the animation.
		if (m_percentage != percentage ||
			(m_levelNumber == Singleton<GameData>.Instance.LevelMax && m_experience != experience)) 
		{
			m_percentage = percentage;

			//滑动进度条
			SliderValue = m_percentage;

			m_experience = experience;

			// Killing earlier tweens on the same target first keeps pulses from stacking, and the
			// new sequence starts from whatever scale the star has now.
			DG.Tweening.DOTween.Kill(m_star.transform, false);
			//star动画的Sequence
			DG.Tweening.Sequence starSequence = DG.Tweening.DOTween.Sequence();
			// Four steps of StarScaleTime/4 each make two grow-and-shrink pulses: with the
			// defaults, the star scales up to 1.5x and back twice in 0.5 s total. SetUpdate(true)
			// runs them on unscaled time, so they play even when Time.timeScale is 0.
			starSequence.Append(m_star.transform.DOScale(m_starOldScale * StarScale, StarScaleTime / 4).SetEase(StarEase1).SetUpdate(true));
			starSequence.Append(m_star.transform.DOScale(m_starOldScale, StarScaleTime / 4).SetEase(StarEase2).SetUpdate(true));
			starSequence.Append(m_star.transform.DOScale(m_starOldScale * StarScale, StarScaleTime / 4).SetEase(StarEase3).SetUpdate(true));
			starSequence.Append(m_star.transform.DOScale(m_starOldScale, StarScaleTime / 4).SetEase(StarEase4).SetUpdate(true));
			starSequence.SetUpdate(true).SetTarget(m_star.transform);

			DG.Tweening.DOTween.Kill(m_progress, false);
			DG.Tweening.DOTween.Kill(m_progress.color, false);
			//progress动画的Sequence

			DG.Tweening.Sequence progressSequence = DG.Tweening.DOTween.Sequence();
			// The bar tints to ProgressColor in half of ProgressTime, then returns to the color
			// cached in SuperStart.
			progressSequence.Append(DG.Tweening.DOTween.To(() => { return m_progress.color; }, x => m_progress.color = x, ProgressColor, ProgressTime / 2).SetUpdate(true));
			progressSequence.Append(DG.Tweening.DOTween.To(() => { return m_progress.color; }, x => m_progress.color = x, m_progressOldColor, ProgressTime / 2).SetUpdate(true));
			progressSequence.SetUpdate(true).SetTarget(m_progress);
		}
    
    }
    /////////////////////////////////////////////////////////////////////
    //static function
    ////////////////////////////////////////////////////////////////////
    public static GameObject CreateUI_Experience(GameObject parent = null)
    {
        GameObject go;

        // When parent is null or destroyed, the prefab goes under the object named Screen_Top.
        if (!parent)
        {
            go = WJUtils.InstantiatePrefab("Prefab/UI_Experience", GameObject.Find("Screen_Top"));
        }
        else
        {
            go = WJUtils.InstantiatePrefab("Prefab/UI_Experience", parent);
        }

        return go;
    }
    /////////////////////////////////////////////////////////////////////
    // public function
    /////////////////////////////////////////////////////////////////////
    public float SliderValue
    {
        get
        {
            // The property reads and writes the slider directly with no tween, so an assignment
            // jumps the bar instantly.
            return m_slider.value;
        }
        set
        {
            m_slider.value = value;
        }
    }
    public void UpdateLevelLabel()
    {
        // D1 pads to at least one digit, so 7 shows as 7 and 12 as 12.
        string str = string.Format("{0:D1}", m_levelNumber);
        m_levelLabel.text = str;
    }
}
