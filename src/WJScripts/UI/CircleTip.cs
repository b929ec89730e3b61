/*
 * Shows a hint animation on a timer. The object stays hidden at zero scale, and while the loop is
 * open and the Animation is idle, Update counts time and calls Play every m_interval seconds. Play
 * restores the saved scale, can jump to a random tips object, and starts m_aniName. An animation
 * event added in Awake at the end of the CircleTip clip calls AniFinish, which hides the object,
 * puts it back in place and raises OnPlayFinish.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
public class CircleTip : MonoBehaviour 
{
    [Serializable]
    public class MoveToGameObject
    {
        public GameObject go;
        public string clipName =String.Empty;
        public float time = 0.3f;
        public Ease ease = Ease.InOutSine;
    }
    public enum GrounpType
    {
        Single,
        SequeneGroup,
        RandomGroup,
    }

    public delegate void EventPlayFinish(CircleTip sender,string clipName);
    public event EventPlayFinish OnPlayFinish;


    [Header("动画")]
    public Animation m_animation;

    [Header("动画启动的位置组")]
    public List<GameObject> m_fromList;

    [Header("是否开启循环")]
    public bool m_updateOpen = true;

    [Header("间隔几秒提示")]
    public float m_interval = 3.0f;

    [Header("动画名字")]
    public string m_aniName = String.Empty;

    [Header("如果是移动的提示,是否在开始播放的时候移动到初始位置")]
    public bool m_autoMoveSavePosition = true;


    [Header("移动组")]
    public List<MoveToGameObject> m_moveList ;
    [Header("是否被提示对象控制")]
    public bool m_useTipsObject = false;

    [Header("如果被移动对象控制,是否移动到被控制的对象上再播放动画(仅仅限制再single类型)")]
    public bool m_moveToTipsObjectPlay = false;

    public List<GameObject> m_tipsObjectList;
    protected float m_time;

    protected Vector3 m_position = Vector3.zero;
    protected Vector3 m_scale = Vector3.one;
    
    void Awake()
    {
        SuperAwake();
    }
    protected void SuperAwake()
    {
        // Adds an event at the clip's end that calls funName with the clip name; returns false
        // when the clip is missing.
        Func<string, string, bool> fun = (strClip, funName) =>
        {
            AnimationClip clip = m_animation.GetClip(strClip);

            if (!clip)
            {
                return false;
            }
            //同一个剪辑被几个提示共用时只加一次
            if (Array.Exists(clip.events, e => e.functionName == funName))
            {
                return true;
            }
            AnimationEvent _event = new AnimationEvent();
            _event.functionName = funName;
            _event.time = clip.length;
            _event.stringParameter = strClip;
            clip.AddEvent(_event);
            return true;
        };


        m_animation = this.gameObject.GetComponent<Animation>();
        // Only the clip named CircleTip gets this event, so AniFinish runs only after that clip
        // ends.
        fun("CircleTip", "AniFinish");

        
        // The scale and position at Awake are what Play and AniFinish restore; zero scale hides
        // the tip until the first Play.
        m_scale = this.transform.localScale;
        m_position = this.transform.localPosition;
        this.transform.localScale = Vector3.zero;

        if (m_updateOpen)
        {
            if (!String.IsNullOrEmpty(m_aniName))
            {
                m_updateOpen = true;
            }
            else
            {
                //停止播放，并且关闭提示播放系统
                m_updateOpen = false;
                m_animation.Stop();
            }
        }
    }
	// Use this for initialization
	void Start () 
    {    SuperStart();
        

	}
    protected void SuperStart()
    {

    }

    public void PlayAnimation(string name)
    {
        
        if (String.IsNullOrEmpty(name))
        {
            return;
        }
        if (m_animation)
        {
            m_animation.Play(name);
        } 
    }
    public void ActiveUpdate(bool b,bool playOnce = false)
    {
        // m_time is not reset here, so a reopened loop continues from the time already counted.
        m_updateOpen = b;
        if (playOnce)
            Play();

    }

    // Update is called once per frame
    protected void Update()
    {
        if (m_updateOpen && m_animation)
        {
            // Time counts only while nothing plays, so the interval runs from the end of one
            // playback: with m_interval 3 and a 2-second clip, a hint starts every 5 seconds.
            if (!m_animation.isPlaying)
            {
                m_time += Time.deltaTime;
                if (m_time >= m_interval)
                {
                    m_time = 0f;
        

                    Play();
                    

                }
            }
        }
    }
    //通过图层(序列化游戏物体播放动画)
    public void Play()
    {
        if (m_animation)
        {
            
            // A call during playback is ignored, so neither Update nor playOnce can restart a
            // running hint.
            if (!m_animation.isPlaying)
            {

                this.transform.localScale = m_scale;
                // Relocation needs m_moveToTipsObjectPlay and a non-empty list; the target's world
                // position is converted into a local position for this object.
                if (m_tipsObjectList!=null&&m_tipsObjectList.Count > 0 && m_moveToTipsObjectPlay)
                {
                    int index = WJUtils.RandomInt(m_tipsObjectList.Count);
                    GameObject obj = m_tipsObjectList[index];
                    if (obj)
                    {
                        #region 是否用容器获得局部位置
                        this.transform.localPosition = GameUtils.World2Location(this.gameObject, obj.transform.position, false);
                        #endregion
                    }
                    
                }
                PlayAnimation(m_aniName);
                    

            }

           
           
        }

    }
    public bool CanPlay()
    {
        if (!m_useTipsObject)
        {
            return true;
        }
        else
        {
            // With m_useTipsObject set, playing requires at least one tips object, and a null list
            // counts as none.
            if (m_tipsObjectList == null)
            {
                return false;
            }
            return m_tipsObjectList.Count > 0;
            
        }
        
    }
    #region 动画播放结束回调
    public void AniFinish(string clipName)
    {
        // Returns to the Awake position, because Play may have moved the tip onto a tips object.
        this.transform.localPosition = m_position;
        this.transform.localScale = Vector3.zero;
        m_animation.Stop();
        if (OnPlayFinish!=null)
        {
            OnPlayFinish(this, clipName);
        }
        

    }
    #endregion


    public virtual void Stop(bool resetTime=true,bool closeUpdate=true)
    {
        // Kills the DOTween tweens on this transform before resetting it, so no running tween
        // moves it afterwards.
        this.transform.DOKill();
        if (m_animation)
        {
            m_animation.Stop();
        }
        this.transform.localScale = Vector3.zero;
        this.transform.localPosition = m_position;
        if (closeUpdate)
        {
            m_updateOpen = false;
        }

        if (resetTime)
        {
            m_time = 0;
        }
    }
    public virtual void StopAnimation()
    {
        if (m_animation)
        {
            m_animation.Stop();
        }
    }

    public void RemoveTipsObject(GameObject go)
    {
        if (m_tipsObjectList == null|| go==null)
            return;
        // Only the first match is removed: the loop breaks after Remove, which deletes the first
        // equal entry from the front.
        for (int i=m_tipsObjectList.Count-1;i>=0;i--)
        {
            if (go == m_tipsObjectList[i])
            {
                m_tipsObjectList.Remove(go);
                break;
            }
        }
    }


}
