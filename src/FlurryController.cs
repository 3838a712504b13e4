using UnityEngine;

/// <summary>
/// Holds no behaviour; Awake is empty.
/// </summary>
public class FlurryController : MonoBehaviour {
	// Use this for initialization
	void Awake () {    
	}	
}
