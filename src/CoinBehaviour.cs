/*
 * Pickup coin. While uncollected it spins its "monetka" child and bobs vertically, and it is
 * removed once 15 units behind the player. Touching the player reparents it to the main camera and
 * eases it toward a fixed corner of the camera's view. Score is added at the moment of pickup,
 * while the particle burst, bonus charge and coin count come on arrival, and the object is
 * destroyed two seconds later.
 */
using UnityEngine;
using System.Collections;

public class CoinBehaviour : MonoBehaviour {	
	
	private Vector3 position;
	private Transform monetka;
	private Transform particle;
	bool collected = false;
	private Vector3 target;
	Vector3 velocity = Vector3.zero;
	
	void Start () {
		// The target is in camera-local space because Collect parents the coin to the camera. Its
		// y falls between 1.6 and 1.8.
		target = new Vector3(-4, Random.Range(0.8f, 1f) + 0.8f, 5.1f);	
		monetka = transform.FindChild("monetka");
		particle = transform.FindChild("particle");
	}
	
	void Update () {
		
		if(GameManager.instance.pause){
			return;
		}
		
		monetka.Rotate(Vector3.forward, 2f);
		if(!collected){
			// Movement y axis
			position = transform.position;
			// Height stays between 0.4 and 0.6 and completes a cycle about every 2 units of game
			// time. It stops once collected so it does not fight the flight to the target.
			position.y = Mathf.Sin(GameManager.instance.gameTime * 3.14f)*0.1f + 0.5f;
			transform.position = position;
		}
		
		if(transform.position.z < GameManager.instance.playerTransform.position.z - 15f){
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag == "Player") {
			collected = true;
			StartCoroutine("Collect");
		}
	}
	
	IEnumerator Collect(){
		transform.parent = Camera.main.transform;
		// Disabling the collider prevents a second pickup while the coin flies.
		collider.enabled = false;
		
		// A pickup is worth 9 points, or 18 when the player is in the opposite lane.
		GameManager.instance.AddScore( 9 * (GameManager.instance.oppositeLane ? 2 : 1) );
		SoundManager.instance.CoinPickUp();
		
		while(Vector3.Distance(transform.localPosition, target) > 0.1f){
			// While paused, the coin holds its position but the loop keeps waiting frame by frame.
			if(!GameManager.instance.pause){
				transform.localPosition = Vector3.SmoothDamp(transform.localPosition, target, ref velocity, 0.15f);
			}
			yield return new WaitForEndOfFrame();
		}
		
		particle.particleSystem.Play();
		monetka.gameObject.SetActive(false);
		
		BonusManager.instance.bonusPowerCharge += 0.04f;
		GameManager.instance.coins++;
		
		yield return new WaitForSeconds(2f);
		
		Destroy(gameObject);
	}
}
