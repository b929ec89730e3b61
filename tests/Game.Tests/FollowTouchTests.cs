/*
 * Checks that FollowTouch moves an eye toward the touch, out to its radius, and recentres it when
 * the touch ends. FollowTouchPage hands the full-screen touch layer to the page's follow-touch
 * control in SuperAwake.
 */
using UnityEngine;
using Xunit;

// 页面把全屏的触摸层交给 AutoInitFollowTouchControl (场景里是 Prefab/FullScreenWidget)
public class FollowTouchPage : TestPage
{
    protected override void SuperAwake()
    {
        AutoInitFollowTouchControl(TouchWorld.Touchable("FullScreenWidget", Vector2.zero, 2000f));
    }
}

[Collection("World")]
public class FollowTouchTests
{
    public FollowTouchTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
    }

    [Fact]
    public void EyesLookAtTheTouchAndComeBackAtTheEnd()
    {
        GameObject head = new GameObject("kiki");
        FollowTouch eye = TouchWorld.Add<FollowTouch>(head, "eye");
        // s_next must be set before the page object is created, because TestPage reads it when its
        // page field is initialised.
        TestPage.s_next = PageNumber.P001;
        new GameObject("P001", typeof(FollowTouchControl), typeof(FollowTouchPage));

        // A touch 300 units left puts the eye at its radius on the left; moving the touch 300
        // units right flips the eye to the right edge.
        TouchWorld.Touch(new Vector2(-300f, 0f), TouchPhase.Began);
        FrameRunner.Run(1f);
        Assert.True(TouchWorld.Near(new Vector3(-eye.m_radius, 0f, 0f), eye.transform.localPosition));

        TouchWorld.Touch(new Vector2(300f, 0f), TouchPhase.Moved);
        FrameRunner.Run(1f);
        Assert.True(TouchWorld.Near(new Vector3(eye.m_radius, 0f, 0f), eye.transform.localPosition));

        // Ending the touch brings the eye back to its local origin within 1 s.
        TouchWorld.Touch(new Vector2(300f, 0f), TouchPhase.Ended);
        FrameRunner.Run(1f);
        Assert.True(TouchWorld.Near(Vector3.zero, eye.transform.localPosition));
    }
}
