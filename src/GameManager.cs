using UnityEngine;

/// <summary>
/// State of the current run in the game scene: time, speed, score, coins and the player's health.
/// </summary>
public class GameManager : SingletonBehaviour<GameManager> {

	public bool pause = false;
	public float gameTime = 0;

	public CarBehaviour playerCarBehaviour;

	public Transform playerTransform {
		get { return playerCarBehaviour.transform; }
	}

	/// <summary>
	/// Base forward speed; it grows by acceleration every second while the game runs.
	/// </summary>
	public float speed = 10f;
	public float acceleration = 0.1f;

	/// <summary>
	/// Set by PlayerInput from the forward tilt.
	/// </summary>
	public float speedMultiplier = 1f;

	public int score = 0;
	public int coins = 0;
	public float health = 1f;

	/// <summary>
	/// Lanes 0 and 1 carry oncoming traffic.
	/// </summary>
	public bool oppositeLane {
		get { return playerCarBehaviour.track < 2; }
	}

	void Update () {
		if(pause){
			return;
		}
		gameTime += Time.deltaTime;
		speed += acceleration * Time.deltaTime;
	}

	public void AddScore(int points){
		score += points;
	}

	/// <summary>
	/// With no health left the run is over and the game stops.
	/// </summary>
	public void DamagePlayer(float damage, bool bang){
		health -= damage;
		if(health <= 0){
			health = 0;
			pause = true;
		}
	}

	public void MusicOff(){
		MusicManager.instance.GetComponent<AudioSource>().volume = 0;
	}

	/// <summary>
	/// Brings the music back as the "sound" pref says.
	/// </summary>
	public void MusicOn(){
		MusicManager.instance.Refresh();
	}
}
