/*
 * Lazy singleton whose first Instance access creates an unnamed GameObject carrying T.
 */
using UnityEngine;

/**
* 继承自MonoBehaviour的单例
* 默认构造函数创建物体挂载
*/
public class CustomSingleton<T> : MonoBehaviour where T : CustomSingleton<T>
{
	private static T sInstance;

	public static T Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = new GameObject().AddComponent<T>();
			}
			return sInstance;
		}
	}
}
