/*
 * Shows the object at full size while the game manager counts no players and shrinks it to nothing
 * once any player is counted, with a small random wobble in scale and z rotation. Start rolls each
 * instance's amplitudes, phases and speeds once, and Update applies them to a running timer each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class wobbler : MonoBehaviour {

    private float counter;
    private float baseScl;
    private float xsclSize;
    private float xsclOffset;
    private float xsclSpeed;
    private float ysclSize;
    private float ysclOffset;
    private float ysclSpeed;
    private float angSize;
    private float angOffset;
    private float angSpeed;

    void Start () {
        // A negative start delays the grow-in: at 2 per second, -0.3 stays clamped to 0 for 0.15
        // s.
        baseScl = Random.Range(-0.5f, 0);
        xsclSize = Random.Range(0.01f, 0.015f);
        xsclOffset = Random.Range(0f, Mathf.PI * 2);
        xsclSpeed = Random.Range(6f, 10f);
        ysclSize = Random.Range(0.01f, 0.015f);
        ysclOffset = Random.Range(0f, Mathf.PI * 2);
        ysclSpeed = Random.Range(6f, 10f);
        angSize = Random.Range(0.5f, 1.5f);
        angOffset = Random.Range(0f, Mathf.PI * 2);
        angSpeed = Random.Range(6f, 10f);
    }

    // Update is called once per frame
    void Update () {
        counter += Time.deltaTime;

        if (GameManager.instance.CountPlayers() < 1) {
            if (baseScl < 1) {
                baseScl += Time.deltaTime * 2;
            } else {
                // Any value above 1 still clamps to full size, so shrinking waits up to 0.25 s
                // first.
                baseScl = Random.Range(1f, 1.5f);
            }
        } else {
             if(baseScl > 0) {
                baseScl -= Time.deltaTime * 2;
            } else {
                // Below zero still clamps to 0, so the next grow-in starts after a random delay.
                baseScl = Random.Range(-0.5f, -0f);
            }
        }

        float c = Mathf.Clamp(baseScl, 0, 1);
        // Scale wobbles at most 1.5 percent around 1.
        float x = 1 + Mathf.Sin((counter + xsclOffset) * xsclSpeed) * xsclSize;
        float y = 1 + Mathf.Sin((counter + ysclOffset) * ysclSpeed) * ysclSize;

        transform.localScale = new Vector3(x * c, y * c, 1);

        // Angle is in degrees, at most 1.5 either way.
        float e = Mathf.Sin((counter + angOffset) * angSpeed) * angSize;

        transform.rotation = Quaternion.Euler(0, 0, e);
    }
}
