/*
 * Kills any tongue or player that touches this object, whether by solid collision or by trigger.
 * An object carrying both components gets both Kill calls.
 */
using UnityEngine;

public class Hazard : MonoBehaviour {
    void OnCollisionEnter2D(Collision2D col) {
        TongueManager tongue = col.gameObject.GetComponent<TongueManager>();
        // A missing component tests as false, so only present ones are killed.
        if (tongue) {
            tongue.Kill();
        }
        PlayerManager player = col.gameObject.GetComponent<PlayerManager>();
        if (player) {
            player.Kill();
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        TongueManager tongue = col.gameObject.GetComponent<TongueManager>();
        if (tongue) {
            tongue.Kill();
        }
        PlayerManager player = col.gameObject.GetComponent<PlayerManager>();
        if (player) {
            player.Kill();
        }
    }
}
