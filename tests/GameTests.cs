/*
 * Checks the game's scripts against the stub engine through Program's helpers: the constructor
 * rebuilds the scene with Build before each test, Press and Frames drive it, and the asserts read
 * the objects Program keeps in static fields. Timings count frames at the fixed 1/60 s step, so a
 * test's numbers are seconds times 60. Contacts reach the scripts as sent messages, since the stub
 * runs no physics.
 */
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;
using static Program;

// The scene is shared static state: one test at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    static GameManager gm => manager;

    public GameTests() {
        Build();
    }

    [Fact]
    public void JoinClaimsSlotsInOrderAndRespawnsOnlyTheDead() {
        InputDevice pad = new InputDevice();
        // The first pad takes slot 0, so the second pad lands in slot 1.
        Press(new InputDevice());
        Press(pad);
        Assert.Same(pad, gm.Device(1));
        gm.players[1].transform.position = new Vector3(5, 5);
        // A pad whose player is alive presses again: the player keeps its moved position and no
        // further slot is claimed.
        Press(pad);
        Assert.Equal(new Vector3(5, 5), gm.players[1].transform.position);
        Assert.Null(gm.Device(2));
        gm.players[1].SetActive(false);
        Press(pad);
        Assert.True(gm.players[1].activeSelf);
        // Respawn uses slot 1's start position from Build, 1 * 4 - 6 = -2.
        Assert.Equal(new Vector3(-2, 1), gm.players[1].transform.position);
    }

    [Fact]
    public void ScoreboardAndPromptsFollowPlayersInPlay() {
        Press(new InputDevice());
        gm.Score();
        Frames(1);
        // With only slot 0 in play, one Score credits slot 0 alone; the prompts of the three empty
        // slots stay shown.
        Assert.Equal(new[] { "1", "0", "0", "0" }, gm.scoresText.Select(t => t.text));
        Assert.Equal(new[] { false, true, true, true }, gm.prompts.Select(p => p.activeSelf));
        Assert.Equal(1, gm.CountPlayers());
    }

    [Fact]
    public void CameraFramesThePlayersInPlay() {
        for (int i = 0; i < 4; i++) {
            Press(new InputDevice());
        }
        Frames(60);
        // Players start at x -6, -2, 2 and 6, symmetric about 0, so the camera framing all four
        // centres at x 0.
        Assert.Equal(0, Camera.main.transform.position.x, 2);
        Assert.Equal(9, Camera.main.orthographicSize, 2);
    }

    [Fact]
    public void FlamethrowerSwitchesOnPlayersFromIdleAndFiresOnlyInMain() {
        Animator anim = thrower.GetComponent<Animator>();
        AudioSource sound = thrower.GetComponent<AudioSource>();
        Collider2D player = gm.players[0].GetComponent<Collider2D>();
        Frames(1);
        // A collider on a fresh object belongs to no player and leaves the thrower idle.
        thrower.gameObject.SendMessage("OnTriggerEnter2D", new GameObject().AddComponent<Collider2D>());
        Assert.Equal("idle", anim.state);
        thrower.gameObject.SendMessage("OnTriggerEnter2D", player);
        // Once a way back from main exists, the next contact would return the state to idle if the
        // thrower triggered outside idle; the flame checked below shows it stayed in main.
        anim.transitions[("main", "change")] = "idle";
        thrower.gameObject.SendMessage("OnTriggerEnter2D", player);
        Frames(7);
        // Single fails unless exactly one live flame exists.
        Flame flame = Scene.objects.Select(o => o.GetComponent<Flame>()).Single(f => f);
        Assert.Equal(new Vector3(1, -1), flame.transform.position);
        Vector2 velocity = flame.GetComponent<Rigidbody2D>().velocity;
        // The bounds are the strength 5 and jitter 0.5 that Build gives the thrower.
        Assert.InRange(velocity.x, -0.5f, 0.5f);
        Assert.InRange(velocity.y, 4.5f, 5.5f);
        Assert.True(sound.isPlaying);
        anim.state = "idle";
        Frames(1);
        Assert.False(sound.isPlaying);
        // Pausing keeps the clip's place instead of rewinding it.
        Assert.NotEqual(0, sound.time);
    }

    [Fact]
    public void FlameGrowsFadesAndGoes() {
        GameObject fire = Object.Instantiate(thrower.flame);
        Frames(20);
        Assert.Equal(0.5f, fire.transform.localScale.x, 3);
        Assert.Equal(0.5f, fire.GetComponent<SpriteRenderer>().color.g, 3);
        Frames(24);
        // Still alive after 44 frames and gone by 46; a destroy applies at the end of the frame
        // that asks for it, so the bool turns false only then.
        Assert.True(fire);
        Frames(2);
        Assert.False(fire);
    }

    [Fact]
    public void HazardKillsPlayersAndTonguesOnly() {
        InputDevice pad = new InputDevice();
        Press(pad);
        GameObject tongue = new GameObject(), other = new GameObject();
        tongue.AddComponent<TongueManager>();
        hazard.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = gm.players[0] });
        hazard.SendMessage("OnTriggerEnter2D", tongue.AddComponent<Collider2D>());
        hazard.SendMessage("OnTriggerEnter2D", other.AddComponent<Collider2D>());
        Assert.False(tongue.activeSelf);
        Assert.True(other.activeSelf);
        Frames(1);
        Assert.True(gm.prompts[0].activeSelf);
        Press(pad);
        Assert.True(gm.players[0].activeSelf);
    }

    [Fact]
    public void DeathScreamPlaysOneClipThenGoes() {
        // The clip is read only after one frame has run Start.
        Frames(1);
        AudioClip clip = scream.GetComponent<AudioSource>().clip;
        Assert.Contains(clip, scream.clips);
        // Stops 2 frames short of the clip's end, 28 frames for the 0.5 s clip or 58 for the 1 s
        // one, and 4 more frames carry it past the end.
        Frames((int)(clip.length * 60) - 2);
        Assert.True(scream);
        Frames(4);
        Assert.False(scream);
    }

    [Fact]
    public void EmitterGoesWhenItsParticlesStop() {
        // 29 frames fall just short of the 30-frame duration of 0.5 s; 3 more pass it with a
        // margin for rounding in the summed time.
        Frames(29);
        Assert.True(emitter);
        Frames(3);
        Assert.False(emitter);
    }

    [Fact]
    public void TitleShowsOnlyWhileNobodyPlays() {
        Frames(60);
        Assert.InRange(title.transform.localScale.x, 0.98f, 1.02f);
        Press(new InputDevice());
        Frames(60);
        // Once someone is in play, the title reaches scale 0 within a second.
        Assert.Equal(0, title.transform.localScale.x);
    }
}
