using UnityEngine;

/// <summary>
/// Base of the scene's managers, and the way to the models: Instance is the live T, found once in
/// the scene (inactive objects too) and kept until it is destroyed. Where the scene has none, one
/// is added on a new game object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>(true);
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
