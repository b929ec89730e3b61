/*
 * Stores one integer selection index in PlayerPrefs on top of PlayerPrefsBase, under a key built
 * by the base GetPlayerPrefsKey. Reads, writes and WirteSelectIndex touch PlayerPrefs only while
 * IsDirty is false, and a missing key reads as -1.
 */
using UnityEngine;

/// <summary>
/// 自定义数据存储
/// </summary>
public class DIYPlayerPrefs : PlayerPrefsBase
{
    public const string s_strSelectIndex = "SelectIndex";
    public int m_selectIndex = -1;
    public DIYPlayerPrefs(string playerPrefsKey, int tag)
        : base(playerPrefsKey, tag)
    {

    }
    public override void ReadAll()
    {
        base.ReadAll();
        if(!IsDirty)
            m_selectIndex = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_strSelectIndex),-1);
    }

    public override void WriteAll()
    {
        base.WriteAll();
        if(!IsDirty)
            PlayerPrefs.SetInt(GetPlayerPrefsKey(s_strSelectIndex),m_selectIndex); 
    }
    public virtual void WirteSelectIndex(int index)
    {
        m_selectIndex = index;
        if(!IsDirty)
            PlayerPrefs.SetInt(GetPlayerPrefsKey(s_strSelectIndex),m_selectIndex); 
    }
}
