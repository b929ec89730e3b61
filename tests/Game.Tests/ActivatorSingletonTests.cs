/*
 * Checks that the singleton instance stays the same component across three frames and that its
 * Update ran once per frame, so the instance is live on an active object.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class ActivatorSingletonTests
{
    class Counter : ActivatorSingleton<Counter>
    {
        public int frames;

        void Update()
        {
            frames++;
        }
    }

    public ActivatorSingletonTests()
    {
        // Each test starts from a reset world, so the singleton and its object are created fresh
        // here.
        FrameRunner.Reset();
    }

    [Fact]
    public void InstanceIsOneComponentThatRunsOnItsObject()
    {
        Counter counter = Counter.Instance;
        FrameRunner.RunFrames(3);
        Assert.Same(counter, Counter.Instance);
        Assert.Equal(3, counter.frames);
    }
}
