/*
 * Keeps a serialized list of GroupControlAdapter items that a scene can work with as one group.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挂在场景上,管理一组可以拖动的道具(GroupControlAdapter)
/// 例如升级弹窗出现时,场景把组里还按着的道具全部松开
/// </summary>
public class GroupControl : MonoBehaviour
{
    [Header("组里的道具,也可以由道具自己加入")]
    public List<GroupControlAdapter> m_array = new List<GroupControlAdapter>();
}
