/*
 * Keeps a camera orbiting a target point, which is TargetOffset taken in the target's local space.
 * The camera sits Height above that point and Distance away along a horizontal direction turned
 * Angle degrees about the Y axis, and it looks at the point. Update first reads touches: a
 * one-finger drag changes Height and Angle, and a two-finger pinch changes Distance. Then, when
 * FixCameraAngle is on, Update turns Angle away from BoundaryLayer colliders. LateUpdate clamps
 * Height and Distance, pulls the camera onto the nearest boundary hit between target and goal, and
 * optionally smooths the motion. Touches that begin over a collider seen by the NGUI UI camera, or
 * over an object in TouchEventObstacleLayer, are ignored until every finger lifts.
 */
using UnityEngine;

/// <summary>
/// 去缓存的摄像机自动跟踪组件，功能如下：
/// mHeight: 摄像机的高度，与目标角色比较
/// mAngle: 摄像机与目标距离的夹角，0表示正对目标
/// mDistance: 摄像机与目标的距离
/// mIsObstacleTouched: 是否存在手势障碍物，如存在，AutoFollowingCamera的手势不会起作用，真正起作用的是被存在的该障碍物组件的手势
/// HeightSlideSpeed: 手势上下滑动时摄像机上下移动的速度
/// 
/// </summary>
[RequireComponent(typeof(Camera))]
public class AutoFollowingCamera : MonoBehaviour
{
	public GameObject Target;										// 跟踪的目标
    public Vector3 TargetOffset = Vector3.zero;						// 目标对象offset
	public float Height = 8.0f;										// 目标高度
	public float MinHeight = 0;										// 最小目标摄像机的高度
	public float MaxHeight = 10;									// 最大目标摄像机的高度
	public float Angle = 0.0f;
	public float Distance = 12;
	public float MinDistance = 0;
	public float MaxDistance = 12;									// 目标与摄像机的距离
	public float HeightSlideSpeed = 0.01f;
	public float AngleSlideLimit = 90;								// 横向滑动时横向移动角度的限制范围，限制范围-AngleSlideLimit ~ AngleSlideLimit
	public float AngleSlideSpeed = 0.125f;
    public float DistanceSlideSpeed = 2.0f;      
	public bool OpenSmooth = true;
	public float SmoothFactor = 1.0f;
	public LayerMask BoundaryLayer = -1;							// 边界层，用于碰撞检测
    public LayerMask TouchEventObstacleLayer = 0;                   // 手势障碍层，用于手势碰撞检测
    public bool CanControl = true;                                  // 控制手势本身是否可用
    public bool CameraCanMove = true;                               // 控制摄像机是否可以移动背景，为true时被隔断，否则不隔断
    public bool FixCameraAngle = true;                              // 在应用层检测摄像机是否需要矫正
	protected bool mIsObstacleTouched = false;						// 手势障碍标记，存在被障碍物遮挡时设置
	protected float mSimulateDis = 0;								// 模拟两点距离
	protected float m2PointDistance = 0;							// 上一刻两点间距
	protected UIRoot mUIRoot = null;								// NGUI游戏根节点对象
    protected Vector3 mLastMousePosition = Vector3.zero;
	protected Vector2 mLastScreenPos = Vector2.zero;				// 上一非立即模式下的触摸点坐标
	protected bool mSingleMoved = false;							// 标记单点滑动时会不会触发会发生overlap的情况		
	protected float mSingleMoveX = 0;								// 单点滑动时横向坐标移动量
	protected Vector3 mLastTargetPos = Vector3.zero;				// 上一刻目标位置
	
	void Start()
	{
        // A GameObject named "UI Root" with a UIRoot component must exist, or this line throws.
        // mUIRoot later scales drag distances.
        mUIRoot = GameObject.Find("UI Root").GetComponent<UIRoot>();
        Reach();
	}
	
