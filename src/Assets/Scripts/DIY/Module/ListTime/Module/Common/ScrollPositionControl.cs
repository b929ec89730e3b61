/*
 * Drives an NGUI scroll view through its scroll bar value, using two optional buttons, spring-back
 * to marker objects, and a start position saved in PlayerPrefs. Awake picks up the view and bar
 * and caches the movement axis. Start computes the horizontal position bounds, restores any saved
 * start position, subscribes to the view's drag and stop events, and attaches DragObject handlers
 * to the buttons. After that, Update moves the bar while a Normal-type button is held and eases
 * the speed to zero after release; the other button types move the bar with DOTween tweens
 * instead. Drag finish and stop events spring the view back, and the stop event also saves its
 * position.
 */
using System;
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 位置/移动类型的,挂这里面,
///  一个优化,
/// </summary>
public class ScrollPositionControl : MonoBehaviour
{
    #region 提供的事件 DragStarted DragFinished ScrollStopMoveing

    /// <summary>
    /// Each handler returns a bool; when the invocation returns true, the default behaviour (stop,
    /// spring back, save) is skipped. With several subscribers, C# returns only the last one's
    /// result.
    /// </summary>
    public delegate bool EventButtonTouch(ScrollPositionControl sender);
    public delegate bool EventDragFinished(ScrollPositionControl sender);

    public delegate bool EventDragStarted(ScrollPositionControl sender);
    public delegate bool EventScrollStopedMoving(ScrollPositionControl sender);
    /// <summary>
    /// Raised from the scroll view's drag, drag-finished and stopped-moving callbacks before the
    /// default handling runs.
    /// </summary>
    public event EventDragStarted OnDragStarted;
    public event EventDragFinished OnDragFinished;
    public event EventScrollStopedMoving OnScrollStopMoveing;
    public event EventButtonTouch OnButtonTouchBegin;
    public event EventButtonTouch OnButtonTouchEnd;
    #endregion
    /// <summary>
    /// Chooses what InitPostionAttribute and FristRoll do with the start position: tween to 0,
    /// restore a saved offset, or sweep between the spring bounds.
    /// </summary>
    public enum StartedRollType
    {
        None,
        Normal,
        LastPosOffet,
        SpringMin2Max,
        SpringMax2Min
    }
    /// <summary>
    /// WithSpringObject makes SpringBack and InSpringBackArea compare the spring objects with the
    /// side objects; both pairs must then be assigned.
    /// </summary>
    public enum SpringType
    {
        None,
        WithSpringObject,
    }
    /// <summary>
    /// FullScreen makes InitPostionAttribute overwrite the panel's baseClipRegion from the screen
    /// size.
    /// </summary>
    public enum PanelType
    {
        SelfDefine,
        FullScreen
    }
    /// <summary>
    /// Normal accelerates the bar every frame while a button is held; ActionToEnd tweens to 0 or 1;
    /// ActionDistance tweens by a fixed content length.
    /// </summary>
    public enum ButtonControlType
    {
        Normal,
        ActionToEnd,
        ActionDistance
    }
    //press type
    [Header("Scroll & Type")]
    public UIScrollView m_scrollView = null;
    public UIScrollBar m_scrollBar = null;
    public UIPanel m_scrollPanel = null;
    public BoxCollider m_boxCollider = null;
    public ButtonControlType m_btnContrltype = ButtonControlType.Normal;
    public StartedRollType m_startedRollType = StartedRollType.Normal;
    public PanelType m_panelType;
    public SpringType m_springType;
    /// <summary>
    /// Copied from the scroll view once in SuperAwake, so later changes to the view's movement are
    /// not seen here.
    /// </summary>
    protected UIScrollView.Movement m_movement = UIScrollView.Movement.Horizontal;      
    public GameObject m_btn1 = null;
    public GameObject m_btn2 = null;
    /// <summary>
    /// The button currently held in Normal mode; non-null makes SuperUpdate take the accelerating
    /// path.
    /// </summary>
    protected GameObject m_btnPress = null;
    /// <summary>
    /// Bar value change per second, in bar units (0..1), not in pixels; its sign is the direction.
    /// </summary>
    public float m_speed = 0;
    /// <summary>
    /// Values that SetDefaultSpeed restores into m_beginSpeed, m_increase and m_reduce.
    /// </summary>
    public const float m_defaultBeginSpeed = 0.2f;
    public const float m_defaultIncrease = 0.8f;
    public const float m_defaultReduce = 1f;

