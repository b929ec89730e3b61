/*
 * Eyeballs that look toward the last touch point. Each enabled eye sits in the static s_list;
 * Follow stores a target and the touch's world position. Update then eases the eye toward that
 * point, clamped to m_radius around its rest position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跟随触摸的眼球:挂在眼珠上,眼珠在半径m_radius以内朝着触摸的点看
/// 由场景上的FollowTouchControl统一告诉它跟随谁
/// </summary>
public class FollowTouch : MonoBehaviour
{
    public enum TouchType
    {
        Begin,
        Moving,
        End
    }

    [Header("眼珠可以移动的半径")]
    public float m_radius = 10f;
    [Header("眼珠移动的速度")]
    public float m_speed = 10f;

    // 场景里所有激活的眼珠
    protected static List<FollowTouch> s_list = new List<FollowTouch>();

    protected Vector3 m_restPos = Vector3.zero;
    protected GameObject m_target = null;
    protected Vector3 m_touchPos = Vector3.zero;

    public static List<FollowTouch> All
    {
        get { return s_list; }
    }

    void Awake()
    {
        m_restPos = transform.localPosition;
    }

    void OnEnable()
    {
        if (!s_list.Contains(this))
        {
            s_list.Add(this);
        }
    }

    void OnDisable()
    {
        s_list.Remove(this);
        m_target = null;
        transform.localPosition = m_restPos;
    }

    public void Follow(GameObject go, TouchType type)
    {
        // End clears the target, so Update eases the eye back to rest. The touch point is sampled
        // only when Follow is called.
        m_target = type == TouchType.End ? null : go;
        // 触摸打到的点 (全屏的触摸层或拖着的物体都在手指下)
        m_touchPos = UICamera.lastWorldPosition;
    }

    void Update()
    {
        Vector3 to = m_restPos;
        if (m_target && transform.parent)
        {
            Vector3 dir = transform.parent.InverseTransformPoint(m_touchPos) - m_restPos;
            dir.z = 0;
            to = m_restPos + Vector3.ClampMagnitude(dir, m_radius);
        }
        // The lerp factor is deltaTime times speed, clamped to 1. At 60 fps and speed 10, the eye
        // covers about a sixth of the remaining gap each frame.
        transform.localPosition = Vector3.Lerp(transform.localPosition, to, Mathf.Clamp01(Time.deltaTime * m_speed));
    }
}
