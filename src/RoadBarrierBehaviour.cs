/*
 * When the object named "player" hits the barrier, the car is pushed two tracks away from the
 * barrier's side. It then gets a 0.5 bump and 0.1 damage.
 */
using UnityEngine;

public class RoadBarrierBehaviour : MonoBehaviour {
    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.name == "player") {
            // The offset is barrier x minus car x. Below -0.2, the barrier is to the left and the
            // car moves +1 twice. Above 0.2, it moves -1 twice. Within ±0.2 there is no track
            // change, but the bump and damage still apply.
            if (transform.position.x - GameManager.instance.playerCarBehaviour.transform.position.x < -0.2f) {
                GameManager.instance.playerCarBehaviour.ChangeTrack(1, false);
                GameManager.instance.playerCarBehaviour.ChangeTrack(1, false);
            } else if(transform.position.x - GameManager.instance.playerCarBehaviour.transform.position.x > 0.2f) {
                GameManager.instance.playerCarBehaviour.ChangeTrack(-1, false);
                GameManager.instance.playerCarBehaviour.ChangeTrack(-1, false);
            }
            GameManager.instance.playerCarBehaviour.BangedOnSomething(0.5f);
            GameManager.instance.DamagePlayer(0.1f, true);
        }
    }
}