    //SpringType.WithSpringObject
    //spring1, panel1, 1left, 2right
    [Header("Spring & Side")]
    public GameObject m_panelSide1 = null;
    /// <summary>
    /// m_spring1 is compared with m_panelSide1 and m_spring2 with m_panelSide2, by world x.
    /// </summary>
    public GameObject m_panelSide2 = null;
    public GameObject m_spring1 = null;
    public GameObject m_spring2 = null;
    /// <summary>
    /// Added to the saved position before it is applied in LastPosOffet mode.
    /// </summary>
    public float m_startedOffset = 0.0f;        //started pos offset
    /// <summary>
    /// Selects first-run behaviour in InitPostionAttribute and FristRoll; set it through FristLoad
    /// before Start.
    /// </summary>
    protected bool m_firstLoad = false;         //app first load?
    protected float m_scrollLastPos = 0;         //save last pos
    protected float m_scrollStartedPos = 0;        //load and started pos
    /// <summary>
    /// Bounds set by the spring objects, used for saved positions and the spring sweep; the Limit
    /// pair below comes from the content size and is used when SetScrollPos clamps by default.
    /// </summary>
    protected float m_scrollPosMax = 0;            
    protected float m_scrollPosMin = 0;            
    /// <summary>
    /// Always at least as far from 0 as m_scrollPosMax and m_scrollPosMin, because scrollMax is
    /// capped at panelSide2.
    /// </summary>
    protected float m_scrollPosMaxLimit = 0;       //scroll view pos limit,默认等于scrollPosMax //里面移动的范围(滚动)
    protected float m_scrollPosMinLimit = 0;       //scroll view pos limit,value .默认等于scrollPosMin //里面移动的范围(滚动)
    

    //speed and control time...
    [Header("Speed & Control")]
    public float m_firstShowTime = 0.5f;   

    //ButtonControlType
    [Header("ButtonControlType")]
    public bool m_btnControlActive = true;
    [Header("ButtonControlType.Normal")]
    public float m_beginSpeed = 0.2f;
    /// <summary>
    /// Only the magnitudes of m_beginSpeed and m_increase matter as set; BeginForNormal rewrites
    /// their signs on every press.
    /// </summary>
    public float m_increase = 0.8f;
    public float m_reduce = 1f;
    public float m_toEndTime = 0.5f;
    [Header("ButtonControlType.ActionDistance")]
    public float m_actionDistanceLength = 1000f;  //You distance length
    public float m_actionDistanceTime = 0.5f;     //You distance time
    public Ease m_actionDistanceEase = Ease.OutSine;

    //scroll default control
    public Vector3 m_scrollSize = Vector3.zero;
    /// <summary>
    /// Strength of the spring used by FristRoll when it returns to x = 0 on first load; the spring
    /// back after a drag uses the next value.
    /// </summary>
    public float m_scrollStartRollStrength = 1f;
    public float m_scrollSpringBackStrength = 10f;

    /// <summary>
    /// PlayerPrefs key for the saved position; while it is empty, SaveScrollLastPos writes nothing.
    /// It must be set before Start for LastPosOffet to read it.
    /// </summary>
    protected string m_lastPosKey = string.Empty;

    //region fix (NGUI 自带的剪裁矫正 x y 宽,高)
    [Header("Region Fix")]
    public Vector2 m_regionFix = Vector2.zero;
    /// <summary>
    /// Added to the clip region when the width-fit value is below 1; m_regionFix is used otherwise.
    /// </summary>
    public Vector2 m_regionFixWide = Vector2.zero;

    public string LastPosKey
    {
        get{return m_lastPosKey;}
        set { m_lastPosKey = value; }
    }
    public bool FristLoad
    {
        get { return m_firstLoad; }
        set { m_firstLoad = value; }
    }

  


    //////////////////////////////////////////////////////////////////////////
    void Awake()
    {
        SuperAwake();
    }
    /// <summary>
    /// Falls back to components on this object, or to a scroll bar found by
    /// GameUtils.FindComponent. The view must exist, because its movement is read right away.
    /// </summary>
    protected virtual void SuperAwake()
    {
        if (!m_scrollView)
            m_scrollView = gameObject.GetComponent<UIScrollView>();
        if (!m_scrollBar)
            m_scrollBar = GameUtils.FindComponent<UIScrollBar>(gameObject, true);
        m_movement = m_scrollView.movement;

        
    }



