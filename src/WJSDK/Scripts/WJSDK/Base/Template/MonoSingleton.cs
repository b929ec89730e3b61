/*
 * Lazily adds one T component to WJApplication's app object on first Instance access, then reuses
 * it.
 */
using UnityEngine;

/**
* 继承自MonoBehaviour的单例
* 挂载在程序入口物体上
*/
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T sInstance;

	public static T Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = WJApplication.AppInstance.gameObject.AddComponent<T>();
			}
			return sInstance;
		}
	}
}
