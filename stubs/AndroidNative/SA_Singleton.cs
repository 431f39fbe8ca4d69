// Stand-in for the Android Native plugin's SA_Singleton: instance and Instance find the T in the
// scene, or create one on a new GameObject kept across scene loads, as the plugin's services are.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T found;

	public static T instance
	{
		get
		{
			if (found == null)
			{
				found = FindObjectOfType<T>();
			}
			if (found == null)
			{
				found = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(found.gameObject);
			}
			return found;
		}
	}

	public static T Instance
	{
		get { return instance; }
	}
}