	/// <summary>
	/// Snaps the camera to its goal with no smoothing, clamping or boundary check. It also sets
	/// mLastTargetPos to the target, so later smoothing starts from there. With Height 8, Distance
	/// 12 and Angle 0 the camera lands at target + (12, 8, 0). With Angle 90 it lands at target +
	/// (0, 8, -12).
	/// </summary>
	public void Reach()
	{
        if (!Target)
            return;

        Vector3 pos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
        if (CameraCanMove)
        {
            Vector3 goalPos = pos + new Vector3(0, Height, 0);
            goalPos += (Quaternion.Euler(0, Angle, 0) * new Vector3(Distance, 0, 0));
            transform.position = goalPos;
            transform.LookAt(pos, Vector3.up);
        }
        else
        {
            transform.LookAt(pos, Vector3.up);
        }
        mLastTargetPos = pos;
    }

    /// <summary>
    /// 重置上一刻目标位置
    /// </summary>
    public void ResetLastTargetPos()
    {
        // Puts the look-at point one unit ahead of the camera, where it already looks. With
        // OpenSmooth on, the next LateUpdate calls then turn the view gradually toward the target
        // instead of snapping.
        mLastTargetPos = transform.position + transform.forward;
    }

    /// <summary>
    /// 计算相机视线方向上，目标到边界的距离
    /// </summary>
    /// <returns>两点间距离</returns>
    public float CalcDistanceTargetToBoundary()
    {
        return CalcDistanceTargetToBoundary(Angle);
    }

    /// <summary>
    /// 计算指定视角方向上,目标到边界的距离
    /// </summary>
    /// <param name="cameraAngle">视角方向</param>
    /// <returns>两点间距离</returns>
    public float CalcDistanceTargetToBoundary(float cameraAngle)
    {
        // Casts a horizontal ray from the target point along the given angle, ignoring Height, and
        // keeps the nearest BoundaryLayer hit. It returns float.MaxValue when nothing is hit.
        // Target is read without a check.
        float distanceMax = float.MaxValue;
        Vector3 targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
        Vector3 desirePos = Quaternion.Euler(0, cameraAngle, 0) * new Vector3(1, 0, 0);
        RaycastHit[] hits = Physics.RaycastAll(targetPos, desirePos.normalized, float.MaxValue, BoundaryLayer.value);
        if (hits != null && hits.Length > 0)
        {
            for (int i = 0, max = hits.Length; i < max; i++)
            {
                if (hits[i].distance < distanceMax)
                    distanceMax = hits[i].distance;
            }
        }

        return distanceMax;
    }


	/// <summary>
	/// Runs after every Update of the frame, so it uses the Angle left by touch handling and
	/// FixAngle and the target's position after it moved.
	/// </summary>
	void LateUpdate()
	{
        if (!Target)
            return;

        Vector3 pos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
        if (CameraCanMove)
        {
            // Clamping writes back into the fields, so a drag or pinch past a limit is discarded
            // rather than stored.
            Height = Mathf.Clamp(Height, MinHeight, MaxHeight);
            Distance = Mathf.Clamp(Distance, MinDistance, MaxDistance);
            Vector3 goalPos = pos + new Vector3(0, Height, 0);
            goalPos += (Quaternion.Euler(0, Angle, 0) * new Vector3(Distance, 0, 0));
            float minRayDistance = float.MaxValue;
            Vector3 dir = goalPos - pos;
            // The ray runs from the target to the goal. The nearest hit point replaces the goal,
            // so the camera stops on the boundary surface between itself and the target.
            RaycastHit[] hits = Physics.RaycastAll(pos, dir.normalized, dir.magnitude, BoundaryLayer.value);
            if (hits != null && hits.Length > 0)
            {
                for (int i = 0, max = hits.Length; i < max; i++)
                {
                    if (hits[i].distance < minRayDistance)
                    {
                        minRayDistance = hits[i].distance;
                        goalPos = hits[i].point;
                    }
                }
            }

            // Vector3.Lerp clamps its factor to 0..1. At 60 fps with SmoothFactor 1, the camera
            // covers about 1/60 of the remaining gap each frame. Once deltaTime times SmoothFactor
            // reaches 1, it jumps straight to the goal. The look-at point is smoothed the same
            // way.
            transform.position = OpenSmooth ? Vector3.Lerp(transform.position, goalPos, Time.deltaTime * SmoothFactor) : goalPos;
            mLastTargetPos = OpenSmooth ? Vector3.Lerp(mLastTargetPos, pos, Time.deltaTime * SmoothFactor) : pos;
            transform.LookAt(mLastTargetPos, Vector3.up);

        }
        else
        {
            // With CameraCanMove off, the position is left untouched and only the view follows the
            // smoothed target point.
            mLastTargetPos = OpenSmooth ? Vector3.Lerp(mLastTargetPos, pos, Time.deltaTime * SmoothFactor) : pos;
            transform.LookAt(mLastTargetPos, Vector3.up);
        }
	}
	
