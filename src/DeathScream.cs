/*
 * Plays one randomly chosen clip, then destroys its object once playback ends.
 */
using UnityEngine;

public class DeathScream : MonoBehaviour {
    public AudioClip[] clips;
    private AudioSource audioSource;

    void Start() {
        audioSource = GetComponent<AudioSource>();
        // Integer Random.Range excludes the maximum, so every index is valid.
        audioSource.clip = clips[Random.Range(0, clips.Length)];
        audioSource.Play();
    }

    void Update() {
        if (!audioSource.isPlaying) {
            Destroy(this.gameObject);
        }
    }
}
