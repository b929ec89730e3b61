/*
 * Builds a horizontal NGUI scroll view 1000 wide with a scroll bar and a content collider whose
 * width gives the content size, then adds ScrollPositionControl. One test expects content narrower
 * than the panel to put the bar at 0.5 when a saved position is restored. The other expects
 * StopScroll to halt the bar movement started by pressing a side button.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class ScrollPositionControlTests
{
    public ScrollPositionControlTests()
    {
        FrameRunner.Reset();
        PlayerPrefs.DeleteAll();
        TouchWorld.Create();
    }

    // 横着滚的列表: 面板宽 1000, 内容宽 contentWidth (量的是 content 上的碰撞盒)
    static ScrollPositionControl Control(float contentWidth)
    {
        GameObject go = new GameObject("scroll");
        go.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 1000f, 300f);
        go.AddComponent<UIScrollView>();
        TouchWorld.Add<UIScrollBar>(go, "bar");
        BoxCollider box = TouchWorld.Add<BoxCollider>(go, "content");
        box.size = new Vector3(contentWidth, 300f, 0f);
        box.enabled = false;
        ScrollPositionControl control = go.AddComponent<ScrollPositionControl>();
        control.m_boxCollider = box;
        return control;
    }

    // 内容不比面板宽, 没有可滚的范围: 记下的位置 0 放到滚动条上是中间
    [Fact]
    public void ContentNoWiderThanThePanelPutsTheBarInTheMiddle()
    {
        ScrollPositionControl control = Control(800f);
        control.m_startedRollType = ScrollPositionControl.StartedRollType.LastPosOffet;
        control.LastPosKey = "scroll_last_pos";
        FrameRunner.Step();

        Assert.Equal(0.5f, control.m_scrollBar.value);
    }

    // 按钮带着滚动条走的途中开始拖 (DragStarted 调 StopScroll): 按钮的移动停下, 不跟拖动抢
    [Fact]
    public void StoppingTheScrollStopsTheButtonsMove()
    {
        ScrollPositionControl control = Control(2000f);
        control.m_btnContrltype = ScrollPositionControl.ButtonControlType.ActionDistance;
        control.m_btn2 = TouchWorld.Touchable("right", new Vector2(400f, 0f), 80f);
        FrameRunner.Step();
        control.m_scrollBar.value = 0f;

        // Tapping the right button at (400,0) is expected to start the bar moving up from 0.
        TouchWorld.Drag(new Vector2(400f, 0f));
        FrameRunner.Run(0.1f);
        control.StopScroll();
        float stopped = control.m_scrollBar.value;
        FrameRunner.Run(1f);

        Assert.True(stopped > 0f);
        // A full second after StopScroll leaves the value unchanged, so the move does not resume.
        Assert.Equal(stopped, control.m_scrollBar.value);
    }
}