    // Use this for initialization
	void Start ()
	{
        SuperStart();
	}
    protected virtual void SuperStart()
    {
        // Bounds and the start position are set before the event and button hooks are added.
        InitPostionAttribute();

        //drag event
        m_scrollView.onDragStarted += DragStarted;
        m_scrollView.onDragFinished += DragFinished;
        m_scrollView.onStoppedMoving += StopMoveing;

        //btn
        Func<GameObject, bool> FinishInitObject = delegate (GameObject obj)
        {
            // Null buttons are skipped; each assigned one gets a DragObject whose touch begin,
            // move and end callbacks route to this component.
            if (obj)
            {
                DragObject op = GameUtils.AddBehaviour<DragObject>(obj);
                op.OnTouchBegin += OnBtnTouchAble;
                op.OnMoving += OnBtnMoving;
                op.OnTouchEnd += OnBtnTouchEnd;
                op.TouchEffectPositionBy = Vector3.zero;
                op.TouchEffectScaleBy = Vector3.zero;

            }
            return true;
        };
        FinishInitObject(m_btn1);
        FinishInitObject(m_btn2);
        

    }//Start()

    

    

    

    //////////////////////////////////////////////////////////////////////////

    //set position to .localPosition
    protected virtual void InitPostionAttribute()
    {        
        // Defaults to the scroll view's own panel when none is assigned.
        if (!m_scrollPanel)
            m_scrollPanel = m_scrollView.panel;

        //wide screen
        float screenWideValue = (float)Screen.width / (float)Screen.height;
        //full screen
        if (m_panelType == PanelType.FullScreen)
        {
            // When the fit value is at least 1, the clip region has a fixed size plus m_regionFix.
            // Otherwise the height stays 768 and the width scales with the aspect ratio. For
            // example, 1920x1080 gives 1920*768/1080 ≈ 1365.3 plus m_regionFixWide.x.
            float ag = AndroidAdapter.GetScreenWidthFit();
            if (ag >= 1)
            {
                m_scrollPanel.baseClipRegion = new Vector4(0, 0, 1363 + m_regionFix.x, 768 + m_regionFix.y);                
            }
            else
            {
                m_scrollPanel.baseClipRegion = new Vector4(0, 0, Screen.width * 768f / Screen.height + m_regionFixWide.x , 768 + m_regionFixWide.y);
            }
            
        }
        //side region
        Vector4 sideClipRegion = m_scrollPanel.baseClipRegion;
        // Below the aspect threshold, the side objects move inward by half the gap between 1363
        // and the clip width. For example, a width of 1163 shifts side1 by +100 and side2 by -100.
        // The shift adds to their current positions, so every call moves them again.
        if( m_movement == UIScrollView.Movement.Horizontal &&  screenWideValue < (490f / 276f) )
        {
            float regionOffset = (1363 - sideClipRegion.z) / 2f;
            if (m_panelSide1)
            {
                m_panelSide1.transform.localPosition += new Vector3(regionOffset, 0);
            }
            if( m_panelSide2 )
            {
                m_panelSide2.transform.localPosition -= new Vector3(regionOffset, 0);
            }
        }

        //scroll size..
        if (m_boxCollider)
        {
            // The collider size takes priority over the view's content bounds; m_scrollSize.x
            // later sets the ActionDistance step.
            m_scrollSize = m_boxCollider.size;
        }
        else
        {
            m_scrollSize = m_scrollView.bounds.size;
        }
        
        //sping control
        //adjust the location..with spring
        if (m_movement == UIScrollView.Movement.Horizontal)
        {
            //panel margin 1,2
            float panelSide1 = sideClipRegion.z / 2f;
            // panelSide1 is half the visible width and panelSide2 is half the content width, both
            // measured from the centre.
            float panelSide2 = m_scrollSize.x / 2f;
            float scrollMax = panelSide1;
            //member 1
            if (m_spring1)
            {
                // A spring1 lying further left than the visible half-width widens the positive
                // bound to its distance.
                Vector3 sp1 = m_spring1.transform.localPosition;
                if (sp1.x < 0 && Mathf.Abs(sp1.x) > scrollMax)
                    scrollMax = Mathf.Abs(sp1.x);
            }
            // Capping at panelSide2 keeps m_scrollPosMax within m_scrollPosMaxLimit.
            if (scrollMax > panelSide2)
                scrollMax = panelSide2;
            // This only happens when the content is narrower than the clip region, and then no
            // scrolling range is allowed.
            if (scrollMax < panelSide1)
            {
                m_scrollPosMax = 0f;
                m_scrollPosMaxLimit = 0f;
            }
            else
            {
                // For example, a clip width of 1000 (500), content of 1600 (800) and spring1 at x
                // = -650 give m_scrollPosMax = 150 and a limit of 300.
                m_scrollPosMax = scrollMax - panelSide1;
                m_scrollPosMaxLimit = panelSide2 - panelSide1;
            }
            
            ////////////////////////////////////////////////////////////////////////// Min
            scrollMax = panelSide1;
            //member 2
            if (m_spring2)
            {
                // This mirrors the max case with spring2 on the right, and the results are stored
                // as negative values.
                Vector3 sp2 = m_spring2.transform.localPosition;
                if (sp2.x > 0 && sp2.x > scrollMax)
                    scrollMax = sp2.x;
            }
            if (scrollMax > panelSide2)
                scrollMax = panelSide2;
            if (scrollMax < panelSide1)
            {
                m_scrollPosMin = 0;
                m_scrollPosMinLimit = 0f;
            }
            else
            {
                m_scrollPosMin = -(scrollMax - panelSide1);
                m_scrollPosMinLimit = -(panelSide2 - panelSide1);
            }
        }



        //init location
        if (m_startedRollType == StartedRollType.LastPosOffet)
        {
            if (m_movement == UIScrollView.Movement.Horizontal)
            {
                // Reads the saved view x, or 0 when the key is missing.
                m_scrollStartedPos = PlayerPrefs.GetFloat(m_lastPosKey, 0) ;
                if (m_firstLoad)
                {
                    // On first load, m_scrollLastPos is the in-memory value (0 unless set), so the
                    // view starts at m_scrollPosMax. A negative value starts it at m_scrollPosMin.
                    // limit=false clamps to the spring bounds.
                    if (m_scrollLastPos >= 0)
                    {
                        SetScrollPos(m_scrollPosMax, false);
                    }
                    else
                    {
                        SetScrollPos(m_scrollPosMin, false);
                    }
                }
                else
                {
                    // The saved position plus m_startedOffset is clamped to the content limits.
                    SetScrollPos(m_scrollStartedPos + m_startedOffset);
                }
            }
        }
    }//InitPostionAttribute()

