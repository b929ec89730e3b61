/*
 * Builds a 200x100 UIButton at the screen centre with a UIButtonAdapter using custom colours,
 * white for normal and red for pressed. Simulated touches then check that a press turns the sprite
 * red without a click, and a release over the button clicks once and restores white. A release
 * after dragging 300 pixels off does not click, and neither does a disabled button.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class UIButtonAdapterTests
{
    private UISprite mSprite;
    private UIButton mButton;
    private int mClicks;

    // a UI camera seeing one pixel as one unit, and a 200 x 100 button at the centre of the screen
    private void MakeScene()
    {
        FrameRunner.Reset();
        GameObject camGo = new GameObject("Camera");
        camGo.tag = "MainCamera";
        camGo.transform.position = new Vector3(0, 0, -10);
        Camera cam = camGo.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = Screen.height / 2f;
        camGo.AddComponent<UICamera>();

        GameObject go = new GameObject("Ok");
        // Kept inactive while components are added, so the adapter's colours are set before its
        // Awake and OnEnable run on activation.
        go.SetActive(false);
        mSprite = go.AddComponent<UISprite>();
        mSprite.SetDimensions(200, 100);
        // Sizes a collider to the 200x100 widget so touches can hit it.
        NGUITools.AddWidgetCollider(go);
        mButton = go.AddComponent<UIButton>();
        mButton.onClick.Add(new EventDelegate(() => mClicks++));
        UIButtonAdapter adapter = go.AddComponent<UIButtonAdapter>();
        adapter.m_colorType = UIButtonAdapter.ColorType.Custom;
        adapter.m_normal = Color.white;
        adapter.m_pressed = Color.red;
        go.SetActive(true);
        FrameRunner.Step();
    }

    private static Vector2 Centre { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

    private static void Touch(Vector2 pos, TouchPhase phase)
    {
        FrameRunner.SetTouches(new Touch(0, pos, phase));
        FrameRunner.Step();
    }

    [Fact]
    public void TouchPressAndReleaseOverTheButtonClicksItInTheAdaptersColours()
    {
        MakeScene();

        Touch(Centre, TouchPhase.Began);
        Assert.Equal(Color.red, mSprite.color);
        Assert.Equal(0, mClicks);

        // A 5-pixel shift stays inside the 100-pixel half width, so the release is still over the
        // button.
        Touch(Centre + new Vector2(5, 0), TouchPhase.Ended);
        Assert.Equal(1, mClicks);
        Assert.Equal(Color.white, mSprite.color);
    }

    [Fact]
    public void TouchDraggedOffTheButtonDoesNotClick()
    {
        MakeScene();

        Touch(Centre, TouchPhase.Began);
        // 300 pixels right is past the button's right edge at 100.
        Touch(Centre + new Vector2(300, 0), TouchPhase.Moved);
        Touch(Centre + new Vector2(300, 0), TouchPhase.Ended);

        Assert.Equal(0, mClicks);
    }

    [Fact]
    public void DisabledButtonDoesNotClick()
    {
        MakeScene();
        mButton.enabled = false;

        Touch(Centre, TouchPhase.Began);
        Touch(Centre, TouchPhase.Ended);

        Assert.Equal(0, mClicks);
    }
}
