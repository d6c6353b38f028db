using UnityEngine;

/// <summary>
/// Scene singleton that creates itself on a hidden GameObject the first time <see cref="Instance"/>
/// is read and none exists. While the application shuts down nothing is created and null is
/// returned.
/// </summary>
public class AutoCreatedMonoBehaviourSingleton<T> : MonoBehaviourSingleton<T> where T : AutoCreatedMonoBehaviourSingleton<T>
{
	/// <summary>
	/// Gets the instance, creating it when none exists.
	/// </summary>
	public static new T Instance
	{
		get
		{
			if (!MonoBehaviourSingleton<T>.Instance && !IsApplicationShuttingDown)
			{
				var go = new GameObject(typeof(T).Name);
				go.hideFlags = HideFlags.HideAndDontSave;
				go.AddComponent<T>();
			}

			return MonoBehaviourSingleton<T>.Instance;
		}
	}
}