	void Update()
	{
		ProcessTouch();
        // Runs after ProcessTouch so it sees this frame's drag. After a one-finger drag it uses
        // the overload that takes the drag amount from mSingleMoveX.
        if (FixCameraAngle && Target && CanControl && CameraCanMove)
        {
            Angle = mSingleMoved ? FixAngle(Angle, mSingleMoveX, 2) : FixAngle(Angle, 2);
        }
		// Cleared every frame, so the drag-aware correction applies only in the frame where the
		// drag happened.
		mSingleMoved = false;
	}
	
	/// <summary>
	/// 手势处理，滑动:上下滑动调整摄像机上下角度，左右滑动调整摄像机朝向，双手滑动：两点之间互相接近则拉近摄像机至目标，反之则上拉摄像机
	/// 手势被障碍物遮挡时屏蔽本身手势，支持立即模式和非立即模式
	/// </summary>
	protected void ProcessTouch()
	{
        // 开启手势控制
        if (CanControl && CameraCanMove)
        {
            // While blocked, the method returns as long as any touch is still active. Once every
            // touch has ended or been cancelled, or none remain, the block lifts and this same
            // frame's touches are handled below.
            if (mIsObstacleTouched)
            {
                if (UnityEngine.Input.touchCount != 0)
                {
                    for (int i = 0; i < Input.touchCount; ++i)
                    {
                        if (Input.touches[i].phase != TouchPhase.Ended && Input.touches[i].phase != TouchPhase.Canceled)
                            return;
                    }
                }

                mIsObstacleTouched = false;
            }
            else
            {
                Vector3 pos = Vector3.zero;
                bool check = false;
                // Obstacle tests run only in the frame where the first touch begins. A second
                // finger that lands later is not tested.
                if (UnityEngine.Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
                {
                    check = true;
                    pos = Input.touches[0].position;
                }

                if (check)
                {
                    Ray ray = UICamera.mainCamera.ScreenPointToRay(pos);
                    // Cast with no layer mask, so any collider under the finger as seen from the
                    // UI camera blocks the gesture.
                    mIsObstacleTouched = Physics.Raycast(ray);
                    if (!mIsObstacleTouched)
                    {
                        ray = GetComponent<Camera>().ScreenPointToRay(pos);
                        RaycastHit hitInfo;
                        if (Physics.Raycast(ray, out hitInfo))
                        {
                            // Only the first hit from this camera counts. It blocks when its layer
                            // bit is in the mask: an object on layer 8 gives 1 << 8 = 256, which
                            // must be set in TouchEventObstacleLayer.
                            mIsObstacleTouched = ((1 << hitInfo.transform.gameObject.layer) & TouchEventObstacleLayer.value) > 0 ? true : false;
                        }
                    }
                }
            }

            if (mIsObstacleTouched)
                return;

            // 两个触摸点
            if (UnityEngine.Input.touchCount == 2)
            {
                Touch t1 = UnityEngine.Input.touches[0];
                Touch t2 = UnityEngine.Input.touches[1];

                bool isTouch0Up = t1.phase == TouchPhase.Ended || t1.phase == TouchPhase.Canceled;
                bool isTouch1Up = t2.phase == TouchPhase.Ended || t2.phase == TouchPhase.Canceled;
                if (isTouch0Up || isTouch1Up)
                {
                    // When one of two fingers lifts, the remaining finger's position becomes the
                    // single-drag baseline. Continuing with one finger therefore starts from where
                    // that finger is, without a jump.
                    OnDoubleTouchEnd(isTouch0Up ? t2.position : t1.position, 0.0f);
                }
                else
                {
                    if (t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began)
                    {
                        // Dividing by screen size makes the pinch distance a screen fraction that
                        // does not depend on resolution. Fingers at the left and right edges of
                        // one row give about 1.0.
                        Vector2 pos0 = new Vector2(t1.position.x / Screen.width, t1.position.y / Screen.height);
                        Vector2 pos1 = new Vector2(t2.position.x / Screen.width, t2.position.y / Screen.height);
                        OnDoubleTouchBegin((t1.position + t2.position) / 2.0f, (pos0 - pos1).magnitude);
                    }
                    else if (t1.phase == TouchPhase.Moved || t2.phase == TouchPhase.Moved)
                    {
                        Vector2 pos0 = new Vector2(t1.position.x / Screen.width, t1.position.y / Screen.height);
                        Vector2 pos1 = new Vector2(t2.position.x / Screen.width, t2.position.y / Screen.height);
                        OnDoubleMoving((pos0 - pos1).magnitude);
                    }
                }


            }
            else if (Input.touchCount == 1)
            {
                Touch t1 = Input.touches[0];
                if (t1.phase == TouchPhase.Moved)
                {
                    OnSingleMoving(t1.position);
                }
                else if (t1.phase == TouchPhase.Began)
                {
                    OnSingleTouchBegin(t1.position);
                }
                else if (t1.phase == TouchPhase.Ended || t1.phase == TouchPhase.Canceled)
                {
                    OnSingleTouchEnd(t1.position);
                }
            }
        }
        else
        {
            // Turning control off raises the block. When control returns, a touch already in
            // progress stays ignored until all fingers lift.
            mIsObstacleTouched = true;
        }
	}
	
	/// <summary>
	/// 矫正角度：在摄像机被阻挡时尝试顺时针，反向角度在阻挡时尝试逆时针
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="angle">Angle.</param>
	protected float FixAngle(float angle, float moveX, int threshold = 2)
	{
		// Undoes the drag and tests the pre-drag angle. If that angle is blocked, it hands off to
		// the other overload. Otherwise it re-applies the drag in threshold-sized steps and stops
		// before the first blocked one. With moveX 5 and threshold 2: a blocked step at 2 gives
		// +0, and a blocked step at 4 gives +2. If both are clear, the full 5 is tested, giving +5
		// when clear and +4 when blocked.
		angle -= moveX;
		Vector3 pos, newpos, targetPos, dir;
		targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
		newpos = targetPos + new Vector3(0, Height, 0);
		pos = newpos + (Quaternion.Euler(0, angle, 0) * new Vector3(Distance, 0, 0));
		dir = (pos - targetPos).normalized;
		if (Physics.Raycast(targetPos, dir, Distance, BoundaryLayer.value))
		{
			angle = FixAngle(angle, threshold);
		}
		else
		{
            float threshold1 = moveX > 0 ? threshold : -threshold;
			float tempangle = 0;
			for (int i = 0; i < 360; i++)
			{
				tempangle += threshold1;
				if (Mathf.Abs(tempangle) > Mathf.Abs(moveX))
				{
					pos = newpos + (Quaternion.Euler(0, angle + moveX, 0) * new Vector3(Distance, 0, 0));
					dir = (pos - targetPos).normalized;
					if (Physics.Raycast(targetPos, dir, Distance, BoundaryLayer.value))
                    {
                        angle += tempangle - threshold1;
						break;
					}
					else
					{
						angle += moveX;
						break;
					}
				}
				else
				{
					pos = newpos + (Quaternion.Euler(0, angle + tempangle, 0) * new Vector3(Distance, 0, 0));
					dir = (pos - targetPos).normalized;
					if (Physics.Raycast(targetPos, dir, Distance, BoundaryLayer.value))
					{
						angle += tempangle - threshold1;
						break;
					}
				}
			}
		}
		return angle;
	}
	
	protected float FixAngle(float angle, int threshold = 2)
	{
		Vector3 pos, newpos, targetPos, dir;
		targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
		newpos = targetPos + new Vector3(0, Height, 0);
		pos = newpos + (Quaternion.Euler(0, angle, 0) * new Vector3(Distance, 0, 0));
		dir = (pos - targetPos).normalized;
		RaycastHit hitInfo;
		if (Physics.Raycast(targetPos, dir, out hitInfo, Distance, BoundaryLayer.value))
		{
			// If the ray hits a boundary, the sign of WJUtils.CalcIncludedAngle between the
			// reversed ray direction and the hit normal picks the turning direction.
			float checkValue = WJUtils.CalcIncludedAngle(-dir, hitInfo.normal);
			float checkThreshold = checkValue > 0 ? threshold : -threshold;
			float currentAngle = angle;
			// The angle is stepped by threshold degrees until a direction is clear. After 360
			// steps (720 degrees at threshold 2) with none clear, the input angle is returned
			// unchanged.
			for (int i = 0; i < 360; i++)
			{
				currentAngle += checkThreshold;
				pos = newpos + (Quaternion.Euler(0, currentAngle, 0) * new Vector3(Distance, 0, 0));
				dir = (pos - targetPos).normalized;
				if (!Physics.Raycast(targetPos, dir, Distance, BoundaryLayer.value))
				{
					angle = currentAngle;
					break;
				}
			}
		}
		return angle;
	}
	
	/// <summary>
	/// 非立即触摸模式下单点滑动(我们不设置为立即模式，故命名为非立即触摸模式，用户实际使用的触摸模式要好于立即模式)
	/// </summary>
	/// <param name="posInScreen">当前发生触摸的位置.</param>
	protected void OnSingleTouchBegin(Vector2 posInScreen)
	{
        mLastScreenPos = posInScreen;
	}
	
	/// <summary>
	/// 非立即触摸模式下单点滑动(我们不设置为立即模式，故命名为非立即触摸模式，用户实际使用的触摸模式要好于立即模式)
	/// </summary>
	/// <param name="posInScreen">当前发生触摸的位置.</param>
	protected void OnSingleMoving(Vector2 posInScreen)
	{
        // Movement is measured from the last position and scaled by NGUI's pixelSizeAdjustment.
        // With adjustment 1 and default speeds, a 100-pixel upward drag lowers Height by 1. A
        // 200-pixel rightward drag is clamped to 90 and turns Angle by 11.25 degrees, which is
        // kept in mSingleMoveX.
        Vector3 pos = (posInScreen - mLastScreenPos) * mUIRoot.pixelSizeAdjustment;
		pos.y *= HeightSlideSpeed;
		pos.x = Mathf.Clamp(pos.x, -AngleSlideLimit, AngleSlideLimit);
		pos.x *= AngleSlideSpeed;
		Height -= pos.y;
        Angle += pos.x;
        mLastScreenPos = posInScreen;
        mSingleMoved = true;
        mSingleMoveX = pos.x;
	}
	
	/// <summary>
	/// 非立即触摸模式下单点滑动(我们不设置为立即模式，故命名为非立即触摸模式，用户实际使用的触摸模式要好于立即模式)
	/// </summary>
	/// <param name="posInScreen">当前发生触摸的位置.</param>
	protected void OnSingleTouchEnd(Vector2 posInScreen)
	{
		
	}
	
	/// <summary>
	/// 非立即触摸模式下双点滑动(我们不设置为立即模式，故命名为非立即触摸模式，用户实际使用的触摸模式要好于立即模式)
	/// </summary>
	protected void OnDoubleTouchBegin(Vector2 focusInScreen, float d)
	{
        m2PointDistance = d;
	}
	
	/// <summary>
	/// 非立即触摸模式下双点滑动(我们不设置为立即模式，故命名为非立即触摸模式，用户实际使用的触摸模式要好于立即模式)
	/// </summary>
	/// <param name="d">两点之间的距离.</param>
	protected void OnDoubleMoving(float d)
	{
		// Spreading the fingers lowers Distance. Going from 0.2 to 0.3 of the screen with
		// DistanceSlideSpeed 2 reduces it by 0.2, and LateUpdate then clamps the result.
		Distance -= (d - m2PointDistance) * DistanceSlideSpeed;
        m2PointDistance = d;
	}
	
	/// <summary>
	/// 非立即触摸模式下双点滑动(我们不设置为立即模式，故命名为非立即触摸模式，用户实际使用的触摸模式要好于立即模式)
	/// </summary>
	/// <param name="d">两点之间的距离.</param>
	protected void OnDoubleTouchEnd(Vector2 focusInScreen, float d)
	{
		mLastScreenPos = focusInScreen;
		
	}
}
