using UnityEngine;

/// <summary>
/// Gives access to the scene's one T through Instance.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get {
			// Found again once the scene that held it is gone.
			if(!instance) {
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
