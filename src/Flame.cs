/*
 * Grows a flame sprite every frame from scale 0.1, tints it, and destroys it past scale 1.
 */
using UnityEngine;

public class Flame : MonoBehaviour {
    public Color startCol;
    public Color endCol;
    private SpriteRenderer sr;
    private float scale = 0.1f;

    void Start() {
        sr = GetComponent<SpriteRenderer>();
    }

    void Update() {
        scale += 0.02f;
        this.transform.localScale = new Vector2(scale, scale);
        if (scale > 1f) {
            Destroy(this.gameObject);
        }
        // Scale also drives the color blend, so the tint nears endCol as the flame dies.
        sr.color = Color.Lerp(startCol, endCol, scale);
    }
}
