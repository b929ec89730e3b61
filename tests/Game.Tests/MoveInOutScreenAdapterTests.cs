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
        UIWidget widget = new GameObject("rag").AddComponent<UIWidget>();
        widget.width = 100;
        widget.height = 100;
        widget.transform.localPosition = new Vector3(50f, -100f, 0f);
        MoveInOutScreenAdapter adapter = widget.gameObject.AddComponent<MoveInOutScreenAdapter>();
        int arrived = 0;

        adapter.SetOutScreenAndMoveIn(a => arrived++, true);
        // 屏幕下边(-320)再往下一个控件高
        Assert.True(TouchWorld.Near(new Vector3(50f, -420f, 0f), widget.transform.localPosition));
        FrameRunner.Run(0.6f);
        Assert.True(TouchWorld.Near(new Vector3(50f, -100f, 0f), widget.transform.localPosition));
        Assert.Equal(1, arrived);

        adapter.MoveOut(a => arrived++, true);
        FrameRunner.Run(0.6f);
        Assert.True(TouchWorld.Near(new Vector3(50f, -420f, 0f), widget.transform.localPosition));
        Assert.Equal(2, arrived);
    }
}
