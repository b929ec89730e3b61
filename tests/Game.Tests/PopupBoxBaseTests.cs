/*
 * Builds a popup with content and mask children, then shows, hides and shows it again in the
 * rotate-move-with-alpha mode. It checks that the content's local position comes back to zero
 * after the second show.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class PopupBoxBaseTests
{
    public PopupBoxBaseTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
    }

    // 转着移进移出的弹窗: 出现, 消失, 再出现, 内容回到原位
    [Fact]
    public void RotateMoveShownAgainEndsWhereItStarted()
    {
        GameObject go = new GameObject("popup");
        Transform content = TouchWorld.Add<UIWidget>(go, "content").transform;
        TouchWorld.Add<UISprite>(go, "mask");
        PopupBoxBase popup = go.AddComponent<PopupBoxBase>();

        popup.Show(null, PopupBoxBase.PopupMode.RotateMoveWithAlpha);
        // Each one-second run of frames lets the show or hide finish before the next call.
        FrameRunner.Run(1f);
        popup.Hide();
        FrameRunner.Run(1f);
        popup.Show(null, PopupBoxBase.PopupMode.RotateMoveWithAlpha);
        FrameRunner.Run(1f);

        Assert.True(TouchWorld.Near(Vector3.zero, content.localPosition));
    }
}
