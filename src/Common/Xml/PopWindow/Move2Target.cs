/*
 * Moves, rotates and scales this object onto m_targetObject, either at once or with a DOTween
 * sequence, and raises MoveEnd when it is done. The target's world position is converted into this
 * object's local space first. Tag and TagList carry integer markers for callers to read back,
 * where -1 means none.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary> 使当前GameObject对象的普通移动过渡到目标对象的位置, 如位置, 大小, 方向. 
/// 注: 局部坐标系是指相对父元件的坐标系
/// 
/// 过渡时间后调用 MoveEnd
/// 使用说明同DOTween的Tween动画, 过渡到一个GameObject, 可以定制的属性为:
/// MoveEase曲线
/// TragetObject目标节点
/// 
/// 过渡到目标点的标记, 使用TagList属性对第一个区间段设置标记
/// Tag快捷属性, 是TagList[0]的值, 或是-1代表TagList为空
/// </summary>
public class Move2Target : MonoBehaviour
{
	protected GameObject	m_targetObject;
	protected GameObject 	m_endPanet;

    // Transform 标记先暂时处理0索引的, 中间过场可以直接使用时间十几, 代表不同阶段
    // 如: Tag = 12, 1代表Room向下, 2代表都Bar向右(屏幕位置)
    protected List<int>     m_tagList = new List<int>();

	protected Ease 			m_ease = Ease.InOutSine;

    public delegate void EventMoveEnd(Move2Target sender, float time);
    public event EventMoveEnd MoveEnd;

    /// <summary>
    /// The setter only replaces an existing first entry; on an empty list it does nothing, so add
    /// entries through TagList.
    /// </summary>
    public int Tag { get { if (m_tagList.Count > 0) return m_tagList[0]; return -1; } set { if (m_tagList.Count > 0) m_tagList[0] = value; } }
    public List<int> TagList { get { return m_tagList; } }
    public GameObject TragetObject { get { return m_targetObject; } set { m_targetObject = value; } }
	public Ease MoveEase { set{ m_ease = value; } }

    /// <summary> 获取当发生到索引时, 返回对应tag的值 
    /// </summary>
    public int GetTag(int index)
    {
        // Any index outside the list returns -1; for example, GetTag(3) with two entries gives -1.
        if (index >= 0 && index < m_tagList.Count)
            return m_tagList[index];
        return -1;
    }

    /// <summary> 移动到对象, 结束后发出移动结束事件
    /// </summary>
    /// <param name="time">时间</param>
    public void MoveToTarget(float time)
	{
		// With no target the method returns without raising MoveEnd.
		if (!m_targetObject)
			return;

		// Killing running tweens on this transform stops an earlier move from fighting the new
		// one.
		DOTween.Kill(gameObject.transform);
		Vector3 	pos 	= GameUtils.World2Location(gameObject, m_targetObject.transform.position);
        Vector3     scale;

        // A time of 0 or less snaps position and rotation but leaves scale unchanged, and raises
        // MoveEnd synchronously.
        if (time <= 0)
        {
            // 配置参数直接到位置
            var tran = gameObject.transform;
            tran.localPosition = pos;
            tran.localEulerAngles = m_targetObject.transform.localEulerAngles;

            if (MoveEnd != null)
                MoveEnd(this, time);
        }
        else
        {
            // 先设置局部坐标消除旋转, 再获取局部坐标大小, 否则会失真
            scale = GameUtils.Widget2Scale(m_targetObject, gameObject);
            scale.z = 1;

            // Scale starts from zero, so the DOScale below grows the object from nothing to the
            // target size.
            transform.localScale = Vector3.zero;
            scale = GameUtils.Widget2Scale(m_targetObject, gameObject);

            Sequence seq = DOTween.Sequence();
            // Join returns the sequence, so this SetEase applies the ease to the whole sequence.
            seq.Join(gameObject.transform.DOLocalMove(pos, time)).SetEase(m_ease);
            seq.Join(gameObject.transform.DOLocalRotate(m_targetObject.transform.localEulerAngles, time));
            seq.Join(gameObject.transform.DOScale(scale, time));

            // The callback is appended after the joined tweens, so MoveEnd fires once all three
            // finish after time seconds.
            seq.AppendCallback(delegate () {
                if (MoveEnd != null)
                    MoveEnd(this, time);
            });
        }
	}
}
