using UnityEngine;

public class PlayerManager : MonoBehaviour {
    public Vector3 startPos;

    void Update() {
        // Only an active player updates, so the camera frames the players in play.
        GameManager.instance.AddView(transform.position);
    }

    /// <summary>
    /// Deactivates rather than destroys, so the player's controller can respawn it.
    /// </summary>
    public void Kill() {
        this.gameObject.SetActive(false);
    }
}