    //////////////////////////////////////////////////////////////////////////
    protected void SetScrollPos(float pos , bool limit = true )
    {
        // Moving the bar is how the view is positioned; the view itself is never moved directly
        // here.
        m_scrollBar.value = Pos2BarValue(pos , limit);
    }
    /// <summary>
    /// Maps a view x position to a bar value: 0 gives 0.5, positions from 0 to max give 0.5 down to
    /// 0, and positions from 0 to min give 0.5 up to 1. For example, with max 200 and min -100: 100
    /// gives |(100-200)/200/2| = 0.25, and -50 gives 0.5 + 0.25 = 0.75.
    /// </summary>
    protected float Pos2BarValue( float pos , bool limit = true)
    {
        float max = m_scrollPosMax;
        float min = m_scrollPosMin;
        if (limit)
        {
            max = m_scrollPosMaxLimit;
            min = m_scrollPosMinLimit;
        }
        // The swap guarantees min <= max before clamping.
        if (max < min)
        {
            float temp = max;
            max = min;
            min = temp;
        }
        if (pos < min)
            pos = min;
        if (pos > max)
            pos = max;
        // Position 0 is the centre of the bar, however unequal the two sides are.
        if (pos == 0)
            return 0.5f;
        // Since pos has been clamped into [min, max], min is negative here, and the ratio runs
        // from 0 to 1 as pos reaches min.
        if (pos < 0)
            return 0.5f + Mathf.Abs(pos / min / 2);
        // At pos = max this gives 0; at pos just above 0 it approaches 0.5.
        return Mathf.Abs((pos - max) / max / 2);
    }

