/*
 * Pans and zooms a camera over a flat ground plane using one- and two-finger touches. Each frame,
 * Update sends touches through ProcessTouch to handlers that change only the target mDestPosition,
 * and CameraMoving then eases the real transform toward that target. Ground points come from rays
 * that hit the plane at GroundHeight. Several methods briefly place the camera at mDestPosition to
 * raycast from where it will end up, then put it back. Touches that begin over UI or
 * obstacle-layer objects are ignored until every finger lifts, and the ground point at the view
 * centre is kept inside GroundRegionPolys.
 */
using UnityEngine;

[RequireComponent(typeof (Camera))]
public class LBCameraMoveZoom : MonoBehaviour
{
    /// <summary>
    /// Raised during pinch zoom with the distance along the camera's forward from mDestPosition to
    /// the ground plane.
    /// </summary>
    public delegate void EventZoomInOut(LBCameraMoveZoom sender, float disOfCameraToGround);
    public event EventZoomInOut OnZoom;

    //通过调节这三个值设置滑动灵敏度
    public float MoveRatio                      = -1;
    /// <summary>
    /// The default MoveRatio of -1 moves the camera opposite to the ground displacement under the
    /// finger, so the dragged ground stays under the finger. ZoomInRatio scales the change in pinch
    /// separation into forward movement.
    /// </summary>
    public float ZoomInRatio                    = 1f;
    public float MoveSmoothness                 = 1f;

    //限制缩放最小值与最大值（可调节景深镜头控制缩放并设置限制）
    public float MinCameraDis                   = 10.0f;
    public float MaxCameraDis                   = 50.0f;

    /// <summary>
    /// Read only in Start when the plane is built, and in FixedPointToGroundRegionEdge. Changing it
    /// later does not move mGroundPlane.
    /// </summary>
    public float GroundHeight                   = 0;

    //地图的xz边界范围，以及边界的四个角点（默认认为中间是个矩形）
    public Vector2[] GroundRegionPolys          = new Vector2[0];

    /// <summary>
    /// CanMove gates one-finger panning and CanZoom gates pinch zoom. Public methods such as
    /// MoveToTarget ignore both flags.
    /// </summary>
    public bool CanMove                         = true;
    public bool CanZoom                         = true;
    public bool IsUiObstacle                    = true;
    /// <summary>
    /// Compared against the layer of the first 3D object hit by a touch that begins.
    /// </summary>
    public LayerMask ObstacleLayer              = new LayerMask();

    protected Plane mGroundPlane;
    protected Vector3 mDestPosition;
    protected Vector2 mLastScreenPos;
    protected Vector3 mLastMousePosition        = Vector3.zero;
    protected Vector3 mLastHitGroundPos;
    /// <summary>
    /// The last pinch separation, in screen-normalised units, used as the baseline for the next
    /// zoom step.
    /// </summary>
    protected float m2PointDistance;
    //障碍是否接触点击，若点击发生在障碍中，则不处理
    protected bool mIsObstacleTouched;
    protected bool mPause;
    protected float mSimulateDis;

    void Start()
    {
        mPause                  = false;
        mGroundPlane            = new Plane(Vector3.up, new Vector3(0, GroundHeight, 0));
        mDestPosition           = transform.position;
        mLastScreenPos          = Vector2.zero;
        m2PointDistance         = 0.0f;
        mIsObstacleTouched      = false;

        //初始化默认位置，如果使用强制指针，此步可略去
        mDestPosition           = ClampCameraDis(mDestPosition, transform.forward, MinCameraDis, MaxCameraDis);
    }

    void Update()
    {
        if(mPause)
        {
            return;
        }

        ProcessTouch();
        CameraMoving();
    }

