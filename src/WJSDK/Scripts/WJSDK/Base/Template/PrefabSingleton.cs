/*
 * Finds an existing T in the loaded scenes on first access and caches it. Logs an error when none
 * is found.
 */
using UnityEngine;

/**
* 继承自MonoBehaviour的单例
* Prefab实例化得到
* Prefab中已挂载单例物体
* 随场景销毁
*/
public class PrefabSingleton<T> : MonoBehaviour where T : PrefabSingleton<T>
{
	private static T sInstance;

	public static T Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType<T>();
			}
			if (!sInstance)
			{
				Debug.LogError("No Instance");
			}
			return sInstance;
		}
	}
}