    //virtual
    protected virtual void DragStarted()
    {
        // Cancels tweens, springs and button movement so the drag alone controls the view.
        if (OnDragStarted != null && OnDragStarted(this))
            return;

        StopScroll();
    }
    protected virtual void DragFinished()
    {
        // A subscriber returning true suppresses the spring back.
        if (OnDragFinished != null && OnDragFinished(this))
            return;

        SpringBack();
    }
    /// <summary>
    /// Reports whether a spring object has crossed inward past its side object; only the horizontal
    /// axis is checked.
    /// </summary>
    protected bool InSpringBackArea()
    {
        if (m_springType == SpringType.WithSpringObject)
        {
            Vector3 originalPos = m_scrollView.transform.localPosition;
            if (m_movement == UIScrollView.Movement.Horizontal)
            {
                //Spring 1,2喲
                if (m_spring1.transform.position.x > m_panelSide1.transform.position.x)
                    return true;
                else if (m_spring2.transform.position.x < m_panelSide2.transform.position.x)
                    return true;
            }
        }
        return false;        
    }
    /// <summary>
    /// Computes how far the view must move so the crossed spring object lines up with its side
    /// object, adds that offset to the view's local x, and starts a SpringPanel with
    /// m_scrollSpringBackStrength.
    /// </summary>
    protected virtual void SpringBack()
    {
        //Spring 1,2喲
        if (m_springType == SpringType.WithSpringObject)
        {
            Vector3 originalPos = m_scrollView.transform.localPosition;
            Vector3 destinePos = originalPos;
            if (m_movement == UIScrollView.Movement.Horizontal)
            {
                if (m_spring1.transform.position.x > m_panelSide1.transform.position.x)
                {
                    // The side object's world position goes through GameUtils.World2Location with
                    // spring1, and the result's x difference from spring1's local x becomes the
                    // view offset.
                    Vector3 needPos = GameUtils.World2Location(m_spring1, m_panelSide1.transform.position);
                    float offset = needPos.x - m_spring1.transform.localPosition.x;
                    destinePos.x += offset;
                }
                else if (m_spring2.transform.position.x < m_panelSide2.transform.position.x)
                {
                    Vector3 needPos = GameUtils.World2Location(m_spring2, m_panelSide2.transform.position);
                    float offset = needPos.x - m_spring2.transform.localPosition.x;
                    destinePos.x += offset;
                }
                //set new pos
                if (originalPos != destinePos)
                {
                    // This runs only when an offset exists, so repeated calls from Update do
                    // nothing once the view is aligned. StopScroll also zeroes m_speed and clears
                    // the held button.
                    StopScroll();
                    GameUtils.SpringPanelBegin(m_scrollView.gameObject, GameUtils.OnlySetVectorOne(destinePos.x, m_scrollView.transform.localPosition, GameUtils.PointType.x), m_scrollSpringBackStrength);
                }
            }//m_movement == UIScrollView.Movement.Horizontal
        }
    }
    protected virtual void StopMoveing()
    {
        // By default, both the spring back and the position save are skipped when a subscriber
        // returns true.
        if (OnScrollStopMoveing != null && OnScrollStopMoveing(this))
            return;

        SpringBack();
        SaveScrollLastPos();
    }

    protected virtual void SaveScrollLastPos()
    {
        // An empty key means positions are never persisted.
        if (m_lastPosKey == null || string.Empty == m_lastPosKey)
            return;
        // Only horizontal positions are clamped, and only to the spring bounds; vertical positions
        // are saved as they are.
        if (m_movement == UIScrollView.Movement.Horizontal || m_movement == UIScrollView.Movement.Vertical)
        {
            if (m_movement == UIScrollView.Movement.Horizontal)
                m_scrollLastPos = m_scrollView.transform.localPosition.x;
            else
                m_scrollLastPos = m_scrollView.transform.localPosition.y;
            //只有横向算了范围
            if (m_movement == UIScrollView.Movement.Horizontal && m_scrollLastPos < m_scrollPosMin)
                m_scrollLastPos = m_scrollPosMin;
            if (m_movement == UIScrollView.Movement.Horizontal && m_scrollLastPos > m_scrollPosMax)
                m_scrollLastPos = m_scrollPosMax;
            // The same key is read back as m_scrollStartedPos in InitPostionAttribute.
            PlayerPrefs.SetFloat(m_lastPosKey, m_scrollLastPos);
        }
    }
    
