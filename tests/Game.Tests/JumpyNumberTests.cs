/*
 * Checks that JumpyNumber counts its label up toward ResultValue tick by tick, with the prefix in
 * front. It plays the clock sound while counting and comes down to a lower target when ResultValue
 * is lowered.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class JumpyNumberTests
{
    public JumpyNumberTests()
    {
        FrameRunner.Reset();
        new GameObject("WJApplication").AddComponent<WJApplication>();
    }

    [Fact]
    public void CountsUpToItsNumberWithItsTick()
    {
        GameObject go = new GameObject("coins");
        UILabel label = go.AddComponent<UILabel>();
        JumpyNumber number = go.AddComponent<JumpyNumber>();
        number.PrefixStr = "x";
        // A single step lets the new components start before the values are set.
        FrameRunner.Step();
        number.SetCurValue(10);
        number.ResultValue = 110;

        // each tick (0.1s) adds a fifth of what is left, at least one
        FrameRunner.Run(0.15f);
        // From 10 with 100 left, the one tick inside 0.15 s adds 100 / 5 = 20, giving x30.
        Assert.Equal("x30", label.text);
        Assert.True(Common.IsPlaySoundEffect("Common:clock"));
        FrameRunner.Run(10f);
        Assert.Equal("x110", label.text);

        // Lowering the target below the shown 110 brings the label down to 100 within 2 s.
        number.ResultValue = 100;
        FrameRunner.Run(2f);
        Assert.Equal("x100", label.text);
    }
}
