/*
 * Checks MoveInOutScreenAdapter on an arm that has no widget of its own but a 100x100 widget below
 * it. Moving in places the arm off the bottom of the screen and brings it back to its own spot.
 * Moving out returns it to the same off-screen spot, and each arrival calls back once.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class MoveInOutScreenAdapterTests
{
    public MoveInOutScreenAdapterTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
    }

    [Fact]
    public void MovesInFromOffScreenAndOutAgain()
    {
        // 没有控件的手臂, 下面挂着一个控件
        GameObject arm = new GameObject("arm");
        arm.transform.localPosition = new Vector3(50f, -100f, 0f);
        UIWidget widget = NGUITools.AddChild<UIWidget>(arm);
        widget.width = 100;
        widget.height = 100;
        widget.transform.localPosition = new Vector3(0f, -50f, 0f);
        MoveInOutScreenAdapter adapter = arm.AddComponent<MoveInOutScreenAdapter>();
        int arrived = 0;

        adapter.SetOutScreenAndMoveIn(a => arrived++, true);
        // 屏幕下边(-320)再往下整个手臂的高(控件伸到手臂下方100)
        Assert.True(TouchWorld.Near(new Vector3(50f, -520f, 0f), arm.transform.localPosition));
        FrameRunner.Run(0.6f);
        // 0.6 s is enough to reach the arm's own place at (50, -100), and the arrival callback has
        // run once.
        Assert.True(TouchWorld.Near(new Vector3(50f, -100f, 0f), arm.transform.localPosition));
        Assert.Equal(1, arrived);

        // Moving out heads back to the off-screen y of -520 and calls back a second time.
        adapter.MoveOut(a => arrived++, true);
        FrameRunner.Run(0.6f);
        Assert.True(TouchWorld.Near(new Vector3(50f, -520f, 0f), arm.transform.localPosition));
        Assert.Equal(2, arrived);
    }
}
