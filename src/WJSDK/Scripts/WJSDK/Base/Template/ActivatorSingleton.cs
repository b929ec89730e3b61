/*
 * Lazy singleton: the first Instance access creates a GameObject named after T and attaches T.
 */
using System;
using UnityEngine;

/**
* 继承自MonoBehaviour的单例
* 新建物体挂载
* 随场景销毁
*/
public class ActivatorSingleton<T> : MonoBehaviour where T : ActivatorSingleton<T>
{
	private static T sInstance;

	public static T Instance
	{
		get
		{
			// Unity's overloaded null check also treats a destroyed instance as null, so a new one
			// is created.
			if (sInstance == null)
			{
				sInstance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return sInstance;
		}
	}
}
