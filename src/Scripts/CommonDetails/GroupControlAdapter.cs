/*
 * Registers this object in the nearest GroupControl up its parent chain, or else in any
 * GroupControl found in the scene. It creates the list if needed and skips duplicates; OnDestroy
 * removes the object from the same group.
 */
using UnityEngine;

/// <summary>
/// 挂在道具上,把道具加入父节点或者场景上的GroupControl
/// </summary>
public class GroupControlAdapter : MonoBehaviour
{
    protected GroupControl m_group = null;

    void Awake()
    {
        m_group = NGUITools.FindInParents<GroupControl>(gameObject);
        if (!m_group)
        {
            m_group = FindObjectOfType<GroupControl>();
        }

        if (m_group)
        {
            if (m_group.m_array == null)
            {
                m_group.m_array = new System.Collections.Generic.List<GroupControlAdapter>();
            }
            if (!m_group.m_array.Contains(this))
            {
                m_group.m_array.Add(this);
            }
        }
    }

    void OnDestroy()
    {
        if (m_group && m_group.m_array != null)
        {
            m_group.m_array.Remove(this);
        }
    }
}
