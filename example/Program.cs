// The start: builds the editor's scene, plays it as players would and prints what each script did.
using System;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.UI;

public class Program {
    public static GameManager manager;
    public static wobbler title;
    public static Flamethrower thrower;
    public static GameObject hazard;
    public static DeathScream scream;
    public static DestroyEmitter emitter;

    /// <summary>
    /// Wires the whole scene by hand: a main camera, the GameManager with four player slots, the
    /// title, a flamethrower with its flame template, a hazard, a death scream and a particle
    /// emitter.
    /// </summary>
    public static void Build() {
        // Scene.objects is static and outlives each call, so every build starts from an empty
        // scene; the tests rely on this by calling Build before each test.
        Scene.objects.Clear();
        new GameObject { tag = "MainCamera" }.AddComponent<Camera>();
        manager = new GameObject().AddComponent<GameManager>();
        manager.players = new GameObject[4];
        manager.scoresText = new Text[4];
        manager.prompts = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            GameObject player = manager.players[i] = new GameObject { tag = "Player" };
            // Start positions step by 4 from -6: slot 0 at (-6, 1), slot 1 at (-2, 1), slot 2 at
            // (2, 1) and slot 3 at (6, 1).
            player.AddComponent<PlayerManager>().startPos = new Vector3(i * 4 - 6, 1);
            player.AddComponent<Collider2D>();
            // Players start inactive, out of play, and Scene skips inactive objects, so they get
            // no Start or Update until they are activated.
            player.SetActive(false);
            manager.scoresText[i] = new GameObject().AddComponent<Text>();
            manager.prompts[i] = new GameObject();
        }
        title = new GameObject().AddComponent<wobbler>();

        thrower = new GameObject().AddComponent<Flamethrower>();
        thrower.transform.position = new Vector3(0, -3);
        thrower.skeleton = thrower.gameObject.AddComponent<SkeletonRenderer>();
        // The stub renderer holds bones only as set here, so this bone stays at (2, 4), turned 90
        // degrees, for the whole run.
        thrower.skeleton.bones["hotspot"] = new Spine.Bone { worldX = 2, worldY = 4, rotation = 90 };
        Animator anim = thrower.gameObject.AddComponent<Animator>();
        anim.state = "idle";
        // Only one transition is defined: the change trigger takes idle to main, and in main the
        // trigger leaves the state as it is.
        anim.transitions[("idle", "change")] = "main";
        thrower.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 3 };
        thrower.delay = 0.1f;
        thrower.strength = 5;
        thrower.jitter = 0.5f;
        thrower.flame = new GameObject();
        // The constructor put the flame in the scene; taking it out keeps the template from ever
        // getting Start or Update, so only copies made by Instantiate, which adds them back, take
        // part in frames.
        Scene.objects.Remove(thrower.flame);
        thrower.flame.AddComponent<SpriteRenderer>();
        thrower.flame.AddComponent<Rigidbody2D>();
        thrower.flame.AddComponent<Flame>().endCol = new Color(1, 1, 1);

        hazard = new GameObject();
        hazard.AddComponent<Hazard>();
        scream = new GameObject().AddComponent<DeathScream>();
        scream.gameObject.AddComponent<AudioSource>();
        scream.clips = new[] { new AudioClip { length = 0.5f }, new AudioClip { length = 1 } };
        emitter = new GameObject().AddComponent<DestroyEmitter>();
        // At 1/60 s a frame, 0.5 s of particles lasts 30 frames.
        emitter.gameObject.AddComponent<ParticleSystem>().duration = 0.5f;
    }

    /// <summary>
    /// Every frame steps a fixed 1/60 s, so a frame count maps straight to time: 60 frames are one
    /// second.
    /// </summary>
    public static void Frames(int count) {
        for (int i = 0; i < count; i++) {
            Scene.Frame(1 / 60f);
        }
    }

    /// <summary>
    /// Makes the pad the active device and holds its press for exactly one frame, so code reading
    /// WasPressed sees one fresh press; the pad stays the active device afterwards.
    /// </summary>
    public static void Press(InputDevice pad) {
        InputManager.ActiveDevice = pad;
        pad.AnyButton.WasPressed = true;
        Frames(1);
        pad.AnyButton.WasPressed = false;
    }

    public static void Main() {
        Build();
        // 90 frames are 1.5 s, longer than either scream clip (at most 1 s) and the 0.5 s of
        // particles, so both objects should be gone by the prints below.
        Frames(90);
        Console.WriteLine($"title, nobody in play: scale {title.transform.localScale}");
        Console.WriteLine($"DeathScream gone after its clip: {!scream}");
        Console.WriteLine($"DestroyEmitter gone after its particles: {!emitter}");
        InputDevice pad = new InputDevice();
        // Two distinct pads press one after the other.
        Press(pad);
        Press(new InputDevice());
        Frames(60);
        GameObject first = manager.players[0];
        Console.WriteLine($"camera at {Camera.main.transform.position}, size {Camera.main.orthographicSize:0.00}");
        // The stub runs no physics, so the contact is delivered by hand as the message a collision
        // would send.
        hazard.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = first });
        manager.Score();
        Frames(1);
        Console.WriteLine($"hazard: 1P active {first.activeSelf}, prompt {manager.prompts[0].activeSelf}");
        Console.WriteLine($"scores {string.Join(" ", manager.scoresText.Select(t => t.text))}, in play {manager.CountPlayers()}");
        Press(pad);
        Console.WriteLine($"join, respawn: 1P {first.activeSelf} at {first.transform.position}");
        Console.WriteLine($"title, in play: scale {title.transform.localScale}");
        thrower.gameObject.SendMessage("OnTriggerEnter2D", first.GetComponent<Collider2D>());
        Frames(30);
        // The implicit bool of Object skips objects without a Flame (null) as well as flames
        // already destroyed.
        Flame flame = Scene.objects.Select(o => o.GetComponent<Flame>()).First(f => f);
        Console.WriteLine($"flamethrower: sound {thrower.GetComponent<AudioSource>().isPlaying}, flame at {flame.transform.position}");
        Console.WriteLine($"flame: scale {flame.transform.localScale.x:0.00}, green {flame.GetComponent<SpriteRenderer>().color.g:0.00}");
    }
}
