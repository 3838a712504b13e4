using UnityEngine;

/// <summary>
/// Game sounds; they play only while the "sound" pref is on.
/// </summary>
public class SoundManager : SingletonBehaviour<SoundManager> {

	public bool sound = true;

	void Awake () {
		sound = PlayerPrefs.GetInt("sound", 1) != 0;
	}

	public void CoinPickUp(){
		if(sound){
			GetComponent<AudioSource>().Play();
		}
	}
}
