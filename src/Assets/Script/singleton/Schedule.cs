/// <summary>
/// 用于管理动作的执行和控制的类
/// </summary>
using System;
using UnityEngine;

/// <summary>
/// Counts accumulated fixed-step time and invokes step on an interval once a delay has passed; it
/// registers itself with Scheduler in Start so the editor can watch its progress.
/// </summary>
public class Schedule : MonoBehaviour
{
    /// <summary>
    /// Advances by fixedDeltaTime on every running, unpaused FixedUpdate, including during the
    /// delay, and is the value passed to step.
    /// </summary>
    public float time;
    public float interval;
    public bool exeOnce;
    public float delayTime;
    /// <summary>
    /// Time since the last step call; it is reset to 0 when step fires.
    /// </summary>
    private float subTime;
    public event ED_Void_F step;
    private bool run;
    private bool start;
    public bool pause;
    /// <summary>
    /// Setting false unregisters from Scheduler and destroys this component, so a stopped schedule
    /// cannot be restarted; setting true only raises the flag.
    /// </summary>
    public bool Run
    {
        get
        {
            return run;
        }

        set
        {
            run = value;

            if (!run)
            {
                Scheduler.Instance.Remove(this);
                Destroy(this);
            }
        }
    }
    void Start()
    {
        // An interval of 0 becomes one physics step, so step then fires on every other
        // FixedUpdate, following the trace below.
        if (interval == 0)
        {
            interval = Time.fixedDeltaTime;
        }
        Scheduler.Instance.Add(this);
    }

    void FixedUpdate()
    {
        if (Run && !pause)
        {
            if (time >= delayTime)
            {
                // With interval 0.02 and delay reached, the first pass sees 0.02-0 > 0 and only
                // raises subTime to 0.02; the next pass sees 0.02-0.02 <= 0 and calls step, so the
                // first call lands one interval after the delay.
                if (interval - subTime <= 0)
                {
                    subTime = 0;
                    if (step != null)
                    {
                        step(time);
                    }
                    // A one-shot schedule destroys itself right after its single call.
                    if (exeOnce)
                    {
                        time = 0;
                        Run = false;
                    }
                }
                subTime += Time.fixedDeltaTime;
            }

            time += Time.fixedDeltaTime;
        }

    }

    // scheduleName: 计划的 step 回调的方法名
    public static void stopScheduleByName(GameObject target, string scheduleName)
    {
        Schedule[] schedulies = target.GetComponents<Schedule>();
        foreach (Schedule schedule in schedulies)
        {
            // Matching uses the method name of the step delegate, not the name of the target
            // object.
            if (schedule.step != null && schedule.step.Method.Name == scheduleName)
            {
                schedule.Run = false;
            }
        }
    }

    public static void stopAllSchedule(GameObject target)
    {
        Schedule[] schedulies = target.GetComponents<Schedule>();
        foreach (Schedule schedule in schedulies)
        {
            schedule.Run = false;
        }
    }

    public static void pauseAllSchedule(GameObject target)
    {
        Schedule[] schedulies = target.GetComponents<Schedule>();
        foreach (Schedule schedule in schedulies)
        {
            // While paused, neither time nor subTime advances, so the delay and interval resume
            // where they stopped.
            schedule.pause = true;
        }
    }

    public static void resumeAllAction(GameObject target)
    {
        Schedule[] schedulies = target.GetComponents<Schedule>();
        foreach (Schedule schedule in schedulies)
        {
            schedule.pause = false;
        }
        Debug.LogWarning("you resume all shcedule " + target);
    }

    /// <summary>
    /// 延迟指定秒数执行（只执行1次）
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="call"></param>
    /// <param name="delay"></param>
    /// <returns></returns>	
    public static Schedule scheduleOnce(GameObject gameObject, ED_Void_F call, float delay)
    {
        // Run is set here, before Start, so FixedUpdate is active as soon as the component starts
        // and registers.
        var schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.delayTime = delay;
        schedule.exeOnce = true;
        schedule.step += call;
        return schedule;
    }
    /// <summary>
    /// 每帧执行1次
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="call"></param>
    /// <returns></returns>	
    public static Schedule schedule(GameObject gameObject, ED_Void_F call)
    {
        // Has no delay and keeps the default interval, so step fires at the fixed-step rate.
        var schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.step += call;
        return schedule;
    }
    /// <summary>
    /// 延迟指定秒数后执行（可以多次执行）
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="call"></param>
    /// <param name="delay"></param>
    /// <returns></returns>
    public static Schedule schedule(GameObject gameObject, ED_Void_F call, float delay)
    {
        // Keeps calling step every interval after the delay until Run is set false.
        var schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.delayTime = delay;
        schedule.step += call;
        return schedule;
    }

}

/// <summary>
/// Inspector snapshot of one schedule; Scheduler.Update refreshes time and interval each frame.
/// </summary>
[Serializable]
public class ScheduleInfo
{
    public string targetName;
    public float time;
    public float interval;
    public Schedule schedule;
    public ScheduleInfo(Schedule schedule)
    {
        targetName = schedule.gameObject.name;
        time = schedule.time;
        interval = schedule.interval;
        this.schedule = schedule;
    }
}
/// <summary>
/// Inspector snapshot of one action; only time is refreshed afterwards, and duration keeps its
/// value from construction.
/// </summary>
[Serializable]
public class ActionInfo
{
    public string targetName;
    public float time;
    public float duration;
    public WJAction action;
    public ActionInfo(WJAction action)
    {
        targetName = action.gameObject.name;
        time = action.time;
        duration = action.duration;
        this.action = action;
    }
}
/// <summary>
/// 方便编辑器查看进度的类
/// </summary>
/// <history>1.0.0版本</history>
public sealed class Scheduler : PrefabSingleton<Scheduler>
{
    public System.Collections.Generic.List<ScheduleInfo> scheduleList =
        new System.Collections.Generic.List<ScheduleInfo>();

    public System.Collections.Generic.List<ActionInfo> actionList =
        new System.Collections.Generic.List<ActionInfo>();
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Walks backwards so removing an entry does not skip the next one; every entry for the
    /// schedule is removed.
    /// </summary>
    public void Remove(Schedule schedule)
    {
        for (int i = scheduleList.Count - 1; i >= 0; i--)
        {
            if (scheduleList[i].schedule == schedule)
            {
                scheduleList.Remove(scheduleList[i]);
            }
        }
    }
    public void Remove(WJAction action)
    {
        for (int i = actionList.Count - 1; i >= 0; i--)
        {
            if (actionList[i].action == action)
            {
                actionList.Remove(actionList[i]);
            }
        }
    }
    public void Add(Schedule schedule)
    {
        scheduleList.Add(new ScheduleInfo(schedule));
    }
    public void Add(WJAction action)
    {
        actionList.Add(new ActionInfo(action));
    }
    // Update is called once per frame
    void Update()
    {
        // Copies live values into the snapshots so the editor shows current progress.
        foreach (ScheduleInfo scheduleInfo in scheduleList)
        {
            scheduleInfo.time = scheduleInfo.schedule.time;
            scheduleInfo.interval = scheduleInfo.schedule.interval;
        }
        foreach (ActionInfo actionInfo in actionList)
        {
            actionInfo.time = actionInfo.action.time;
        }
    }
}
