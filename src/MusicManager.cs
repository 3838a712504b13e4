/*
 * Persistent background music. Duplicates are destroyed on Awake, and volume is set from the
 * "sound" preference: 1, the default, gives the configured volume and anything else mutes.
 */
using UnityEngine;

public class MusicManager : SingletonBehaviour<MusicManager> {
	
	public bool musicPlaying = false;
	public float volume = 0.5f;
	
	void Awake () {
		if( FindObjectsOfType(GetType()).Length > 1 ) {
			DestroyImmediate(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		Refresh();
		// The musicPlaying guard keeps the track from restarting if Start runs again.
		if(!musicPlaying){
			GetComponent<AudioSource>().Play();
			musicPlaying = true;
		}
	}
	
	public void Refresh(){
		if(PlayerPrefs.GetInt("sound",1)==1){
			GetComponent<AudioSource>().volume = volume;
		}else{
			GetComponent<AudioSource>().volume = 0;
		}
	}
}
