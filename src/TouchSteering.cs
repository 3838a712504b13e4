using UnityEngine;

/// <summary>
/// The on-screen wheel. While it is held, dragging sideways turns it: steerValue runs from -1 to 1,
/// positive to the left; letting go centres it.
/// </summary>
public class TouchSteering : SingletonBehaviour<TouchSteering> {

	public float steerValue = 0;

	/// <summary>
	/// Pixels of drag for a full turn.
	/// </summary>
	public float dragRange = 200f;

	private bool held = false;
	private float startX;

	void Update () {
		if(!Input.GetMouseButton(0)){
			held = false;
			steerValue = 0;
			return;
		}
		if(!held){
			held = true;
			startX = Input.mousePosition.x;
		}
		steerValue = Mathf.Clamp((startX - Input.mousePosition.x) / dragRange, -1f, 1f);
	}
}
