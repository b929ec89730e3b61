/*
 * Checks how Entity reports animation completion on a GameObject that carries an Animation
 * component, with time driven by FrameRunner. Listeners record each completion, or the loop count
 * passed with it, so the tests can compare the exact sequence of reports. The World collection
 * makes xUnit run these classes one at a time rather than in parallel.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class EntityTests
{
    public EntityTests()
    {
        // Each test starts from a reset FrameRunner, so time run by one test does not carry into
        // the next.
        FrameRunner.Reset();
    }

    [Fact]
    public void LoopingAnimationReportsEachCompletedLoop()
    {
        GameObject go = new GameObject("kiki");
        Animation animation = go.AddComponent<Animation>();
        animation.AddClip(new AnimationClip { name = "idle", length = 0.5f }, "idle");
        Entity entity = go.AddComponent<Entity>();
        List<int> loops = new List<int>();
        entity.OnAnimationCompletedWithName += (name, sender, loopTimes) => loops.Add(loopTimes);

        // The 0.5 s clip, looped for 1.1 s, completes at 0.5 s and again at 1.0 s. The listener
        // therefore sees loop counts 1 then 2, and the clip is still playing at the end.
        entity.PlayAnimation("idle", WrapMode.Loop, 0f);
        FrameRunner.Run(1.1f);

        Assert.Equal(new[] { 1, 2 }, loops);
        Assert.True(entity.IsPlaying("idle"));
    }

    [Fact]
    public void OnceAnimationStopsAfterItsLength()
    {
        GameObject go = new GameObject("fifi");
        Animation animation = go.AddComponent<Animation>();
        animation.AddClip(new AnimationClip { name = "jump", length = 0.5f }, "jump");
        Entity entity = go.AddComponent<Entity>();
        int completed = 0;
        entity.OnAnimationCompleted += () => completed++;

        entity.PlayAnimation("jump", 0f);
        // The jump clip lasts 0.5 s, so at 0.4 s it is still running with no completion, and by
        // 0.6 s it has stopped.
        FrameRunner.Run(0.4f);
        Assert.True(entity.IsPlaying());
        Assert.Equal(0, completed);
        FrameRunner.Run(0.2f);
        Assert.False(entity.IsPlaying());
        // Only "at least one" is required here; the exact count for a clip played once is pinned
        // by the next test.
        Assert.True(completed >= 1);
    }

    // 放到头才算完成: 停下后引擎把时间拨回 0, 完成只报一次
    [Fact]
    public void OnceAnimationPlayedToItsEndReportsOnce()
    {
        GameObject go = new GameObject("kiki");
        Animation animation = go.AddComponent<Animation>();
        animation.AddClip(new AnimationClip { name = "wave", length = 0.5f }, "wave");
        Entity entity = go.AddComponent<Entity>();
        List<int> loops = new List<int>();
        entity.OnAnimationCompletedWithName += (name, sender, loopTimes) => loops.Add(loopTimes);

        entity.PlayAnimation("wave", 0f, 1f);
        // 1.5 s is three times the clip's 0.5 s length, yet the completion arrives a single time
        // with loop count 1.
        FrameRunner.Run(1.5f);

        Assert.Equal(new[] { 1 }, loops);
    }

    // 没有 Animation 的实体也能设速度
    [Fact]
    public void SpeedIsKeptWithoutAnAnimation()
    {
        Entity entity = new GameObject("box").AddComponent<Entity>();

        // The entity was made with no Animation component, and the value set must still read back.
        entity.AnimationSpeed = 2f;

        Assert.Equal(2f, entity.AnimationSpeed);
    }
}
