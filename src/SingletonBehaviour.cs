using UnityEngine;

/// <summary>
/// Base for scripts that have one live object at a time. The instance is looked up when first asked
/// for, and again once the old one has been destroyed.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;

	public static T instance {
		get {
			if(_instance == null){
				_instance = (T)FindObjectOfType(typeof(T));
			}
			return _instance;
		}
	}
}
