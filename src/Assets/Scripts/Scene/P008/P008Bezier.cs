/*
 * Moves the object back and forth along a quadratic Bezier curve that is sampled once into a list
 * of points. Start fixes the three curve points; in Radius01 mode it derives the end and control
 * points from the current local position. GetPointList then fills the list with PointNumber
 * samples. Each Update while Run is set maps CurTime to a list index and reverses Dir at either
 * end. The curve is not rebuilt after Start, so later edits to the points do not change the path.
 */
using System.Collections.Generic;
using UnityEngine;

public class P008Bezier : MonoBehaviour
{
    public enum Type
    {
        Normal,         //普通模式
        Radius01,      //半径模式  
    }

    public bool Run;
    public Type _Type = Type.Radius01;

    [Header("位置,时间，生成的移动点的数量")]
    public Vector3 StartPoint;
    public Vector3 EndPoint;
    public Vector3 ControlPoint;
    public float TotalTime = 1.0f;
    public float CurTime = 0.0f;
    public int PointNumber = 100;

    [Header("当前移动方向")]
    public int Dir = 1;

    [Header("半径模式")]
    public Vector2 RadiusLength = new Vector2(-2, 0);
    public Vector2 ControlLength = new Vector2(-2, -5);

    private List<Vector3> m_pointList = new List<Vector3>();

    void Start()
    {
        if (_Type == Type.Radius01)
        {
            StartPoint = transform.localPosition;
            // Only x and y are derived, and z keeps its inspector value; with the default
            // RadiusLength (-2, 0) and a start x of 1, the end x is 1 + 2 * -2 = -3.
            EndPoint.x = StartPoint.x + 2 * RadiusLength.x;
            EndPoint.y = StartPoint.y + 2 * RadiusLength.y;
            ControlPoint.x = StartPoint.x + ControlLength.x;
            ControlPoint.y = StartPoint.y + ControlLength.y;
        }
        GetPointList();
    }

    void Update()
    {
        if (!Run)
        {
            return;
        }
        if (0 < Dir)
            CurTime += Time.deltaTime;
        else
            CurTime -= Time.deltaTime;

        CurTime = CurTime > TotalTime ? TotalTime : CurTime;
        CurTime = CurTime < 0 ? 0 : CurTime;
        float percent = CurTime / TotalTime;
        // With 100 points, percent 0.5 gives index 50, and percent 1 gives 100, which the next
        // line clamps to 99.
        int index = (int)(m_pointList.Count * percent);
        index = index > m_pointList.Count - 1 ? m_pointList.Count - 1 : index;
        index = index < 0 ? 0 : index;
        this.transform.localPosition = m_pointList[index];

        // The exact comparisons hold because CurTime was clamped to 0 or TotalTime just above.
        if (percent == 1)
        {
            Dir = -1;
        }
        else if (percent == 0)
        {
            Dir = 1;
        }
    }

    //通过三个点获取贝塞尔曲线
    public static Vector3 CreateBezierCurvePoint(Vector3 beginPos, Vector3 controlPos, Vector3 endPos, float t)
    {
        var point = Mathf.Pow((1 - t), 2) * beginPos + 2 * t * (1 - t) * controlPos + Mathf.Pow(t, 2) * endPos;
        return point;
    }

    //获取所有的点
    void GetPointList()
    {
        m_pointList.Clear();
        // The step makes the last sample land on t = 1, for example 1/99 for 100 points.
        float step = 1f / (PointNumber - 1);
        float t = 0;
        for (int i = 0; i < PointNumber; i++)
        {
            var tempPos = CreateBezierCurvePoint(StartPoint, ControlPoint, EndPoint, t);
            m_pointList.Add(tempPos);
            t += step;
        }
    }

}
