/*
 * Records the most recently awakened instance as AppInstance and keeps its GameObject alive across
 * scene loads.
 */
using UnityEngine;

/**
* 程序入口物体
* MonoSingleton 的单例都挂载在它上面,切场景时不销毁
*/
public class WJApplication : MonoBehaviour
{
	public static WJApplication AppInstance { get; private set; }

	void Awake()
	{
		AppInstance = this;
		DontDestroyOnLoad(gameObject);
	}
}
