/*
 * Sets a template key on a UILabelAdapter before activating it, then expects the label to show
 * that key's text. An unknown key is expected to be rejected, leaving both the key and the text
 * unchanged.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class UILabelAdapterTests
{
    [Fact]
    public void LabelShowsTheTemplateTextOfItsKey()
    {
        FrameRunner.Reset();
        GameObject go = new GameObject("Title");
        go.SetActive(false);
        UILabel label = go.AddComponent<UILabel>();
        UILabelAdapter adapter = go.AddComponent<UILabelAdapter>();
        adapter.m_templateKey = "Share";
        go.SetActive(true);

        FrameRunner.Step();
        Assert.Equal(StringsTemplate.Dic()["Share"].text, label.text);

        Assert.False(adapter.SetNewTemplateKey("NoSuchKey"));
        Assert.Equal("Share", adapter.TemplateKety);
        Assert.Equal(StringsTemplate.Dic()["Share"].text, label.text);
    }
}
