/*
 * Plays sound effects by key through Common and checks delays, mutual stopping and repeats, using
 * a WJApplication object that owns the audio sources. It then checks that WJSound2D.Mute mutes the
 * playing music and effect without stopping them, and tells listeners once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class CommonSoundTests
{
    const string Bonus = "P040:vo-come-back-every-day-and-collect-daily-bonus";
    const string Yeah = "P040:yeah";

    public CommonSoundTests()
    {
        FrameRunner.Reset();
        new GameObject("WJApplication").AddComponent<WJApplication>();
    }

    [Fact]
    public void EffectsPlayByKeyWithTheirDelayAndMutexes()
    {
        // the bonus voice waits half a second, yeah stops it; sounds that are not there last a second
        Common.PlaySoundEffect(Bonus);
        FrameRunner.Run(0.2f);
        Assert.True(Common.IsPlaySoundEffect(Bonus));
        Common.PlaySoundEffect(Yeah);
        Assert.False(Common.IsPlaySoundEffect(Bonus));
        Assert.True(Common.IsPlaySoundEffect(Yeah));

        // yeah does not start again while it plays
        FrameRunner.Run(0.5f);
        Common.PlaySoundEffect(Yeah);
        FrameRunner.Run(0.6f);
        Assert.False(Common.IsPlaySoundEffect(Yeah));

        Common.PlaySoundEffect(Yeah);
        Common.StopSoundEffect(Yeah);
        Assert.False(Common.IsPlaySoundEffect(Yeah));
    }

    [Fact]
    public void MuteSilencesWhatPlaysAndIsTold()
    {
        List<bool> told = new List<bool>();
        WJSound2D.EventMute listener = mute => told.Add(mute);
        WJSound2D.OnMuteCallback += listener;
        try
        {
            WJSound2D.PlayBackgroundMusic("bgm_001", 1f);
            Common.PlaySoundEffect(Yeah);
            WJSound2D.Mute = true;
            AudioSource[] sources = WJApplication.AppInstance.GetComponents<AudioSource>();
            // The two sources are the background music and the yeah effect.
            Assert.Equal(2, sources.Length);
            Assert.All(sources, s => Assert.True(s.mute && s.isPlaying));
            Assert.Equal(new List<bool> { true }, told);
        }
        finally
        {
            // Mute and the callback are static, so they are reset here to keep other tests
            // unaffected.
            WJSound2D.Mute = false;
            WJSound2D.OnMuteCallback -= listener;
        }
    }
}
