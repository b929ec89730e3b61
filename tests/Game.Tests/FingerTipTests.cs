/*
 * Checks FingerTip's idle-then-play cycle with a 2 s interval. It stays hidden at zero scale until
 * the interval passes, then shows at unit scale, moves onto its target and reports one finish.
 * After Stop it stays hidden and never plays again.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class FingerTipTests
{
    public FingerTipTests()
    {
        FrameRunner.Reset();
    }

    [Fact]
    public void PlaysAfterItsIdleTimeAndStopsOnStop()
    {
        GameObject target = new GameObject("bubble");
        target.transform.position = new Vector3(200f, 100f, 0f);
        FingerTip tip = new GameObject("FingerTip").AddComponent<FingerTip>();
        tip.m_interval = 2f;
        tip.SetMoveToObject(target);
        int before = 0, finished = 0;
        tip.OnBeforePlay += (s, clip) => before++;
        tip.OnPlayFinish += (s, clip) => finished++;

        // 1.9 s is just short of the 2 s interval, so nothing has started yet; the next 0.2 s
        // crosses it.
        FrameRunner.Run(1.9f);
        Assert.Equal(0, before);
        Assert.Equal(Vector3.zero, tip.transform.localScale);

        FrameRunner.Run(0.2f);
        Assert.Equal(1, before);
        Assert.Equal(Vector3.one, tip.transform.localScale);
        // 1.25 s after starting, the tip sits on the target's position, and 0.5 s later exactly
        // one finish has been reported.
        FrameRunner.Run(1.25f);
        Assert.True(TouchWorld.Near(target.transform.position, tip.transform.position));
        FrameRunner.Run(0.5f);
        Assert.Equal(1, finished);

        tip.Stop();
        // 5 s covers more than two intervals, so no new OnBeforePlay proves Stop ended the cycle.
        FrameRunner.Run(5f);
        Assert.Equal(1, before);
        Assert.Equal(Vector3.zero, tip.transform.localScale);
    }
}
