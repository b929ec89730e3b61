/*
 * Checks Schedule timing under a Scheduler made for each test. Callbacks receive elapsed game time
 * counted in fixed 0.02 s steps, and nothing advances while Time.timeScale is 0. A once-only
 * schedule leaves one Schedule behind after firing. The second test checks that an interval set on
 * the returned Schedule is kept, and that stopScheduleByName stops only the callback with that
 * method name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class ScheduleTests
{
    public ScheduleTests()
    {
        FrameRunner.Reset();
        new GameObject("Scheduler").AddComponent<Scheduler>();
    }

    [Fact]
    public void ScheduleCountsFixedStepsOfGameTimeAndWaitsWhilePaused()
    {
        GameObject go = new GameObject("target");
        float passed = -1f;
        float firedAt = -1f;
        List<float> every = new List<float>();
        Schedule once = Schedule.scheduleOnce(go, t => { passed = t; firedAt = Time.time; }, 0.5f);
        Schedule.schedule(go, t => every.Add(t), 0.2f);

        // 60 frames a second: FixedUpdate runs once per Time.fixedDeltaTime (0.02s) of game time
        FrameRunner.Run(0.3f);
        // A 0.2 s interval stepped in 0.02 s steps makes the first call land between 0.2 and 0.25
        // s.
        Assert.InRange(every[0], 0.2f, 0.25f);

        // 升级弹框暂停了游戏 (timeScale 0): the schedules wait
        Time.timeScale = 0f;
        float stopped = once.time;
        int count = every.Count;
        FrameRunner.Run(1f);
        Assert.Equal(stopped, once.time);
        Assert.Equal(count, every.Count);

        Time.timeScale = 1f;
        FrameRunner.Run(0.3f);
        Assert.InRange(passed, 0.5f, 0.55f);
        Assert.InRange(firedAt, passed, passed + 0.04f);
        Assert.Single(go.GetComponents<Schedule>());
        Assert.Single(Scheduler.Instance.scheduleList);
    }

    /// <summary>
    /// Counters kept per method, because stopScheduleByName matches the callback's method name.
    /// </summary>
    int ticks;
    int tocks;
    void Tick(float t) { ticks++; }
    void Tock(float t) { tocks++; }

    [Fact]
    public void ScheduleKeepsTheIntervalItsCallerSetAndStopsByItsCallbacksName()
    {
        GameObject go = new GameObject("target");
        // At 0.1 s over 0.5 s, Tick runs about five times; the range 3..5 allows for where the
        // steps fall.
        Schedule.schedule(go, Tick).interval = 0.1f;
        Schedule.schedule(go, Tock);
        FrameRunner.Run(0.5f);
        Assert.InRange(ticks, 3, 5);

        // 只停 Tick, Tock 照常
        Schedule.stopScheduleByName(go, "Tick");
        int count = ticks;
        int tockCount = tocks;
        FrameRunner.Run(0.2f);
        Assert.Equal(count, ticks);
        Assert.True(tocks > tockCount);
    }
}
