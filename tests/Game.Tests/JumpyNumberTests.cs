using UnityEngine;
using Xunit;

[Collection("World")]
public class JumpyNumberTests
{
    public JumpyNumberTests()
    {
        FrameRunner.Reset();
    }

    [Fact]
    public void CountsUpToItsNumber()
    {
        GameObject go = new GameObject("coins");
        UILabel label = go.AddComponent<UILabel>();
        JumpyNumber number = go.AddComponent<JumpyNumber>();
        number.PrefixStr = "x";
        FrameRunner.Step();
        number.SetCurValue(10);
        number.ResultValue = 110;

        // each tick (0.1s) adds a fifth of what is left, at least one
        FrameRunner.Run(0.15f);
        Assert.Equal("x30", label.text);
        FrameRunner.Run(10f);
        Assert.Equal("x110", label.text);

        number.ResultValue = 100;
        FrameRunner.Run(2f);
        Assert.Equal("x100", label.text);
    }
}
