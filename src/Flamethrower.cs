/*
 * While the linked Spine skeleton's animator is in its main state, this plays its audio and spawns
 * flame objects every delay seconds at the hotspot bone, launched along that bone's direction. In
 * any other state the audio pauses. A player entering the trigger while the state is idle sets the
 * change trigger.
 */
using UnityEngine;

public class Flamethrower : MonoBehaviour {
    public SkeletonRenderer skeleton;
    public GameObject flame;
    public float delay;
    public float strength;
    public float jitter;

    private Spine.Bone hotspot;
    private Animator anim;
    private AudioSource aud;
    private float time = 0;

    void Start() {
        hotspot = SpineBone.GetBone("hotspot", skeleton);
        anim = skeleton.GetComponent<Animator>();
        aud = GetComponent<AudioSource>();
    }

    void Update() {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("main")) {
            if (!aud.isPlaying) {
                aud.Play();
            }
            time += Time.deltaTime;
            if (time >= delay) {
                // Reset to zero rather than subtracting delay, so leftover time is dropped.
                time = 0;
                GameObject fire = Instantiate(flame);
                // Bone world coordinates are halved before TransformPoint maps them into scene
                // space.
                fire.transform.position = transform.TransformPoint(new Vector3(hotspot.worldX * 0.5f, hotspot.worldY * 0.5f));
                Rigidbody2D rb = fire.GetComponent<Rigidbody2D>();
                // Launch angle adds this object's z rotation to the bone's rotation, both in
                // radians.
                float dir = this.transform.rotation.eulerAngles.z * Mathf.Deg2Rad + hotspot.rotation * Mathf.Deg2Rad;
                // Each velocity axis is scaled by local scale, so a negative x scale mirrors the
                // stream; jitter adds a random offset of up to jitter in length.
                rb.velocity = new Vector2(Mathf.Cos(dir) * strength * transform.localScale.x, Mathf.Sin(dir) * strength * transform.localScale.y) + Random.insideUnitCircle * jitter;
            }
        } else {
            if (aud.isPlaying) {
                aud.Pause();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            // The trigger is set only from idle, not while another state is current.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
                anim.SetTrigger("change");
            }
        }
    }
}
