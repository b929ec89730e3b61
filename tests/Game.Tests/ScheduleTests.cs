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
    public void ScheduleFiresItsActionsAtTheirTimes()
    {
        GameObject go = new GameObject("target");
        List<float> once = new List<float>();
        List<float> every = new List<float>();
        Schedule.scheduleOnce(go, t => once.Add(t), 0.5f);
        Schedule.schedule(go, t => every.Add(t), 0.2f);

        // the schedules count fixed steps of Time.fixedDeltaTime (0.02s)
        FrameRunner.RunFrames(10);
        Assert.Empty(every);
        FrameRunner.RunFrames(14);
        Assert.Empty(once);
        Assert.InRange(every[0], 0.2f, 0.25f);
        int count = every.Count;

        FrameRunner.RunFrames(4);
        Assert.Single(once);
        Assert.InRange(once[0], 0.5f, 0.55f);
        Assert.Equal(count + 4, every.Count);
        Assert.Single(go.GetComponents<Schedule>());
        Assert.Single(Scheduler.Instance.scheduleList);
    }
}
