/*
 * Builds and holds a list of DIYPlayerPrefs entries, one per tag from 0 to Count-1 under the
 * shared DefKey, and reads or writes each entry's selection index by tag. ReadAll must run before
 * the tag-based calls, because they index into the list it fills.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayerPrefsControl
{
    protected int m_count;
    protected string m_strDef = string.Empty;

    public List<DIYPlayerPrefs> m_list = new List<DIYPlayerPrefs>();
    public PlayerPrefsControl(string key,int count)
    {
        m_strDef = key;
        m_count = count;
    }
    /// <summary>
    /// 创建DIYPlayerPrefs的数量
    /// </summary>
    public int Count
    {
        get{ return m_count;}
        set{ m_count = value;}
    }
    /// <summary>
    /// 关键字唯一性
    /// </summary>
    public string DefKey
    {
        get{ return m_strDef;}
        set{ m_strDef = value;}
    }
    public List<DIYPlayerPrefs> List
    {
        get{ return m_list;}
    }
    public static string s_strUtil = "DIYPlayerPrefs";
    public string GetPlayerPrefsKey(string key)
    {
        // Example: DefKey "Hat" and key "SelectIndex" give "DIYPlayerPrefs_Hat_SelectIndex"; a
        // null or empty DefKey drops the middle part.
        if(m_strDef == null || string.Empty == m_strDef)
            return s_strUtil + "_" + key;
        return s_strUtil + "_" + m_strDef +"_"+key;
    }
    public virtual void ReadAll(bool clearFrist = true)
    {
        // With clearFrist false, ReadList appends another Count entries, so the same tags appear
        // twice in the list.
        if(clearFrist)
            m_list.Clear();
        ReadList();
    }
    protected virtual void ReadList()
    {
        for(int i =0;i<m_count;i++)
        {
            DIYPlayerPrefs dps = new DIYPlayerPrefs(m_strDef,i);
            // Dirty entries get SetDrity(0) before ReadAll, because ReadAll loads the index only
            // when IsDirty is false.
            if(dps.IsDirty)
            {
                dps.SetDrity(0);
            }
            dps.ReadAll();
            m_list.Add(dps);
        }
    }
    public virtual bool NewSelectIndex(int tag,int index=-1)
    {
        if(tag < 0 || tag >= m_list.Count)
            return false;
        DIYPlayerPrefs data = m_list[tag];
        if(data.IsDirty)
        {
            data.SetDrity(0); 
        }
        data.WirteSelectIndex(index);
        return true;
    }
    public virtual int GetSelectIndex(int tag)
    {
        // An out-of-range tag returns -1, the same value as an entry that was never set.
        if(tag < 0 || tag >= m_list.Count)
            return -1;
        DIYPlayerPrefs data = m_list[tag];
        return data.m_selectIndex;
    }
    public virtual void ClearListSelectIndex(int index =-1)
    {
        if(null!=m_list)
        {
            foreach(var dps in m_list)
            {
                dps.WirteSelectIndex(index);
            }

        }
    }
}
