/*
 * Shows a top banner, then builds a 90-high mask and a top anchor pushed down 75 pixels with an
 * ads adapter. After a second of frames, the banner is expected to be gone: the anchor's offset
 * returns near 0 and the mask shrinks below 10.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class UIAnchorAdsAdapterTests
{
    public UIAnchorAdsAdapterTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
    }

    // 顶部的广告条显示过 (顶部的控件让开了 75, 遮罩 90 高), 之后广告条不见了: 控件回到原位, 遮罩收起
    [Fact]
    public void WhenTheBannerIsGoneTheWidgetComesBackAndTheMaskShrinks()
    {
        Common.ShowAds(Common.AdsPosition.Top);
        GameObject root = new GameObject("UI Root");
        UISprite mask = TouchWorld.Add<UISprite>(root, "AdsMask");
        mask.gameObject.AddComponent<UIAnchor>();
        mask.height = 90;
        UIAnchor anchor = TouchWorld.Add<UIAnchor>(root, "Screen_Top");
        anchor.side = UIAnchor.Side.Top;
        anchor.pixelOffset.y = -75f;
        anchor.gameObject.AddComponent<UIAnchorAdsAdapter>();

        FrameRunner.Run(1f);

        Assert.True(Mathf.Abs(anchor.pixelOffset.y) < 1f);
        Assert.True(mask.height < 10);
    }
}
