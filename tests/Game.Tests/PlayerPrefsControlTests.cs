using UnityEngine;
using Xunit;

[Collection("World")]
public class PlayerPrefsControlTests
{
    public PlayerPrefsControlTests()
    {
        FrameRunner.Reset();
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void SelectionIsSavedAndAFreshLoadReadsItBack()
    {
        PlayerPrefsControl control = new PlayerPrefsControl("P002Kiki", 3);
        control.ReadAll();
        Assert.Equal(-1, control.GetSelectIndex(1));
        Assert.True(control.NewSelectIndex(1, 4));

        PlayerPrefsControl reloaded = new PlayerPrefsControl("P002Kiki", 3);
        reloaded.ReadAll();
        Assert.Equal(4, reloaded.GetSelectIndex(1));
        Assert.Equal(-1, reloaded.GetSelectIndex(0));
        Assert.False(reloaded.NewSelectIndex(3, 1));
    }

    [Fact]
    public void DirtyRecordKeepsItsSelectionInMemoryOnly()
    {
        DIYPlayerPrefs dirty = new DIYPlayerPrefs(null, 0);
        Assert.True(dirty.IsDirty);
        dirty.WirteSelectIndex(2);
        Assert.Equal(2, dirty.m_selectIndex);

        DIYPlayerPrefs reloaded = new DIYPlayerPrefs(null, 0);
        reloaded.SetDrity(0);
        reloaded.ReadAll();
        Assert.Equal(-1, reloaded.m_selectIndex);
    }
}
