using UnityEngine;

public class TongueManager : MonoBehaviour {
    /// <summary>
    /// Deactivates rather than destroys: an object holding both a tongue and a player must stay
    /// to respawn.
    /// </summary>
    public void Kill() {
        this.gameObject.SetActive(false);
    }
}
