/*
 * Plays touch feedback on its object: a chain of scale tweens, an optional sound, particle systems
 * and the OnTouch event. Awake adds a collider and an NGUIEventDelegate, then subscribes the
 * touch-begin or single-click handler chosen by m_touchType, so changing that field later has no
 * effect. It then records the starting scale, which GetScale and the reset option use. Both
 * handlers run DoAction.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class TouchScaleAdapter : MonoBehaviour 
{
    public enum TouchType
    {
        TouchBegin,
        SingleClicked
    }

    [System.Serializable]
    public class Attribute
    {
        public Ease ease;
        public Vector3 scale = Vector3.one;
        public float time = 0.5f;

        /// <summary>
        /// When true, the target comes from the starting scale through
        /// GameUtils.VectorMulVector1st; when false, scale is used as the absolute target.
        /// </summary>
        public bool baseOnStartedScale = true;

        public Vector3 GetScale(Vector3 old)
        {
            if(baseOnStartedScale)
            {
                return GameUtils.VectorMulVector1st(old, scale);
            }
            return scale;
        }
    }

    public delegate void EventTouch(GameObject sender);

    public event EventTouch OnTouch;

    [Header("Scale的属性")]
    public List<Attribute> m_scaleList;
    [Header("播放的粒子")]
    public List<ParticleSystem> m_particlesList;
    [Header("播放的声音是否互斥")]
    public bool m_soundMutex = true;
    [Header("是否互斥,只能当前播放完了,才能播放下一次的声音")]
    public bool m_mutex = true;
    [Header("TouchType")]
    public TouchType m_touchType = TouchType.TouchBegin;

    [Header("播放的声音")]
    public string m_soundKey;

    [Header("开始的时候恢复默认scale")]
    public bool m_startedResetOld = false;

    /// <summary>
    /// Captured in Awake, after SuperAwake; it is the base for every GetScale call and the value
    /// restored when m_startedResetOld is set.
    /// </summary>
    protected Vector3 m_scale;
    protected Sequence m_sequene;
    private void Awake()
    {
        SuperAwake();
        m_scale = transform.localScale;
    }

    protected void SuperAwake()
    {
        GameUtils.AddWidgetCollider(gameObject);
        var b = GameUtils.AddBehaviour<NGUIEventDelegate>(gameObject);
        if(TouchType.TouchBegin == m_touchType)
        {
            b.OnTouchBegin += OnTouchBegin;
        }
        else if(TouchType.SingleClicked == m_touchType)
        {
            b.OnSingleClick += OnSingleClicked;
        }
    }

    void Start()
    {
      
    }
    protected void SuperStart()
    {
    }
    #region Event
    void OnTouchBegin(NGUIEventDelegate sender)
    {
        DoAction();
    }

    void OnSingleClicked(NGUIEventDelegate sender)
    {
        DoAction();
    }
    #endregion
    void DoAction()
    {
        // A sequence still playing either blocks this touch entirely (m_mutex) or is killed
        // without completing, so the new chain starts from the current scale.
        if(m_sequene != null && m_sequene.IsPlaying())
        {
            if(m_mutex)
            {
                return;
            }
            else
            {
                m_sequene.Kill(false);
                m_sequene = null;
            }
        }
        // Also stops any other tweens on this transform so they do not fight the new scale chain.
        transform.DOKill(false);
        if(m_startedResetOld)
        {
            transform.localScale = m_scale;
		}
		if(m_scaleList != null && m_scaleList.Count > 0)
		{
			m_sequene = DOTween.Sequence();
			// Tweens are appended in list order, e.g. 1.2 over 0.1s then 1.0 over 0.1s gives a
			// 0.2s bounce. The final callback clears m_sequene so the next touch is not blocked.
			for(int i = 0;i < m_scaleList.Count;++i)
			{
				var att = m_scaleList[i];
				m_sequene.Append(transform.DOScale(att.GetScale(m_scale),att.time).SetEase(att.ease));
				if(m_scaleList.Count - 1 == i)
				{
					m_sequene.AppendCallback(delegate (){
						m_sequene = null;
					});
				}
			}
		}
		else
		{
			m_sequene = null;
		}
		
		if(!string.IsNullOrEmpty(m_soundKey))
		{
			// With m_soundMutex set, the sound is skipped while the same key is still playing.
			if(m_soundMutex)
			{
				if(!Common.IsPlaySoundEffect(m_soundKey))
				{
					Common.PlaySoundEffect(m_soundKey);
				}
			}
			else 
			{
				Common.PlaySoundEffect(m_soundKey);
			}
		}
        if (m_particlesList != null) 
        {
            for (int i = 0; i < m_particlesList.Count; ++i) 
            {
                m_particlesList[i].Play();
            }
        }
        // Raised on every touch that gets past the mutex check, even when the scale list and sound
        // are empty.
        if(OnTouch != null)
        {
            OnTouch(gameObject);
        }
    }
}
