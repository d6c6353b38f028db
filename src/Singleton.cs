/// <summary>
/// Plain C# singleton, created on first access.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T instance;

	/// <summary>
	/// Gets the instance, creating it on first access.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new T();
			}

			return instance;
		}
	}
}
