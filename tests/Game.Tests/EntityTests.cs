using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class EntityTests
{
    public EntityTests()
    {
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
        FrameRunner.Run(0.4f);
        Assert.True(entity.IsPlaying());
        Assert.Equal(0, completed);
        FrameRunner.Run(0.2f);
        Assert.False(entity.IsPlaying());
        Assert.True(completed >= 1);
    }
}
