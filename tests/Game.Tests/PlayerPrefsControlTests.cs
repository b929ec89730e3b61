/*
 * Checks the save records kept in PlayerPrefs. PlayerPrefsControl stores a selection index per
 * slot under a key, and a fresh instance reads it back. A dirty DIYPlayerPrefs keeps its selection
 * in memory only. TransformPlayerPrefs saves decoration transforms and places saved textures onto
 * a parent.
 */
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
        // A slot never chosen reads -1, and choosing 4 for slot 1 returns true.
        Assert.Equal(-1, control.GetSelectIndex(1));
        Assert.True(control.NewSelectIndex(1, 4));

        PlayerPrefsControl reloaded = new PlayerPrefsControl("P002Kiki", 3);
        reloaded.ReadAll();
        // Only slot 1 was saved; slot 0 still reads -1 after the reload.
        Assert.Equal(4, reloaded.GetSelectIndex(1));
        Assert.Equal(-1, reloaded.GetSelectIndex(0));
        // NewSelectIndex returns false for slot 3 on a control made with 3.
        Assert.False(reloaded.NewSelectIndex(3, 1));
    }

    [Fact]
    public void DirtyRecordKeepsItsSelectionInMemoryOnly()
    {
        // Made with (null, 0), the record is dirty. Writing 2 changes m_selectIndex, but a second
        // record read back after SetDrity(0) still has -1, so nothing was saved.
        DIYPlayerPrefs dirty = new DIYPlayerPrefs(null, 0);
        Assert.True(dirty.IsDirty);
        dirty.WirteSelectIndex(2);
        Assert.Equal(2, dirty.m_selectIndex);

        DIYPlayerPrefs reloaded = new DIYPlayerPrefs(null, 0);
        reloaded.SetDrity(0);
        reloaded.ReadAll();
        Assert.Equal(-1, reloaded.m_selectIndex);
    }

    [Fact]
    public void DecorationTurnedAfterItWasAddedIsSavedTurned()
    {
        GameObject hairpin = new GameObject("hairpin");
        TransformPlayerPrefs prefs = new TransformPlayerPrefs("P005KikiPlayerPrefs");
        TransformPlayerPrefsStruct st = new TransformPlayerPrefsStruct(hairpin);
        prefs.AddOne(st);
        // The turn happens after AddOne. NewTransform with the struct's Tag records it, so the
        // reload reads z = 30.
        hairpin.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
        prefs.NewTransform(st.Tag, hairpin);

        TransformPlayerPrefs reloaded = new TransformPlayerPrefs("P005KikiPlayerPrefs");
        reloaded.ReadAll();
        Assert.Equal(30f, reloaded.StructList[0].m_rotation.z, 3);
    }

    [Fact]
    public void SavedTexturesAreEachPlacedWithTheGivenScale()
    {
        TransformPlayerPrefs prefs = new TransformPlayerPrefs("P005FifiPlayerPrefs");
        for (int i = 1; i <= 2; i++)
        {
            TransformPlayerPrefsStruct st = new TransformPlayerPrefsStruct(new GameObject("decorate"));
            st.m_textureFile = "P005/hair_" + i;
            st.m_position = new Vector3(10f, 10f, 0f);
            prefs.AddOne(st);
        }

        // 横向拉宽的画面: 位置按 (2, 1) 放, 大小取等比的 1
        GameObject head = new GameObject("head");
        // Each saved (10, 10, 0) scaled by (2, 1) lands at (20, 10, 0), while each child keeps
        // unit scale.
        prefs.AddTextureToGameObject(head, new Vector3(2f, 1f, 1f));
        // One child is made per saved struct, two here.
        Assert.Equal(2, head.transform.childCount);
        foreach (Transform t in head.transform)
        {
            Assert.Equal(new Vector3(20f, 10f, 0f), t.localPosition);
            Assert.Equal(Vector3.one, t.localScale);
        }
    }
}
