using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance is the T in the scene, or else a new object with a T added.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance {
		get {
			if (!instance)
				instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}
}
