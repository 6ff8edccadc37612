/*
 * A singleton that binds up to four controllers to player slots and joins or respawns players on
 * any button press. It also shows scores and join prompts and frames the camera. Callers grow a
 * bounds box with AddView. LateUpdate eases the orthographic camera toward that box's center and
 * size, then collapses the box to its center. Score gives a point to every active player.
 */
using UnityEngine;
using InControl;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public static GameManager instance;
    /*
        0:1P
        1:2P
        2:3P
        3:4P
    */
    public GameObject[] players;
    public Text[] scoresText;
    public GameObject[] prompts;
    /// <summary>
    /// Slot i's controller, or null until someone joins that slot.
    /// </summary>
    private InputDevice[] device;
    private int[] scores;
    private Bounds view;
    private float camSpeed;
    private float camOverview;
    private int activePlayerCount;

    void Start() {
        if (instance) {
            // Only the previous component is destroyed, not its GameObject.
            Destroy(instance);
        }
        instance = this;
        device = new InputDevice[4];
        scores = new int[4];
        view = new Bounds();
        camSpeed = 0.05f;
        camOverview = 1.5f;
        Cursor.visible = false;
    }

    void Update() {
        InputDevice tempdevice = InputManager.ActiveDevice;
        //ボタンが押されており...
        if (tempdevice.AnyButton.WasPressed) {
            // Slots fill lowest first, so a known controller matches its own slot before any empty
            // one, and a new controller claims the first free slot. When all four are taken, a new
            // controller does nothing. players needs at least four entries.
            for (int i = 0; i < device.Length; i++) {
                //その追うボタンがその他のコントローラーと同じ場合
                if (device[i] == tempdevice) {
                    //もしアクティブじゃない（死んでいる）なら...
                    if (!players[i].activeSelf) {
                        //ポジションをリスポン位置に移動させ...
                        players[i].SetActive(true);
                        players[i].transform.position = players[i].GetComponent<PlayerManager>().startPos;
                    }
                    break;
                } else if (device[i] == null) { //コントローラーをまだ持っていない準備中の人ならば。
                    //そのコントローラーの所有権を得、ポジションをリスポン位置に移動させ...
                    device[i] = tempdevice;
                    players[i].SetActive(true);
                    players[i].transform.position = players[i].GetComponent<PlayerManager>().startPos;
                    break;
                }
            }
        }
        activePlayerCount = 0;
        // scoresText and prompts must be at least as long as players.
        for (int i = 0; i < players.Length; i++) {
            scoresText[i].text = scores[i].ToString();
            // A prompt is toggled only when it matches the player's state, so it shows exactly
            // while the player is inactive.
            if (players[i].activeSelf == prompts[i].activeSelf) {
                prompts[i].SetActive(!players[i].activeSelf);
            }
            if (players[i].activeSelf) {
                activePlayerCount++;
            }
        }
    }

    private void LateUpdate() {
        // Fresh zero velocities each call mean SmoothDamp carries no momentum between frames.
        Vector3 refVel1 = new Vector3();
        Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, new Vector3(view.center.x, view.center.y, Camera.main.transform.position.z), ref refVel1, camSpeed);
        float refVel2 = 0f;
        // Size follows the larger half-extent times 1.5, clamped to 4–10. For example, extents of
        // (5, 2) give max(7.5, 3) = 7.5.
        Camera.main.orthographicSize = Mathf.SmoothDamp(Camera.main.orthographicSize, Mathf.Clamp(Mathf.Max(view.extents.x * camOverview, view.extents.y * camOverview), 4f, 10f), ref refVel2, camSpeed);
        // Collapsing the box to its center means the next frame's AddView calls grow it again from
        // there.
        view.SetMinMax(view.center, view.center);
    }

    public void Score() {
        for (int i = 0; i < players.Length; i++) {
            if (players[i].activeSelf == true) {
                scores[i]++;
            }
        }
    }

    public InputDevice Device(int val) {
        // Returns null for a slot with no controller, and val must be 0–3.
        return device[val];
    }

    public void AddView(Vector3 pos) {
        view.Encapsulate(pos);
    }

    public int CountPlayers() {
        return activePlayerCount;
    }
}
