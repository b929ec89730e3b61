using UnityEngine;
using Xunit;

[Collection("World")]
public class FollowTouchTests
{
    public FollowTouchTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
    }

    [Fact]
    public void EyesLookAtTheTouchedObjectAndComeBackAtTheEnd()
    {
        GameObject head = new GameObject("kiki");
        FollowTouch eye = TouchWorld.Add<FollowTouch>(head, "eye");
        FollowTouchControl control = new GameObject("P001").AddComponent<FollowTouchControl>();
        NGUIEventDelegate toy = TouchWorld.Touchable("toy", new Vector2(300f, 0f)).AddComponent<NGUIEventDelegate>();
        toy.OnTouchBegin += s => control.Follow(s, FollowTouch.TouchType.Begin);
        toy.OnTouchEnd += s => control.Follow(s, FollowTouch.TouchType.End);

        TouchWorld.Touch(new Vector2(300f, 0f), TouchPhase.Began);
        FrameRunner.Run(1f);
        Assert.True(TouchWorld.Near(new Vector3(eye.m_radius, 0f, 0f), eye.transform.localPosition));

        TouchWorld.Touch(new Vector2(300f, 0f), TouchPhase.Ended);
        FrameRunner.Run(1f);
        Assert.True(TouchWorld.Near(Vector3.zero, eye.transform.localPosition));
    }
}
