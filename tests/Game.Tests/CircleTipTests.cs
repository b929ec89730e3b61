/*
 * Gives two objects the same clip object under its own name, so AddClip shares the clip and its
 * events. It plays only the last tip for a second against a 0.5-second clip and expects exactly
 * one finish.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class CircleTipTests
{
    public CircleTipTests()
    {
        FrameRunner.Reset();
    }

    // 同一个预制体的几个提示共用一个剪辑: 放完一次只报一次结束
    [Fact]
    public void TipsSharingAClipReportEachPlayOnce()
    {
        AnimationClip clip = new AnimationClip { name = "CircleTip", length = 0.5f };
        CircleTip tip = null;
        for (int i = 0; i < 2; i++)
        {
            GameObject go = new GameObject("CircleTip");
            go.AddComponent<Animation>().AddClip(clip, "CircleTip");
            tip = go.AddComponent<CircleTip>();
        }
        int finished = 0;
        tip.OnPlayFinish += (sender, clipName) => finished++;
        tip.m_aniName = "CircleTip";

        tip.Play();
        FrameRunner.Run(1f);

        Assert.Equal(1, finished);
    }
}
