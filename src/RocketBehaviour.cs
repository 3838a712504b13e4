/*
 * Moves a rocket along its negative forward axis each physics step and destroys it after 2.5
 * seconds if it hits nothing. A hostile rocket explodes only on the player and deals 0.25 damage.
 * A friendly rocket explodes on anything else and destroys what it hits. An explosion plays the
 * "boom" child particles, hides the rocket and stops it, then destroys it 4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class RocketBehaviour : MonoBehaviour {
    public float speed = 10.0f;
    public bool hostile;

    void Start() {
        
        // The coroutine is started by name so that Blow can stop it with StopCoroutine("Die").
        StartCoroutine("Die");
    }

    IEnumerator Die() {
        yield return new WaitForSeconds(2.5f);
        Destroy(gameObject);
    }

    void OnDisable() {
        StopAllCoroutines();
    }

    void FixedUpdate() {
        // Subtracting transform.forward makes the rocket travel backwards relative to its own
        // transform.
        rigidbody.MovePosition(rigidbody.position - transform.forward * speed * Time.fixedDeltaTime);
    }

    void OnCollisionEnter(Collision collision) {
        if (hostile) {
            if(collision.gameObject.name == "player") {
                Blow();
                GameManager.instance.DamagePlayer(0.25f, true);
            }
        }else {
            if (collision.gameObject.name != "player") {
                Blow();
                Destroy(collision.gameObject);
            }
        }
    }
    
    void Blow() {
        StopCoroutine("Die");
        StartCoroutine("blow");
    }

    IEnumerator blow() {
        transform.FindChild("boom").particleSystem.Play();
        // Turning off the collider keeps an exploding rocket from hitting anything a second time.
        collider.enabled = false;
        speed = 0;
        GetComponent<MeshRenderer>().enabled = false;
        yield return new WaitForSeconds(4f);
        Destroy(gameObject);
    }
}