	// Update is called once per frame
	void Update ()
	{
        SuperUpdate();	
	}
    protected virtual void SuperUpdate()
    {
        if (!HaveViewAndBar())
            return;

        // Only the Normal button type uses per-frame movement; disabling button control freezes it
        // even though presses are still recorded.
        if (m_btnContrltype == ButtonControlType.Normal && m_btnControlActive )
        {
            if (m_btnPress)
            {
                UpdatePosWithTouch();
            }
            else
            {
                UpdatePosWithOutTouch();
            }
        }
    }
    
    //has touch
    protected virtual void UpdatePosWithTouch()
    {
        if (!HaveViewAndBar())
            return;

        // Speed grows by m_increase per second and then moves the bar. For example, starting at
        // 0.2 with 0.8, after 0.5 s the speed is 0.6 and the bar has moved about 0.2.
        float curPos = m_scrollBar.value;
        float detlaTime = Time.deltaTime;
        m_speed += m_increase * detlaTime;
        curPos += m_speed * detlaTime;
        curPos = curPos > 1 ? 1 : (curPos < 0 ? 0 : curPos);
        m_scrollBar.value = curPos;
    }
    //no touch
    protected virtual void UpdatePosWithOutTouch()
    {
        if (!HaveViewAndBar())
            return;

        // After release, speed decays toward 0 by |m_reduce| per second in the direction of
        // m_beginSpeed. For example, 0.6 with a reduce of 1 stops in 0.6 s. A speed already on the
        // other side of zero is zeroed.
        float curPos = m_scrollBar.value;
        float detlaTime = Time.deltaTime;
        if (m_beginSpeed > 0)
        {
            if (m_speed > 0)
            {
                // SpringBack runs every frame during the decay, so the view is pulled back as soon
                // as a spring object crosses its side.
                m_speed -= Mathf.Abs(m_reduce) * detlaTime;
                m_speed = m_speed < 0 ? 0 : m_speed;
                //spring back
                SpringBack();                               
            }
            else
                m_speed = 0;
        }
        else if (m_beginSpeed < 0)
        {
            if (m_speed < 0)
            {
                m_speed += Mathf.Abs(m_reduce) * detlaTime;
                m_speed = m_speed > 0 ? 0 : m_speed;
                SpringBack(); 
            }
            else
                m_speed = 0;
        }
        else
            m_speed = 0;
        // The bar is clamped to 0..1, so holding a button at an end has no further effect.
        curPos += m_speed * detlaTime;
        curPos = curPos > 1 ? 1 : (curPos < 0 ? 0 : curPos);
        m_scrollBar.value = curPos;
    }//UpdatePosWithOutTouch()


    //////////////////////////////////////////////////////////////////////////

    //关闭/开启 button control 
    public void ActiveBtnControl(bool b)
    {
        // Affects only the touch events and the Normal per-frame movement; ActionToEnd and
        // ActionDistance tweens still run when it is false.
        this.m_btnControlActive = b;
    }
    /// <summary>
    /// Plays a button sound and starts the movement for the current button type. Without a view and
    /// bar, it only clears the held button.
    /// </summary>
    protected bool OnBtnTouchAble(DragObject sender)
    {
        if (m_btnControlActive && OnButtonTouchBegin != null)
            OnButtonTouchBegin(this);
        if (!HaveViewAndBar())
        {
            m_btnPress = null;
        }
        else
        {
            //button sound
            UtilSound.Button();

            if (m_btnContrltype == ButtonControlType.Normal)
            {
                BeginForNormal(sender);
            }//m_btnContrltype == ButtonControlType.Normal
            else if (m_btnContrltype == ButtonControlType.ActionToEnd)
            {
                BeginForActionToEnd(sender);
            }//m_btnContrltype == ButtonControlType.ActionToEnd
            else if (m_btnContrltype == ButtonControlType.ActionDistance)
            {
                BeginForActionDistance(sender);
            }
        }
        return false;
    }

