using UnityEngine;

/**
* GameObject 的扩展方法
*/
public static class GameObjectExtension
{
	/// <summary>
	/// 按名字在子孙中找到物体, 取其组件
	/// </summary>
	public static T FindComponent<T>(this GameObject go, string name) where T : Component
	{
		return WJUtils.FindComponent<T>(go, name);
	}
}
