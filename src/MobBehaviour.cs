/*
 * Moves a traffic car along z by its signed speed every physics step, unless the game is paused.
 * Each car registers itself in a static list between Start and OnDestroy. BeThereInTime backs a
 * car up so it will reach a chosen z after a given time. DestroyMe plays the "exp" child explosion
 * and hides the car before deleting it, and NukeMobs applies this to every car ahead of the
 * player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class MobBehaviour : MonoBehaviour {

	public float speed;
	private Vector3 position;
	
	private Vector3 targetPosition;
	private float x = 0;
	private float startTime;
	private float time;

	private Color color;
	
	/// <summary>
	/// MobManager.Awake replaces this list, so entries from a previous scene do not persist.
	/// </summary>
	public static List <GameObject> activeMobs = new List<GameObject>();

	void Start () {
		activeMobs.Add(gameObject);
	}

	void OnDestroy () {
		activeMobs.Remove(gameObject);
	}

	/// <summary>
	/// With speed 10, z 100 and time 3, the car is placed at z 70 and reaches 100 after 3 seconds.
	/// The x offset affects only the target drawn by the gizmo.
	/// </summary>
	public void BeThereInTime(float z, float time){

		color = new Color(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0.5f, 1f));
		startTime = Time.time;
		this.time = time;

		x = Random.Range(-0.2f, 0.2f);
		position = transform.position;
		targetPosition = position;
		targetPosition.z = z;
		targetPosition.x += x;
		position.z = z - speed * time;
		transform.position = position;
	}

	void OnDrawGizmos() {
		if(Time.time < startTime + time){
			Gizmos.color = color;
			Gizmos.DrawLine(transform.position + Vector3.right * x, targetPosition);
		}
	}
	
	void FixedUpdate () {
		
		if(GameManager.instance.pause){
			return;
		}
		
		position = rigidbody.position;
		position.z += speed * Time.fixedDeltaTime;
		rigidbody.MovePosition(position);
		
		// Cars more than 15 units behind the player are removed.
		if(transform.position.z < GameManager.instance.playerTransform.position.z - 15f){
			Destroy(gameObject);
		}
		
	}
	
	public void DestroyMe(float t = 0){
		StartCoroutine(DelayedDestroy(t));
	}
	
	IEnumerator DelayedDestroy(float t){
		
		yield return new WaitForSeconds(t);
		
		// Disabling the component stops the FixedUpdate movement. Renderers and colliders are
		// turned off, but the object stays for 5 seconds so the explosion and sound can finish.
		enabled = false;
		transform.FindChild("exp").particleSystem.Play();
		if(SoundManager.instance.sound){
			GetComponent<AudioSource>().Play();
		}
		
		foreach(MeshRenderer mr in transform.GetComponentsInChildren<MeshRenderer>()){
			mr.enabled = false;
		}
		
		foreach(Collider c in transform.GetComponentsInChildren<Collider>()){
			c.enabled = false;
		}
		
		yield return new WaitForSeconds(5f);
		
		Destroy(gameObject);
		
	}
	
	/// <summary>
	/// Generation is paused for the next 10 spawn slots. The delay grows with distance: a car 40
	/// units away gets 0.2 s at x &lt; 0 and 0.8 s otherwise. Removal from activeMobs happens only
	/// after the delayed Destroy, so the list is not changed during this loop.
	/// </summary>
	public static void NukeMobs()
	{
		MobManager.instance.DelayGeneration(10);

		foreach(GameObject g in activeMobs){
			
			if(g.transform.position.z > GameManager.instance.playerTransform.position.z){

				g.GetComponent<MobBehaviour>().DestroyMe(Vector3.Distance(g.transform.position,
				                                                          GameManager.instance.playerTransform.position) *
				                                         (g.transform.position.x < 0 ? 0.005f : 0.02f));
			}
		}
	}
}
