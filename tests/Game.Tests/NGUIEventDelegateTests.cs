/*
 * Checks NGUIEventDelegate's touch events driven through TouchWorld. A tap raises begin, end and
 * single click in that order, and a drag adds up moves without a click. A disabled delegate raises
 * nothing. An object with no widget of its own is hit through the collider
 * GameUtils.AddWidgetCollider builds over its child widgets.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class NGUIEventDelegateTests
{
    public NGUIEventDelegateTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
    }

    [Fact]
    public void ATapRaisesSingleClick()
    {
        NGUIEventDelegate d = TouchWorld.Touchable("kiki", new Vector2(100f, 50f)).AddComponent<NGUIEventDelegate>();
        List<string> events = new List<string>();
        d.OnTouchBegin += s => events.Add("begin");
        d.OnTouchEnd += s => events.Add("end");
        d.OnSingleClick += s => events.Add("click");

        // A drag with one point is a tap at (100, 50), right on the touchable.
        TouchWorld.Drag(new Vector2(100f, 50f));

        // The order matters: the click arrives only after the touch has ended.
        Assert.Equal(new[] { "begin", "end", "click" }, events);
    }

    [Fact]
    public void ADragMovesWithoutAClickAndADisabledOneIsSilent()
    {
        GameObject go = TouchWorld.Touchable("fifi", Vector2.zero);
        NGUIEventDelegate d = go.AddComponent<NGUIEventDelegate>();
        Vector2 moved = Vector2.zero;
        int clicks = 0;
        d.OnMoving += s => moved += s.NguiOffsetPos;
        d.OnSingleClick += s => clicks++;

        // The drag runs from (0, 0) to (60, 0) to (60, 90), and the NguiOffsetPos values add up to
        // (60, 90). A drag like this raises no click.
        TouchWorld.Drag(Vector2.zero, new Vector2(60f, 0f), new Vector2(60f, 90f));
        Assert.True(TouchWorld.Near(new Vector2(60f, 90f), moved));
        Assert.Equal(0, clicks);

        // After being disabled, the delegate ignores a later tap at the same place.
        d.enabled = false;
        TouchWorld.Drag(Vector2.zero);
        Assert.Equal(0, clicks);
    }

    [Fact]
    public void AContainerIsTouchedOnTheWidgetsUnderIt()
    {
        // P006_Kiki 的手臂: 自己没有控件, 图片是离原点较远的子物体
        GameObject arm = new GameObject("arm_r");
        arm.transform.position = new Vector3(-200f, -100f, 0f);
        UISprite picture = TouchWorld.Add<UISprite>(arm, "arm");
        picture.transform.localPosition = new Vector3(150f, 120f, 0f);
        picture.SetDimensions(80, 60);
        // The picture's centre is the arm's (-200, -100) plus (150, 120), which gives (-50, 20).
        // At 80x60 it spans x -90..-10 and y -10..50, so the tap below hits it even though it is
        // far from the arm's own origin.
        GameUtils.AddWidgetCollider(arm);
        int touches = 0;
        GameUtils.AddBehaviour<NGUIEventDelegate>(arm).OnTouchBegin += s => touches++;

        TouchWorld.Drag(new Vector2(-50f, 20f));

        Assert.Equal(1, touches);
    }
}
