using UnityEngine;

/// <summary>
/// The player's car: it keeps to one of the four lanes and drives forward while the game runs.
/// </summary>
public class CarBehaviour : MonoBehaviour {

	/// <summary>
	/// Lane 0 to 3, at the x of MobManager.TrackToX; the car starts in the player's way.
	/// </summary>
	public int track = 2;

	/// <summary>
	/// Moves one lane in the given direction, never off the road.
	/// </summary>
	public void ChangeTrack(int direction, bool instant){
		track = Mathf.Clamp(track + direction, 0, 3);
	}

	/// <summary>
	/// Knocks the speed down by the given fraction; PlayerInput eases it back.
	/// </summary>
	public void BangedOnSomething(float amount){
		GameManager.instance.speedMultiplier *= 1f - amount;
	}

	void FixedUpdate () {
		if(GameManager.instance.pause){
			return;
		}
		// Slides toward the lane's centre while driving on.
		Vector3 position = transform.position;
		position.x = Mathf.Lerp(position.x, MobManager.instance.TrackToX(track), Time.fixedDeltaTime * 10f);
		position.z += GameManager.instance.speed * GameManager.instance.speedMultiplier * Time.fixedDeltaTime;
		transform.position = position;
	}
}
