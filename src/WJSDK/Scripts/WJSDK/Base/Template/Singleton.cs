/**
* 无Unity引用并有默认构造函数的单例
*/
public class Singleton<T> where T : new()
{
	protected Singleton()
	{
	}

	/// <summary>
	/// Built once when the type initializes, using T's public parameterless constructor.
	/// </summary>
	private static T instance = new T();
	public static T Instance
	{
		get
		{
			return instance;
		}
	}
}