    // ButtonControlType.Normal
    protected virtual void BeginForNormal(DragObject sender)
    {
        if (!sender)
            return;
        // btn1 scrolls toward lower bar values; any other sender, not just btn2, scrolls toward
        // higher values. The signs stay on the fields after release, and the decay logic relies on
        // them.
        if (sender.gameObject == m_btn1)
        {
            m_beginSpeed = -Mathf.Abs(m_beginSpeed);
            m_increase = -Mathf.Abs(m_increase);
        }
        else
        {
            m_beginSpeed = Mathf.Abs(m_beginSpeed);
            m_increase = Mathf.Abs(m_increase);
        }
        // Setting m_btnPress switches SuperUpdate to UpdatePosWithTouch from the next frame.
        m_speed = m_beginSpeed;
        m_btnPress = sender.gameObject;
    }//m_btnContrltype == ButtonControlType.Normal
    // ButtonControlType.ActionToEnd
    protected virtual void BeginForActionToEnd(DragObject sender)
    {
        if (!HaveViewAndBar())
            return;
        if (!sender)
            return;
        //将当前scrollValue带到1也就是end
        float scrollBarValue = m_scrollBar.value;
        float destinationValue = 0;
        float destinationTime = 0;
        if (sender.gameObject == m_btn1)
        {
            // The duration scales with the remaining distance. For example, with a bar value of
            // 0.3 and m_toEndTime of 0.5, btn1 takes 0.15 s to reach 0 and btn2 takes 0.35 s to
            // reach 1.
            destinationTime = scrollBarValue * m_toEndTime;
            destinationValue = 0;
        }
        else if (sender.gameObject == m_btn2)
        {
            destinationTime = (1f - scrollBarValue) * m_toEndTime;
            destinationValue = 1;
        }
        // Killing the existing tweens first keeps two tweens from driving the bar at once.
        StopScroll();
        // The tween is targeted at the bar so StopScroll's DOTween.Kill(m_scrollBar) can cancel
        // it. It also uses the ActionDistance ease.
        DOTween.To(() => m_scrollBar.value, x => m_scrollBar.value = x, destinationValue, destinationTime)
            .SetTarget(m_scrollBar)
            .SetEase(m_actionDistanceEase)
            .OnComplete(() =>
            {
                // Springs back after the tween only when a spring type is set.
                if (m_springType != SpringType.None)
                {
                    SpringBack();
                }
            });
    }

