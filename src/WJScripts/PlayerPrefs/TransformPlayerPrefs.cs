/*
 * Keeps a numbered list of saved transforms in PlayerPrefs and rebuilds NGUI widgets from it. A
 * count is stored under a key built from a fixed prefix and an optional custom key, and
 * TransformPlayerPrefsStruct reads and writes each record by its index. Removing a record only
 * marks it dirty. AddOne reuses the first dirty slot before appending, and TrimList moves clean
 * records forward and deletes the dirty tail from storage. The widget methods create a texture or
 * sprite for each clean record under a parent, placing it by the saved position adjusted with a
 * given scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TransformPlayerPrefs
{
    // public properties.
    public static string s_strUtil = "TransformPlayerPrefs";
    public static string s_strCount = "Count";

    // protected or private properties.
    protected int m_count;

    /// <summary>
    /// Counts RemoveOne calls that found a match; it is kept in memory only and never written to
    /// PlayerPrefs.
    /// </summary>
    protected int m_removeCount;

    protected string m_strSelfDefine = string.Empty;
    protected List<TransformPlayerPrefsStruct> m_list = new List<TransformPlayerPrefsStruct>();

    /*****
     * public functions.
     *****/
    public TransformPlayerPrefs(string selfDefineKey) { m_strSelfDefine = selfDefineKey; }

    public string SelfDefineKey
    {
        get { return m_strSelfDefine; }

        set { m_strSelfDefine = value; }
    }

    public List<TransformPlayerPrefsStruct> StructList { get { return m_list; } }

    public int RemoveCount { get { return m_removeCount; } }

    public string GetPlayerPrefsKey(string key)
    {
        // For example, the custom key "room" gives "TransformPlayerPrefs_room_Count", while a null
        // or empty key gives "TransformPlayerPrefs_Count".
        if (m_strSelfDefine == null || string.Empty == m_strSelfDefine)
        {
            return s_strUtil + "_" + key;
        }
        else
        {
            return s_strUtil + "_" + m_strSelfDefine + "_" + key;
        }
    }

    public virtual void ReadAll(bool clearFrist = true)
    {
        // Passing false keeps the current list, and ReadList then appends the stored records after
        // it.
        if (clearFrist)
        {
            m_list.Clear();
        }

        this.ReadCount();
        this.ReadList();
    }

    protected virtual void ReadCount()
    {
        m_count = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_strCount), 0);
    }

    protected virtual void WriteCount()
    {
        // Count changes go to PlayerPrefs straight away; this class never calls PlayerPrefs.Save.
        PlayerPrefs.SetInt(GetPlayerPrefsKey(s_strCount), m_count);
    }

    protected virtual void AddCounts(int i = 1)
    {
        m_count += i;
        this.WriteCount();
    }

    protected virtual void ReadList()
    {
        // The stored count is re-read if it is not positive, so ReadList can be called on its own.
        // If no count is stored, no records are read.
        if (m_count <= 0)
        {
            this.ReadCount();
        }

        for (int i = 0; i < m_count; i++)
        {
            // Records are addressed by the indexes 0 to count-1 under the custom key, matching the
            // Tag values that AddOne assigns.
            var item = new TransformPlayerPrefsStruct(m_strSelfDefine, i);
            item.ReadAll();
            m_list.Add(item);
        }
    }

    public virtual int AddOne(TransformPlayerPrefsStruct st)
    {
        // Returns -1 for null input or for a record already marked dirty.
        if (st == null || st.IsDirty)
        {
            return -1;
        }

        int index = -1;
        for (int i = 0; i < m_list.Count; i++)
        {
            var item = m_list[i];
            if (item.IsDirty)
            {
                index = i;
                break;
            }
        }

        // A record with no key of its own is stored under this list's custom key.
        if (st.PlayerprefsKey == null || string.Empty == st.PlayerprefsKey)
        {
            st.PlayerprefsKey = m_strSelfDefine;
        }

        if (index == -1)
        {
            // When appending, the stored count rises first and the tag equals the new index. For
            // example, with three records the new one gets Tag 3 and the count becomes 4.
            this.AddCounts(1);
            st.Tag = m_list.Count;
            index = m_list.Count;
            st.SetDrity(0);
            st.WriteAll();
            m_list.Add(st);

            this.DebugLog();

        }
        else
        {
            // Reusing a dirty slot leaves the stored count unchanged, and the record takes that
            // slot's index as its tag.
            st.Tag = index;
            st.SetDrity(0);
            st.WriteAll();
            m_list[index] = st;
        }

        return index;
    }

    public virtual bool RemoveOne(int tag)
    {
        // The sound plays even when no record matches. A matched record stays in the list, and the
        // stored count stays the same until TrimList runs.
        Common.PlaySoundEffect("Common:droptrash");

        foreach (var item in m_list)
        {
            if (item.Tag == tag)
            {
                m_removeCount++;
                item.SetDrity(1);
                return true;
            }
        }
        return false;
    }

    public virtual bool NewTransform(int tag, GameObject obj)
    {
        if (!obj)
        {
            return false;
        }

        foreach (var item in m_list)
        {
            if (item.Tag == tag)
            {
                // Overwrites the matching record's saved transform with obj's current one; the
                // method returns false when no tag matches.
                item.WriteTransform(obj.transform);
                return true;
            }
        }
        return false;
    }

    // 修饰字段,去除空字段
    public void TrimList()
    {
        // Compacts the list in two passes. For example, take [A, x, B, x], where x is dirty. A is
        // counted. Slot 1 gets a copy of B and is written, and slot 2 becomes dirty. At slot 2 no
        // clean record follows, so the scan stops with a count of 2. The second pass deletes slots
        // 3 and 2 from storage and from the list, stopping at B.
        int count = 0;
        for (int i = 0; i < m_list.Count; i++)
        {
            var item = m_list[i];

            if (!item.IsDirty)
            {
                count++;
                continue;
            }

            bool finded = false;
            for (int j = i+1; j < m_list.Count; j++)
            {
                var next = m_list[j];
                if (!next.IsDirty)
                {
                    m_list[i].Copy(next, false);
                    m_list[i].SetDrity(0);
                    m_list[i].WriteAll();

                    m_list[j].SetDrity(1);
                    count++;

                    finded = true;
                    break;
                }
            }
            if (!finded)
            {
                // Once a dirty slot has no clean record after it, every later slot is dirty as
                // well, so the scan can stop.
                break;
            }
        }

        m_count = count;
        WriteCount();

        // Walks back from the end and stops at the first clean record; DeleteAll clears each dirty
        // record's stored data.
        for (int k = m_list.Count - 1; k >= 0; k--)
        {
            var item = m_list[k];
            if (!item.IsDirty)
            {
                break;
            }
            item.DeleteAll();
            m_list.Remove(item);
        }
    }

    private void DebugLog()
    {
        // Called after an append, it warns when the list length and the stored count disagree.
        if (m_list.Count != m_count)
        {
            Debug.Log("<color=yellow>TransformPlayerPrefs m_list.Count != m_count</color>");
        }
    }

    // 暂时只支持添加Widget,解析思路
    public void AddWidget2GameObject(GameObject parent, Vector3 scale, string widgetName = "GameObject", int startDepth = 0)
    {
        if (!parent)
        {
            return;
        }

        // Loads from PlayerPrefs only when the list is empty. Dirty records are skipped, because
        // InstantiateUIWidget returns null for them.
        if (m_list.Count <= 0)
        {
            this.ReadAll();
        }

        foreach (var item in m_list)
        {
            this.InstantiateUIWidget(parent, item, scale, widgetName, startDepth);
        }
    }

    public void AddTextureToGameObject(GameObject obj, Vector3 scale, int startDepth = 0)
    {
        if (!obj)
        {
            return;
        }

        foreach (var item in m_list)
        {
            if (item.IsDirty)
            {
                continue;
            }

            // The parent widget's depth is looked up so each decoration is drawn above it.
            var widget = obj.GetComponent<UIWidget>();
            var tex = Resources.Load<Texture>(item.m_textureFile);
            if (!tex)
            {
                continue;
            }

            var texture = NGUITools.AddChild<UITexture>(obj);
            texture.mainTexture = tex;
            texture.name = "decorate";
            texture.MakePixelPerfect();
            texture.autoResizeBoxCollider = true;   // 添加Collider

            // The depth is the number GameUtils.GetStringLastNumber takes from the texture name,
            // passed through int.Parse. For example, 12 with a parent depth of 5 and startDepth 0
            // gives 12 + 6 = 18.
            var numberText = GameUtils.GetStringLastNumber(texture.mainTexture.name);
            int depth = int.Parse(numberText);
            if (widget)
            {
                depth += (widget.depth + 1);
            }
            texture.depth = depth + startDepth;

            Transform t = texture.transform;
            t.localPosition = GameUtils.VectorMulVector1st(item.m_position, scale);
            t.localEulerAngles = item.m_rotation;
            // The smaller of x and y is used for both, and z is kept: (2, 1.5, 1) becomes (1.5,
            // 1.5, 1). The position still uses the full scale.
            Vector3 uniformScale = scale;
            if (uniformScale.x > uniformScale.y)
            {
                uniformScale.x = uniformScale.y;
            }
            else if (uniformScale.x < uniformScale.y)
            {
                uniformScale.y = uniformScale.x;
            }
            t.localScale = GameUtils.VectorMulVector1st(item.m_scale, uniformScale);
        }
    }
    /// <summary>
    /// Clones a template instead of loading art. The clone keeps the template's scale and size, and
    /// startedDepth is added to its existing depth.
    /// </summary>
    public GameObject InstantiateUIWidget(GameObject parent, GameObject from, TransformPlayerPrefsStruct st, Vector3 scale, string widgetName = "GameObject", int startedDepth = 0)
    {
        if (!parent || !from || st == null || st.IsDirty)
        {
            return null;
        }

        // instantiate from
        var clone = GameObject.Instantiate(from, parent.transform);

        // set position and so on
        if (clone)
        {
            clone.name = widgetName;

            Transform t = clone.transform;
            t.localPosition = GameUtils.VectorMulVector1st(st.m_position, scale);
            t.localEulerAngles = st.m_rotation;

            var widget = clone.GetComponent<UIWidget>();
            if (widget)
            {
                widget.depth += startedDepth;
            }
        }

        return clone;
    }

    public GameObject InstantiateUIWidget(GameObject parent, TransformPlayerPrefsStruct st, Vector3 scale, string widgetName = "GameObject", int startedDepth = 0)
    {
        if (!parent || st == null || st.IsDirty)
        {
            return null;
        }

        UIWidget o = null;
        // load Widget
        if (!string.IsNullOrEmpty(st.m_textureFile))
        {
            var tex = Resources.Load<Texture>(st.m_textureFile);
            if (!tex)
            {
                return null;
            }

            var texture = NGUITools.AddChild<UITexture>(parent);
            texture.mainTexture = tex;
            texture.name = widgetName;
            texture.MakePixelPerfect();
            texture.autoResizeBoxCollider = true;   // 添加Collider

            o = texture.GetComponent<UIWidget>();
        }
        else if (!string.IsNullOrEmpty(st.m_atlasFile) && !string.IsNullOrEmpty(st.m_spriteFile))
        {
            var sprite = NGUITools.AddChild<UISprite>(parent);
            sprite.atlas = Resources.Load(st.m_atlasFile, typeof(UIAtlas)) as UIAtlas;
            sprite.spriteName = st.m_spriteFile;
            sprite.name = widgetName;
            sprite.MakePixelPerfect();
            sprite.autoResizeBoxCollider = true;   // 添加Collider

            o = sprite.GetComponent<UIWidget>();
        }

        // o stays null when neither a texture nor an atlas-and-sprite pair is set, and null is
        // returned.
        if (o)
        {
            o.depth = st.m_depth + startedDepth;
            Transform t = o.transform;
            t.localPosition = GameUtils.VectorMulVector1st(st.m_position, scale);
            t.localEulerAngles = st.m_rotation;

            // The size is set after MakePixelPerfect, so the saved size, truncated to int,
            // replaces the pixel-perfect one.
            o.width = (int)st.m_size.x;
            o.height = (int)st.m_size.y;
            // Uses the same rule as AddTextureToGameObject: the smaller of the x and y scales
            // applies to both.
            if (scale.x > scale.y)
            {
                scale.x = scale.y;
            }
            else if (scale.x < scale.y)
            {
                scale.y = scale.x;
            }
            t.localScale = GameUtils.VectorMulVector1st(st.m_scale, scale);

            return o.gameObject;
        }
        return null;
    }
}

// 连接用Tag
class TransformPlayerPrefsTag : MonoBehaviour
{
    /// <summary>
    /// ConnectTag uses only the first entry and returns -1 when the list is empty; setting it
    /// replaces the list with that one value.
    /// </summary>
    public List<int> m_list = new List<int>();

    public int ConnectTag
    {
        get
        {
            if (m_list.Count > 0)
            {
                return m_list[0];
            }
            return -1;
        }

        set
        {
            m_list.Clear();
            m_list.Add(value);
        }
    }
}
