using UnityEngine;

/**
* 动作的基类: 在 duration 秒内执行, time 为已经执行的时间
* 开始时登记到 Scheduler (方便编辑器查看进度), 到时间后移除并销毁自己
*/
public class WJAction : MonoBehaviour
{
	public float time;
	public float duration;

	protected virtual void Start()
	{
		Scheduler.Instance.Add(this);
	}

	protected virtual void Update()
	{
		time += Time.deltaTime;
		if (time >= duration)
		{
			Scheduler.Instance.Remove(this);
			Destroy(this);
		}
	}
}
