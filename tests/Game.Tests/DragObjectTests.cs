/*
 * Drives a DragObject through simulated touches and checks the order of its events, where it ends
 * up and its go-back move. It also checks what happens when page handlers return true to take over
 * a move, an end or the go-back. Each test resets the world and rebuilds the touch world, so
 * objects and tweens from one test do not carry into the next.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class DragObjectTests
{
    public DragObjectTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
    }

    [Fact]
    public void FollowsTheDragRaisesItsEventsInOrderAndGoesBack()
    {
        DragObject drag = TouchWorld.Touchable("sponge", Vector2.zero).AddComponent<DragObject>();
        List<string> events = new List<string>();
        Vector3 atEnd = Vector3.zero;
        drag.OnTouchBegin += s => { events.Add("begin"); return false; };
        drag.OnMoving += (s, d) => { events.Add("moving"); return false; };
        drag.OnTouchEnd += s => { events.Add("end"); atEnd = s.transform.localPosition; return false; };
        drag.OnGoBack += s => { events.Add("goback"); return false; };

        // 每帧 10 像素: 拖动一开始 (过了 40 像素的门槛) 就在手指下
        TouchWorld.Drag(Vector2.zero, new Vector2(10f, 0f), new Vector2(20f, 0f), new Vector2(30f, 0f), new Vector2(40f, 0f),
            new Vector2(50f, 0f), new Vector2(100f, 0f), new Vector2(150f, -30f));

        // The drag starts only past 40 pixels, so the moves to 50, 100 and (150, -30) give the
        // three moving events, and 10 to 40 give none.
        Assert.Equal(new[] { "begin", "moving", "moving", "moving", "end", "goback" }, events);
        // 跟着手指走, 加上按下时抬起的 TouchEffectPositionBy
        Assert.True(TouchWorld.Near(new Vector3(150f, -30f, 0f) + drag.TouchEffectPositionBy, atEnd));
        // Half a second lets the go-back tween finish. After it, the press scale is gone and the
        // touch is over.
        FrameRunner.Run(0.5f);
        Assert.Equal(Vector3.zero, drag.transform.localPosition);
        Assert.Equal(Vector3.one, drag.transform.localScale);
        Assert.False(drag.IsTouched);
    }

    [Fact]
    public void AHandledMoveOrEndIsLeftToThePage()
    {
        DragObject drag = TouchWorld.Touchable("button", Vector2.zero).AddComponent<DragObject>();
        // A zero lift keeps the object exactly where the finger puts it, so the later position
        // check can compare against 80.
        drag.TouchEffectPositionBy = Vector3.zero;
        // A handled move leaves the object in place, and the end still sends it back.
        drag.OnMoving += (s, d) => true;
        bool wentBack = false;
        drag.OnGoBack += s => { wentBack = true; return false; };

        TouchWorld.Drag(Vector2.zero, new Vector2(80f, 0f));
        Assert.Equal(Vector3.zero, drag.transform.localPosition);
        Assert.True(wentBack);

        // A multicast delegate returns its last handler's result, so moves now count as unhandled.
        drag.OnMoving += (s, d) => false;
        drag.OnTouchEnd += s => true;
        wentBack = false;
        // Lets the first go-back finish before the second drag starts from the origin.
        FrameRunner.Run(0.5f);
        TouchWorld.Drag(Vector2.zero, new Vector2(80f, 0f));
        FrameRunner.Run(0.5f);
        Assert.True(TouchWorld.Near(new Vector3(80f, 0f, 0f), drag.transform.localPosition));
        Assert.False(wentBack);
    }

    // P006 的牙膏, 抹布: 画完时页面在 OnGoBack 里 DOKill, 把道具移出屏幕, 移完才进下一步
    [Fact]
    public void APageMovingTheObjectAwayInGoBackKeepsItsMove()
    {
        DragObject drag = TouchWorld.Touchable("toothpaste", Vector2.zero).AddComponent<DragObject>();
        bool movedOut = false;
        drag.OnGoBack += s =>
        {
            // DOKill also kills the go-back tween started for this release. The page's own move,
            // started after it, still runs to its end.
            s.transform.DOKill();
            s.transform.DOLocalMove(new Vector3(900f, 0f, 0f), 0.3f).OnComplete(() => movedOut = true);
            return false;
        };

        TouchWorld.Drag(Vector2.zero, new Vector2(80f, 0f));
        // Half a second is longer than the 0.3-second move, so OnComplete has run.
        FrameRunner.Run(0.5f);

        Assert.True(movedOut);
        Assert.Equal(new Vector3(900f, 0f, 0f), drag.transform.localPosition);
    }

    // 页面在 OnGoBack 里换成自己的移动并返回 true (不回原位): 停掉的只是回原位的移动
    [Fact]
    public void APageTakingOverTheGoBackKeepsItsOwnMove()
    {
        DragObject drag = TouchWorld.Touchable("cup", Vector2.zero).AddComponent<DragObject>();
        drag.OnGoBack += s =>
        {
            s.transform.DOKill();
            s.transform.DOLocalMove(new Vector3(0f, 300f, 0f), 0.3f);
            return true;
        };

        TouchWorld.Drag(Vector2.zero, new Vector2(80f, 0f));
        FrameRunner.Run(0.5f);

        Assert.Equal(new Vector3(0f, 300f, 0f), drag.transform.localPosition);
    }

    // 页面在 OnTouchEnd 里接手 (返回 true): 物体留在原处, 按下的缩放和旋转不留下, 再按也不叠加
    [Fact]
    public void APressHandledAtItsEndLeavesNoPressEffect()
    {
        DragObject drag = TouchWorld.Touchable("sticker", Vector2.zero).AddComponent<DragObject>();
        drag.OnTouchEnd += s => true;

        TouchWorld.Drag(Vector2.zero);
        TouchWorld.Drag(Vector2.zero);

        Assert.Equal(Vector3.one, drag.transform.localScale);
        Assert.True(drag.transform.localRotation == Quaternion.identity);
    }

    [Fact]
    public void SetPressFalseEndsTheTouchWhileTheFingerIsDown()
    {
        DragObject drag = TouchWorld.Touchable("spoon", Vector2.zero).AddComponent<DragObject>();
        int ends = 0;
        drag.OnTouchEnd += s => { ends++; return false; };

        TouchWorld.Touch(Vector2.zero, TouchPhase.Began);
        TouchWorld.Touch(new Vector2(60f, 0f), TouchPhase.Moved);
        drag.SetPressFalse();
        TouchWorld.Touch(new Vector2(120f, 0f), TouchPhase.Moved);
        TouchWorld.Touch(new Vector2(120f, 0f), TouchPhase.Ended);
        FrameRunner.Run(0.5f);

        // Only one end is raised in all, so the Ended touch after SetPressFalse adds none. The
        // object has also gone back to the origin.
        Assert.Equal(1, ends);
        Assert.Equal(Vector3.zero, drag.transform.localPosition);
    }
}
