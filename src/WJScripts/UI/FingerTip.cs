/*
 * Shows a hint hand once the player has been idle for m_interval seconds. Update counts idle time
 * unless hints are off, a drag is flagged or a hint is playing, and then calls Play. Play puts the
 * hand on the current entry of m_fromList (or at m_position), starts the animation and builds a
 * DOTween sequence: pause, one move per m_moveList target, pause, PlayFinish. PlayFinish hides the
 * hand, raises the events and advances m_fromIndex. Stop kills everything and hides the hand. Once
 * m_fromList has held objects, emptying it stops hints for good.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 手指提示: 玩家空闲 m_interval 秒以后播放一次
/// 手从 m_fromList 里的物体(依次一个一个)出现, 依次移到 m_moveList 里的物体上, 然后消失
/// 每播完一次发出 OnPlayFinish, m_fromList 里的物体都轮过一遍后发出 OnAllPlayFinish
/// </summary>
public class FingerTip : MonoBehaviour
{
    [Serializable]
    public class MoveToGameObject
    {
        public GameObject go;
        /// <summary>
        /// Seconds this move step takes, used with the ease below.
        /// </summary>
        public float time = 0.8f;
        public Ease ease = Ease.InOutSine;
    }

    public delegate void EventPlay(FingerTip sender, string clipName);
    public event EventPlay OnBeforePlay;
    public event EventPlay OnPlayFinish;
    public event EventPlay OnAllPlayFinish;

    [Header("动画")]
    public Animation m_animation;
    [Header("动画名字")]
    public string m_aniName = "HandIn";

    [Header("动画启动的位置组")]
    public List<GameObject> m_fromList = new List<GameObject>();
    [Header("移动组")]
    public List<MoveToGameObject> m_moveList = new List<MoveToGameObject>();

    [Header("是否开启循环")]
    public bool m_updateOpen = true;
    [Header("间隔几秒提示")]
    public float m_interval = 3.0f;
    [Header("手出现和到达以后停留的时间")]
    public float m_showTime = 0.5f;
    [Header("程序用: 正在拖动的时候不提示")]
    public bool m_isDrag = false;
    [Header("没有启动物体时手出现的位置")]
    public Vector3 m_position = Vector3.zero;

    /// <summary>
    /// Idle timer; Play resets it.
    /// </summary>
    protected float m_time = 0f;
    /// <summary>
    /// Visible scale taken in Awake; Hide sets the scale to zero and Play restores this value.
    /// </summary>
    protected Vector3 m_scale = Vector3.one;
    protected Sequence m_sequence = null;
    protected int m_fromIndex = 0;
    // 手上一次被放回的位置, 不一样说明页面移动过它
    protected Vector3 m_restPos = Vector3.zero;
    // m_fromList 里有过物体, 都移除以后就不能再提示了
    protected bool m_fromListUsed = false;

    /// <summary>
    /// A hint is playing while m_sequence is set; PlayFinish and Stop clear it.
    /// </summary>
    public bool IsPlaying
    {
        get { return m_sequence != null; }
    }

    void Awake()
    {
        if (!m_animation)
        {
            m_animation = GetComponent<Animation>();
        }
        // A zero vector is taken as unset, so a hand placed exactly at zero also adopts its
        // current local position.
        if (m_position == Vector3.zero)
        {
            m_position = transform.localPosition;
        }
        m_fromListUsed = m_fromList != null && m_fromList.Count > 0;
        m_scale = transform.localScale;
        Hide();
    }

    void OnDisable()
    {
        // Passes false for both flags, keeping the timer and m_updateOpen, so hints resume once
        // the object is enabled again.
        Stop(false, false);
    }

    protected void Update()
    {
        // While dragging, the timer neither advances nor resets.
        if (!m_updateOpen || m_isDrag || IsPlaying)
        {
            return;
        }

        m_time += Time.deltaTime;
        if (m_time >= m_interval)
        {
            m_time = 0f;
            Play();
        }
    }

    public void ActiveUpdate(bool b, bool playOnce = false)
    {
        m_updateOpen = b;
        if (playOnce)
        {
            // playOnce plays at once even when b is false; Play still does nothing if a hint is
            // already running.
            Play();
        }
    }

    public bool CanPlay()
    {
        // An empty list allows a hint only if it never held objects; the hand then appears at
        // m_position.
        if (m_fromList != null && m_fromList.Count > 0)
        {
            m_fromListUsed = true;
            return true;
        }
        return !m_fromListUsed;
    }

    public void Play()
    {
        if (IsPlaying || !CanPlay())
        {
            return;
        }

        m_time = 0f;
        if (OnBeforePlay != null)
        {
            OnBeforePlay(this, m_aniName);
        }

        // 起点
        GameObject from = null;
        if (m_fromList != null && m_fromList.Count > 0)
        {
            // The modulo keeps the index valid after removals; index 2 with two objects becomes 0.
            m_fromIndex %= m_fromList.Count;
            from = m_fromList[m_fromIndex];
        }
        // If the page moved the hand since it was last put back, that spot becomes the new rest
        // position.
        if (transform.localPosition != m_restPos)
        {
            m_position = transform.localPosition;
        }
        if (from && transform.parent)
        {
            // InverseTransformPoint turns the object's world position into the parent's local
            // space; without a parent the hand uses m_position.
            transform.localPosition = transform.parent.InverseTransformPoint(from.transform.position);
        }
        else
        {
            transform.localPosition = m_position;
        }
        // Hide left the scale at zero, so it is restored to make the hand visible.
        transform.localScale = m_scale;

        if (m_animation && !string.IsNullOrEmpty(m_aniName))
        {
            m_animation.Play(m_aniName);
        }

        m_sequence = DOTween.Sequence();
        // Target positions are read when the sequence is built, so later moves of the targets are
        // not followed. Two 0.8 s moves with m_showTime 0.5 make a 2.6 s hint.
        m_sequence.AppendInterval(m_showTime);
        if (m_moveList != null)
        {
            foreach (MoveToGameObject move in m_moveList)
            {
                if (move != null && move.go)
                {
                    m_sequence.Append(transform.DOMove(move.go.transform.position, move.time).SetEase(move.ease));
                }
            }
        }
        m_sequence.AppendInterval(m_showTime);
        m_sequence.AppendCallback(PlayFinish);
    }

    protected void PlayFinish()
    {
        // Cleared before the events are raised, so an OnPlayFinish handler can call Play again.
        m_sequence = null;
        StopAnimation();
        Hide();

        if (OnPlayFinish != null)
        {
            OnPlayFinish(this, m_aniName);
        }

        // An empty or null list wraps on every hint, raising OnAllPlayFinish each time.
        m_fromIndex++;
        if (m_fromList == null || m_fromIndex >= m_fromList.Count)
        {
            m_fromIndex = 0;
            if (OnAllPlayFinish != null)
            {
                OnAllPlayFinish(this, m_aniName);
            }
        }
    }

    // 隐藏并放回原处
    protected void Hide()
    {
        // A zero scale hides the hand without deactivating it, so Update keeps counting.
        transform.localScale = Vector3.zero;
        transform.localPosition = m_position;
        m_restPos = m_position;
    }

    public virtual void Stop(bool resetTime = true, bool closeUpdate = true)
    {
        if (m_sequence != null)
        {
            // Kill(false) skips the appended PlayFinish, so stopping raises no finish events.
            m_sequence.Kill(false);
            m_sequence = null;
        }
        transform.DOKill(false);
        StopAnimation();
        Hide();

        // By default hints stay off until ActiveUpdate(true) is called.
        if (closeUpdate)
        {
            m_updateOpen = false;
        }
        if (resetTime)
        {
            m_time = 0f;
        }
    }

    public virtual void StopAnimation()
    {
        if (m_animation)
        {
            m_animation.Stop();
        }
    }

    /// @brief 设置移动组第index个要移到的物体
    public void SetMoveToObject(GameObject go, int index = 0)
    {
        if (m_moveList == null)
        {
            m_moveList = new List<MoveToGameObject>();
        }
        // Pads with default entries; index 2 on an empty list creates three. Entries without a go
        // are skipped in Play.
        while (m_moveList.Count <= index)
        {
            m_moveList.Add(new MoveToGameObject());
        }
        m_moveList[index].go = go;
    }

    public void RemoveTipsObject(GameObject go)
    {
        if (m_fromList == null || go == null)
        {
            return;
        }
        if (m_fromList.Count > 0)
        {
            // Marking the list as used before removal means removing the last object ends hints
            // instead of falling back to m_position.
            m_fromListUsed = true;
        }
        m_fromList.Remove(go);
    }
}