    // ButtonControlType.ActionDistance
    protected virtual void BeginForActionDistance(DragObject sender)
    {
        if (!HaveViewAndBar())
            return;
        if (!sender)
            return;
        // The step is a fixed content length turned into a bar fraction. For example, 1000 / 4000
        // = 0.25, so a bar value of 0.6 moves to 0.35 with btn1 or 0.85 with btn2.
        float widthOffsetPercent = m_actionDistanceLength / m_scrollSize.x;
        float curPercent = m_scrollBar.value;
        float destinationPercent = curPercent;
        if (sender.gameObject == m_btn1)
        {
            destinationPercent = curPercent - widthOffsetPercent;
        }
        else if (sender.gameObject == m_btn2)
        {
            destinationPercent = curPercent + widthOffsetPercent;
        }
        // Clamped to the bar range so the tween never overshoots an end.
        destinationPercent = destinationPercent < 0f ? 0f : ( destinationPercent > 1f ? 1f : destinationPercent);
        StopScroll();
        DOTween.To(() => m_scrollBar.value, x => m_scrollBar.value = x, destinationPercent, m_actionDistanceTime)
            .SetTarget(m_scrollBar)
            .SetEase(m_actionDistanceEase)
            .OnComplete(() =>
            {
                if (m_springType != SpringType.None)
                {
                    SpringBack();
                }
            });
    }    
    protected bool OnBtnMoving(DragObject sender, Vector2 delta)
    {
        return true;
    }
    protected bool OnBtnTouchEnd(DragObject sender)
    {
        if (m_btnControlActive && OnButtonTouchEnd != null)
            OnButtonTouchEnd(this);
        if (m_btnContrltype == ButtonControlType.ActionDistance && InSpringBackArea())
            SpringBack();
        // Clearing the held button lets UpdatePosWithOutTouch decay the speed in Normal mode.
        m_btnPress = null;
        return false;
    }
    //////////////////////////////////////////////////////////////////////////
    protected virtual bool HaveViewAndBar()
    {
        // Unity's object truth test treats destroyed components as missing too.
        return m_scrollView && m_scrollBar;
    }
    //bar value
    public bool SetBarValue(float value)
    {
        if (m_scrollBar)
        {
            // The bar is clamped to 0..1; the result reports whether a bar was present.
            m_scrollBar.value = value > 1 ? 1 : (value < 0 ? 0 : value);
            return true;
        }
        else
            return false;
    }
    /// <summary>
    /// These are positive magnitudes; the next Normal press reapplies the direction signs.
    /// </summary>
    public void SetDefaultSpeed()
    {
        this.m_beginSpeed = m_defaultBeginSpeed;
        this.m_increase = m_defaultIncrease;
        this.m_reduce = m_defaultReduce;
    }
    /// <summary>
    /// Runs the opening motion for m_startedRollType. It returns true when it started a tween or
    /// spring for Normal or LastPosOffet, and false otherwise, including after starting the
    /// SpringMin2Max/SpringMax2Min sweep.
    /// </summary>
    public bool FristRoll()
    {
        if (!HaveViewAndBar())
            return false;
        StopScroll();
        if (m_startedRollType == StartedRollType.Normal)
        {
            if (m_firstLoad)
            {
                // Normal mode animates only on first load, easing the bar to 0 over
                // m_firstShowTime.
                DOTween.To(() => m_scrollBar.value, x => m_scrollBar.value = x, 0, m_firstShowTime)
                        .SetTarget(m_scrollBar).SetEase(Ease.OutSine);//将当前scrollValue带到0的位置
                return true;
            }
        }//StartedRollType.Normal
        else if (m_startedRollType == StartedRollType.LastPosOffet)
        {
            if (m_movement == UIScrollView.Movement.Horizontal)
            {
                float curPos = m_scrollView.transform.localPosition.x;
                // The saved position is clamped to the spring bounds, not to the content limits
                // used in InitPostionAttribute.
                if (m_scrollStartedPos < m_scrollPosMin)
                    m_scrollStartedPos = m_scrollPosMin;
                if (m_scrollStartedPos > m_scrollPosMax)
                    m_scrollStartedPos = m_scrollPosMax;

                if (m_firstLoad)
                {
                    // On first load, the view springs to x = 0 with m_scrollStartRollStrength.
                    GameUtils.SpringPanelBegin(m_scrollView.gameObject, GameUtils.OnlySetVectorOne(0, m_scrollView.transform.localPosition, GameUtils.PointType.x), m_scrollStartRollStrength);
                    return true;
                }
                // Otherwise the view springs to the clamped saved position, with strength 1, only
                // if it is not already there.
                if (curPos != m_scrollStartedPos)
                {
                    GameUtils.SpringPanelBegin(m_scrollView.gameObject, GameUtils.OnlySetVectorOne(m_scrollStartedPos, m_scrollView.transform.localPosition, GameUtils.PointType.x), 1);
                    return true;
                }
            }
        }//StartedRollType.LastPosOffet
        else if (m_startedRollType == StartedRollType.SpringMin2Max || m_startedRollType == StartedRollType.SpringMax2Min)
        {
            if (m_movement == UIScrollView.Movement.Horizontal)
            {
                // SpringMin2Max jumps to m_scrollPosMin and sweeps to m_scrollPosMax;
                // SpringMax2Min does the reverse.
                m_scrollStartedPos = (m_startedRollType == StartedRollType.SpringMin2Max ? m_scrollPosMin : m_scrollPosMax);
                float endPos = (m_startedRollType == StartedRollType.SpringMin2Max ? m_scrollPosMax : m_scrollPosMin);

                SetScrollPos(m_scrollStartedPos);

                // The end position goes through the same mapping as SetScrollPos, so the tween
                // ends exactly at that position's bar value.
                float endBarValue = Pos2BarValue(endPos);
                DOTween.To(() => m_scrollBar.value, x => m_scrollBar.value = x, endBarValue, m_firstShowTime)
                        .SetTarget(m_scrollBar).SetEase(Ease.OutSine);
            }
            
        }
        //默认情况
        return false;
    }
    /// <summary>
    /// Cancels every source of motion: held-button speed, DOTween tweens on the bar and the view
    /// transform, and an active SpringPanel on the view.
    /// </summary>
    public void StopScroll()
    {
        m_btnPress = null;
        m_speed = 0;
        if (m_scrollBar)
        {
            DOTween.Kill(m_scrollBar);
            DOTween.Kill(m_scrollBar.value);
            DOTween.Kill(m_scrollView.transform);
        }
        SpringPanel spring = m_scrollView.GetComponent<SpringPanel>();
        if (spring)
            spring.enabled = false;
    }

    //////////////////////////////////////////////////////////////////////////


}//end...ScrollPositionControl
