/*
 * Checks that LoadingFade01 fades its child named Widget. Init hides it, FadeIn raises alpha to 1
 * and calls back once, and FadeOut lowers it to 0 and calls back again.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class LoadingFade01Tests
{
    public LoadingFade01Tests()
    {
        FrameRunner.Reset();
    }

    [Fact]
    public void FadesItsWidgetInAndOutAndCallsBack()
    {
        GameObject go = new GameObject("Loading");
        UIWidget widget = NGUITools.AddChild<UIWidget>(go);
        // The child is named Widget, the same name the loading scene content is given in
        // PageTests.
        widget.name = "Widget";
        LoadingFade01 fade = go.AddComponent<LoadingFade01>();
        fade.Init();
        Assert.Equal(0f, widget.alpha);

        int calls = 0;
        fade.FadeIn(() => calls++);
        FrameRunner.Run(0.3f);
        // At 0.3 s the fade is partway with no callback yet; by 0.7 s it is complete, so a fade
        // takes between 0.3 and 0.7 s.
        Assert.InRange(widget.alpha, 0.1f, 0.9f);
        Assert.Equal(0, calls);
        FrameRunner.Run(0.4f);
        Assert.Equal(1f, widget.alpha);
        Assert.Equal(1, calls);

        fade.FadeOut(() => calls++);
        FrameRunner.Run(0.7f);
        Assert.Equal(0f, widget.alpha);
        Assert.Equal(2, calls);
    }
}
