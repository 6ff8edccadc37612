/*
 * Destroys its object as soon as the attached particle system stops playing.
 */
using UnityEngine;

public class DestroyEmitter : MonoBehaviour {
    private ParticleSystem ps;

    void Start() {
        ps = GetComponent<ParticleSystem>();
    }

    void Update() {
        if (!ps.isPlaying) {
            Destroy(this.gameObject);
        }
    }
}
