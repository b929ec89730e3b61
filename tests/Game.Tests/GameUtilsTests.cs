/*
 * Checks that GameUtils.SetAlpha on an object holding a UIPanel gives a child sprite a final alpha
 * of the value passed, here 0.5.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class GameUtilsTests
{
    public GameUtilsTests()
    {
        FrameRunner.Reset();
    }

    [Fact]
    public void SetAlphaOnAPanelShowsItsWidgetsAtThatAlpha()
    {
        GameObject go = new GameObject("tips");
        go.AddComponent<UIPanel>();
        UISprite sprite = NGUITools.AddChild<UISprite>(go);
        GameUtils.SetAlpha(go, 0.5f);
        Assert.Equal(0.5f, sprite.finalAlpha, 3);
    }
}