    protected void ProcessTouch()
    {
        // While blocked, the camera stays blocked as long as any touch is not Ended or Canceled.
        // Once none remain, the flag clears and this frame's touches are handled normally.
        if(mIsObstacleTouched)
        {
            if(Input.touchCount != 0)
            {
                for(int i = 0; i < Input.touchCount; i++)
                {
                    if(Input.touches[i].phase != TouchPhase.Canceled && Input.touches[i].phase != TouchPhase.Ended)
                    {
                        return;
                    }
                }
            }
            mIsObstacleTouched      = false;
        }
        else
        {
            bool touchBegan         = false;
            Vector3 downPos         = Vector3.zero;

            // Only a first touch that begins is tested, so a second finger landing on UI during a
            // gesture is not checked.
            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
            {
                touchBegan          = true;
                downPos             = Input.touches[0].position;
            }

            if(touchBegan)
            {
                Ray ray;

                //先检测UI阻挡
                if(IsUiObstacle)
                {
                    // The UI test uses the UI camera's culling mask as the layer mask and its far
                    // clip plane as the ray length.
                    ray             = UICamera.mainCamera.ScreenPointToRay(downPos);
                    mIsObstacleTouched = Physics.Raycast(ray, UICamera.mainCamera.farClipPlane, UICamera.mainCamera.cullingMask);
                }

                //再检测3D物体阻挡
                if(!mIsObstacleTouched)
                {
                    ray             = GetComponent<Camera>().ScreenPointToRay(downPos);
                    RaycastHit hitInfo;
                    if(Physics.Raycast(ray, out hitInfo))
                    {
                        // Layer bit test: for example, a hit on layer 8 gives 1 << 8 = 256, which
                        // blocks input only if that bit is set in ObstacleLayer.
                        mIsObstacleTouched = ((1 << hitInfo.transform.gameObject.layer) & ObstacleLayer.value) > 0;
                    }
                    else
                    {
                        mIsObstacleTouched = false;
                    }
                }
            }
        }

        if(mIsObstacleTouched)
        {
            return;
        }

        if(Input.touchCount == 2)
        {
            Touch t1            = Input.touches[0];
            Touch t2            = Input.touches[1];

            bool b1             = t1.phase == TouchPhase.Ended || t1.phase == TouchPhase.Canceled;
            bool b2             = t2.phase == TouchPhase.Ended || t2.phase == TouchPhase.Canceled;

            // When either finger of a pinch lifts, the remaining finger's position becomes
            // mLastScreenPos, so a one-finger drag can continue from it without a jump.
            if(b1 || b2)
            {
                OnDoubleTouchEnd(b1 ? t2.position : t1.position, 0f);
            }
            else
            {
                if(t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began)
                {
                    // Dividing by the screen size makes pinch distance independent of resolution.
                    // For example, touches at the two opposite corners give a distance of √2 on
                    // any screen.
                    Vector2 tt1 = new Vector2(t1.position.x / Screen.width, t1.position.y / Screen.height);
                    Vector2 tt2 = new Vector2(t2.position.x / Screen.width, t2.position.y / Screen.height);
                    OnDoubleTouchBegin((t1.position + t2.position) / 2.0f, (tt1 - tt2).magnitude);
                }
                else if(t1.phase == TouchPhase.Moved || t2.phase == TouchPhase.Moved)
                {
                    Vector2 tt1 = new Vector2(t1.position.x / Screen.width, t1.position.y / Screen.height);
                    Vector2 tt2 = new Vector2(t2.position.x / Screen.width, t2.position.y / Screen.height);
                    OnDoubleMoving((tt1 - tt2).magnitude);
                }
            }
        }
        else if(Input.touchCount == 1)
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

    /// <summary>
    /// Checks the ground point at the centre of the view from mDestPosition. If
    /// WJUtils.IsPointInPoly reports it outside the region, the target is shifted by the offset to
    /// the nearest edge point. The live camera position is restored afterwards.
    /// </summary>
    protected void LimitMoving()
    {
        Vector3 v;
        Vector2 p;
        Vector3 saveCameraPos = GetComponent<Camera>().transform.position;

        GetComponent<Camera>().transform.position = mDestPosition;     //修正触摸点计算结果
        CalcHitGroundPointByViewPoint(new Vector2(0.5f, 0.5f), out v);
        p = new Vector2(v.x, v.z);
        if(!WJUtils.IsPointInPoly(p, GroundRegionPolys))
        {
            mDestPosition += (FixedPointToGroundRegionEdge(v) - v);
        }
        GetComponent<Camera>().transform.position = saveCameraPos;
    }

    /// <summary>
    /// Keeps the forward-ray distance to the ground within [minDis, maxDis] by sliding along the
    /// ray. For example, with a hit at d = 60 and maxDis = 50, GetPoint(10) moves 10 forward; with
    /// d = 5 and minDis = 10, GetPoint(-5) moves 5 back. A camera at or below GroundHeight is
    /// placed minDis beyond the plane along -lookat.
    /// </summary>
    protected Vector3 ClampCameraDis(Vector3 curPos, Vector3 lookat, float minDis, float maxDis)
    {
        float d;
        Ray r;
        if(curPos.y > GroundHeight)
        {
            r = new Ray(curPos, lookat);
            mGroundPlane.Raycast(r, out d);
            if(d > maxDis)
            {
                curPos = r.GetPoint(d - maxDis);
            }
            else if(d < minDis)
            {
                curPos = r.GetPoint(d - minDis);
            }
        }
        else
        {
            r = new Ray(curPos, -lookat);
            mGroundPlane.Raycast(r, out d);
            curPos = r.GetPoint(minDis + d);
        }
        return curPos;
    }

    protected void CameraMoving()
    {
        if(transform.position != mDestPosition)
        {
            // Lerp uses t = deltaTime × MoveSmoothness, so larger values close the gap faster. At
            // 60 fps with a value of 1, about 1/60 of the remaining gap is covered each frame.
            // Vector3.Lerp clamps t to 1, and values ≤ 0 snap at once.
            if (MoveSmoothness > 0)
            {
                transform.position = Vector3.Lerp(transform.position, mDestPosition, Time.deltaTime * MoveSmoothness);
            }
            else
            {
                transform.position = mDestPosition;
            }
        }
    }
        
    protected bool CalcHitGroundPointByViewPoint(Vector2 viewPoint, out Vector3 v3)
    {
        v3 = Vector3.zero;
        Ray r = GetComponent<Camera>().ViewportPointToRay(viewPoint);
        float t;
        if(mGroundPlane.Raycast(r, out t))
        {
            v3 = r.GetPoint(t);
            return true;
        }
        return false;
    }

    protected bool CalcHitGroundPointByScreenPos(Vector2 screenPoint, out Vector3 v3)
    {
        v3 = Vector3.zero;
        Ray r = GetComponent<Camera>().ScreenPointToRay(screenPoint);
        float t;
        if(mGroundPlane.Raycast(r, out t))
        {
            v3 = r.GetPoint(t);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks every edge as the pair (i, last), which includes the closing edge from the last vertex
    /// back to the first, and keeps the closest point at GroundHeight. With 4 vertices the edges
    /// are (0,3), (1,0), (2,1) and (3,2). An empty polygon returns the input unchanged.
    /// </summary>
    protected Vector3 FixedPointToGroundRegionEdge(Vector3 groundPoint)
    {
        Vector2 p, p1, p2;
        float minDis = float.MaxValue;
        p = new Vector2(groundPoint.x, groundPoint.z);

        for(int i = 0, last = GroundRegionPolys.Length - 1; i < GroundRegionPolys.Length; last = i++)
        {
            float pdis;
            WJUtils.ClosestPointOnLine(GroundRegionPolys[i], GroundRegionPolys[last], p, out p2, out pdis);
            if(pdis < minDis)
            {
                groundPoint = new Vector3(p2.x, GroundHeight, p2.y);
                minDis      = pdis;
            }
        }

        return groundPoint;
    }

    protected void OnSingleTouchBegin(Vector2 posInScreen)
    {
        mLastScreenPos          = posInScreen;
    }
    
    protected void OnSingleMoving(Vector2 posInScreen)
    {
        if(!CanMove)
        {
            return;
        }

        Vector3 v1, v2;
        // Both screen points must hit the plane. A miss skips this step and leaves mLastScreenPos
        // unchanged, so the next move is measured from the older point.
        if(CalcHitGroundPointByScreenPos(mLastScreenPos, out v1) && CalcHitGroundPointByScreenPos(posInScreen, out v2))
        {
            mDestPosition       += (v2 - v1) * MoveRatio;
            mLastScreenPos      = posInScreen;

            LimitMoving();
        }
    }
    
    protected void OnSingleTouchEnd(Vector2 posInScreen)
    {
    }
    
    protected void OnDoubleTouchBegin(Vector2 focusInScreen, float d)
    {
        CalcHitGroundPointByScreenPos(focusInScreen, out mLastHitGroundPos);
        mLastScreenPos          = focusInScreen;
        m2PointDistance         = d;
    }
    
    protected void OnDoubleMoving(float d)
    {
        if(!CanZoom)
        {
            return;
        }

        // Spreading the fingers raises d, which moves the target forward (zooms in), and pinching
        // moves it back. The result is then clamped to the distance range.
        mDestPosition       += transform.forward * (d - m2PointDistance) * ZoomInRatio;
        mDestPosition       = ClampCameraDis(mDestPosition, transform.forward, MinCameraDis, MaxCameraDis);

        //以下语句可以修正平面定界、射线方法带来的误差
        Vector3 saveCameraPos = GetComponent<Camera>().transform.position;
        GetComponent<Camera>().transform.position = mDestPosition;     //修正触摸点计算结果
        Vector3 v;
        CalcHitGroundPointByScreenPos(mLastScreenPos, out v);
        GetComponent<Camera>().transform.position = saveCameraPos;

        if(OnZoom != null)
        {
            OnZoom(this, CalcDistanceOfPointToGround(mDestPosition));
        }

        // Shifts the target so the ground point first under the pinch centre stays under it at the
        // new height. Both points lie on the ground plane, so the shift is horizontal and does not
        // change the distance just reported through OnZoom.
        mDestPosition       += (mLastHitGroundPos - v);

        m2PointDistance     = d;
    }
    
    protected void OnDoubleTouchEnd(Vector2 focusInScreen, float d)
    {
        mLastScreenPos      = focusInScreen;
    }

    /// <summary>
    /// Returns 0 when the forward ray from pos never meets the ground plane, for example when the
    /// camera faces away from it.
    /// </summary>
    public float CalcDistanceOfPointToGround(Vector3 pos)
    {
        Ray r = new Ray(pos, transform.forward);
        float t;
        if(mGroundPlane.Raycast(r, out t))
        {
            return t;
        }
        return 0f;
    }

    public void Pause()
    {
        mPause                  = true;
    }

    //needSavePos：如果在Pause()函数之前，对摄像机进行了某种强制，如限制到某个位置，则needSavePos为false；
    //             如果在此之前没有改变摄像机位置，则应为true
    public void Play(bool needSavePos = true)
    {
        mPause                  = false;
        // Marks input as blocked, so touches still held at resume are ignored until all fingers
        // lift. When needSavePos is true, the target is reset to the current position so the
        // camera doesn't glide back.
        mIsObstacleTouched      = true;
        if (needSavePos)
        {
            SavePosition();
        }
    }

    public void SavePosition()
    {
        mDestPosition           = transform.position;
    }

    public void FixPositionToDest()
    {
        transform.position      = mDestPosition;
    }

    public void LimitTargetInViewPortRegion(Vector3 targetPosInWorld, float minvpX = 0.1f, float minvpY = 0.1f, float maxvpX = 0.9f, float maxvpY = 0.9f)
    {
        LimitTargetInViewPortRegion(targetPosInWorld, new Vector2(minvpX, minvpY), new Vector2(maxvpX, maxvpY));
    }

    /// <summary>
    /// Projects the target onto the ground along the ray from mDestPosition, then clamps its
    /// viewport position into the given box. If clamping moved it, the camera target is shifted so
    /// the target appears at the clamped point. For example, a target at viewport x = 0.95 with a
    /// maximum of 0.9 ends up shown at x = 0.9. Region limits are applied last.
    /// </summary>
    public void LimitTargetInViewPortRegion(Vector3 targetPosInWorld, Vector2 screenMinViewPort, Vector2 screenMaxViewPort)
    {
        Vector3 saveCameraPos = GetComponent<Camera>().transform.position;

        GetComponent<Camera>().transform.position   = mDestPosition;     //修正触摸点计算结果

        float d;
        Ray r = new Ray(GetComponent<Camera>().transform.position, (targetPosInWorld - GetComponent<Camera>().transform.position).normalized);
        mGroundPlane.Raycast(r, out d);
        targetPosInWorld                            = r.GetPoint(d);

        Vector2 viewPort                            = GetComponent<Camera>().WorldToViewportPoint(targetPosInWorld);
        Vector2 newViewport                         = new Vector2(Mathf.Clamp(viewPort.x, screenMinViewPort.x, screenMaxViewPort.x), 
                                                            Mathf.Clamp(viewPort.y, screenMinViewPort.y, screenMaxViewPort.y));
        if(viewPort != newViewport)
        {
            Vector3 v;
            CalcHitGroundPointByViewPoint(newViewport, out v);

            mDestPosition += (targetPosInWorld - v);
        }
        GetComponent<Camera>().transform.position   = saveCameraPos;

        LimitMoving();
    }

    public void MoveToTarget(Vector3 targetPosInWorld)
    {
        MoveToTarget(targetPosInWorld, new Vector2(0.5f, 0.5f));
    }

    //ancInViewPort中x，y表示锚点在视口中的位置，（0，0）（1，1）应表示左下和右上
    public void MoveToTarget(Vector3 targetPosInWorld, Vector2 ancInViewPort)
    {
        // Shifts the camera target so the ground point seen at ancInViewPort becomes
        // targetPosInWorld; the default anchor centres the target. The region limit is then
        // applied, which can stop it short.
        Vector3 saveCameraPos       = GetComponent<Camera>().transform.position;

        GetComponent<Camera>().transform.position = mDestPosition;     //修正触摸点计算结果

        Vector3 v;
        CalcHitGroundPointByViewPoint(ancInViewPort, out v);
        mDestPosition               += (targetPosInWorld - v);

        GetComponent<Camera>().transform.position = saveCameraPos;

        LimitMoving();
    }

    /// <summary>
    /// Works from the current transform, not mDestPosition. It takes the ground point along forward
    /// and puts the target d back from it, with d clamped. For example, d = 100 with MaxCameraDis =
    /// 50 places the target 50 units back.
    /// </summary>
    public void SetCameraDisToGround(float d)
    {
        Ray r = new Ray(transform.position, transform.forward);
        float t;
        mGroundPlane.Raycast(r, out t);
        d = Mathf.Clamp(d, MinCameraDis, MaxCameraDis);
        mDestPosition = r.GetPoint(t) - transform.forward * d;
    }
}
