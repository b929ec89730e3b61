/*
 * Base for objects that save values under PlayerPrefs keys built from a prefix, a list of numeric
 * tags and a field name. It also tracks a persisted dirty flag. Subclasses override ReadAll,
 * WriteAll and DeleteAll, and call the base versions to handle the "Dirty" field.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerPrefsBase
{
    public const string s_strDirty = "Dirty";
    protected string m_playerPrefsKey;
    protected int m_isDirty;
    protected List<int> m_tagList = new List<int>();

    public bool IsDirty
    {
		get{ return 1 == m_isDirty; }
	}

    public string PlayerprefsKey
    {
        get { return m_playerPrefsKey; }
        set { m_playerPrefsKey = value; }
    }

    /// <summary>
    /// The getter returns the first tag, or -1 when there is none. The setter replaces all tags
    /// with just this one.
    /// </summary>
    public int Tag
    {
        get
        {
            if (m_tagList.Count > 0)
            {
                return m_tagList[0];
            }
            return -1;
        }
        set
        {
            m_tagList.Clear();
            m_tagList.Add(value);
        }
    }

	
    public PlayerPrefsBase()
    {
    }
    public PlayerPrefsBase(string playerPrefsKey, int tag)
    {
        Tag = tag;
        // With a null prefix, an empty one is used and the object is saved as dirty at once. The
        // prefix is assigned before SetDrity because SetDrity builds its key from it.
        if (playerPrefsKey == null)
        {
            m_playerPrefsKey = string.Empty;
            SetDrity(1);
        }
        else
        {
            m_playerPrefsKey = playerPrefsKey;
        }
    }

    public virtual string GetPlayerPrefsKey(string key)
    {
        string tagString = string.Empty;

        for (int i = 0; i < m_tagList.Count; i++)
        {
            // Each tag is zero-padded to two digits and tags are joined with "_": prefix "Player",
            // tags 3 and 12 and key "Dirty" give "Player03_12_Dirty".
            tagString += string.Format("{0:D2}", m_tagList[i]);
            if (i != m_tagList.Count - 1)
            {
                tagString += "_";
            }
        }
        return m_playerPrefsKey + tagString + "_" + key;
    }

    public virtual void ReadAll()
    {
        // A key that has never been saved reads as 1, so a fresh record counts as dirty.
        m_isDirty = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_strDirty), 1);
    }

    public virtual void WriteAll()
    {

    }

    public virtual void DeleteAll()
    {
        PlayerPrefs.DeleteKey(GetPlayerPrefsKey(s_strDirty));
    }

    public virtual void AddTag(int tag)
    {
        m_tagList.Add(tag);
    }

    public List<int> GetTags()
    {
        return m_tagList;
    }

    public void SetDrity(int i = 0)
    {
        // Any nonzero value is stored as 1, so IsDirty sees only 0 or 1. The flag is written to
        // PlayerPrefs immediately, not deferred to WriteAll.
        if (i != 0)
        {
            i = 1;
        }
        m_isDirty = i;
        string key = GetPlayerPrefsKey(s_strDirty);
        PlayerPrefs.SetInt(key, i);
    }

    public virtual void Copy(PlayerPrefsBase other, bool copyTag = true)
    {
        // The dirty flag is copied in memory only, without writing it, and the prefix key is never
        // copied. The tags are copied element by element, so the two lists stay separate.
        m_isDirty = other.m_isDirty;
        if (copyTag)
        {
            m_tagList.Clear();
            for (int i = 0; i < other.m_tagList.Count; ++i)
            {
                m_tagList.Add(other.m_tagList[i]);
            }
        }
    }
}
