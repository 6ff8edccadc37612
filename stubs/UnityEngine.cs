// Stand-in for the Unity engine, not the engine: the members that src/ and the start call, and
// Scene, which runs frames. No physics or rendering: the scene's code sends the contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
    internal bool destroyed;

    public static implicit operator bool(Object o) => o is not null && !o.destroyed;

    // Takes effect at the frame's end.
    public static void Destroy(Object o) {
        Scene.doomed.Add(o);
    }

    public static GameObject Instantiate(GameObject original) {
        // Components are copied field by field along with their started flag, so the copy of a
        // component that has already run Start never gets Start here, unlike Unity, which calls
        // Start on every new instance.
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        Scene.objects.Add(copy);
        return copy;
    }
}

public class GameObject : Object {
    public string tag = "Untagged";
    public bool activeSelf = true;
    internal List<Component> components = new List<Component>();

    public GameObject() {
        AddComponent<Transform>();
        Scene.objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    /// <summary>
    /// Only sets the flag: no OnEnable or OnDisable is called, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    /// <summary>
    /// When no component has the method, nothing happens, whereas Unity's SendMessage logs an error
    /// by default.
    /// </summary>
    public void SendMessage(string name, object value) {
        components.ToList().ForEach(c => c.Call(name, value));
    }
}

public class Component : Object {
    internal bool started;
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal void Call(string name, params object[] args) {
        GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class MonoBehaviour : Component {
}

public static class Scene {
    public static List<GameObject> objects = new List<GameObject>();
    internal static List<Object> doomed = new List<Object>();

    public static void Frame(float deltaTime) {
        Time.deltaTime = deltaTime;
        Each("Start");
        Each("Update");
        Each("LateUpdate");
        Each("Advance");
        foreach (Object o in doomed) {
            o.destroyed = true;
            if (o is Component c) {
                c.gameObject.components.Remove(c);
            } else {
                objects.Remove((GameObject)o);
                ((GameObject)o).components.ForEach(k => k.destroyed = true);
            }
        }
        doomed.Clear();
    }

    // On active objects; Start once, before the first Update. What a pass makes joins next frame.
    static void Each(string message) {
        foreach (GameObject o in objects.ToList()) {
            foreach (Component b in o.components.ToList()) {
                if (o.activeSelf && b.started != (message == "Start")) {
                    b.started = true;
                    b.Call(message);
                }
            }
        }
    }
}

public class Transform : Component {
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;

    public Vector3 TransformPoint(Vector3 p) {
        return position + rotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
    }
}

public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
}

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) {
        return new Vector3(Mathf.SmoothDamp(current.x, target.x, ref velocity.x, smoothTime),
            Mathf.SmoothDamp(current.y, target.y, ref velocity.y, smoothTime),
            Mathf.SmoothDamp(current.z, target.z, ref velocity.z, smoothTime));
    }

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

// 2D turns about z alone, so a rotation is kept as its Euler angles.
public struct Quaternion {
    public Vector3 eulerAngles;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

    public static Vector3 operator *(Quaternion q, Vector3 v) {
        float a = q.eulerAngles.z * Mathf.Deg2Rad;
        return new Vector3(v.x * Mathf.Cos(a) - v.y * Mathf.Sin(a), v.x * Mathf.Sin(a) + v.y * Mathf.Cos(a), v.z);
    }
}

public struct Bounds {
    public Vector3 center, extents;

    public void SetMinMax(Vector3 min, Vector3 max) {
        extents = (max - min) * 0.5f;
        center = min + extents;
    }

    public void Encapsulate(Vector3 p) {
        Vector3 min = center - extents, max = center + extents;
        SetMinMax(Each(min, p, Math.Min), Each(max, p, Math.Max));
    }

    static Vector3 Each(Vector3 a, Vector3 b, Func<float, float, float> f) => new Vector3(f(a.x, b.x), f(a.y, b.y), f(a.z, b.z));
}

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color Lerp(Color from, Color to, float t) {
        t = Mathf.Clamp(t, 0, 1);
        return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }
}

public static class Mathf {
    public const float PI = (float)Math.PI, Deg2Rad = PI / 180;

    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Max(float a, float b) => Math.Max(a, b);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

    // Eases towards the target, closing most of the gap within smoothTime.
    public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime) {
        float output = target + (current - target) * (float)Math.Exp(-4 * Time.deltaTime / smoothTime);
        velocity = (output - current) / Time.deltaTime;
        return output;
    }
}

public static class Random {
    static readonly System.Random rng = new System.Random();

    public static int Range(int min, int max) => rng.Next(min, max);
    public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);

    public static Vector2 insideUnitCircle {
        get {
            float angle = Range(0, 2 * Mathf.PI), radius = (float)Math.Sqrt(rng.NextDouble());
            return new Vector2(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle));
        }
    }
}

public static class Time {
    public static float deltaTime;
}

public static class Cursor {
    public static bool visible = true;
}

public class Camera : Component {
    public float orthographicSize = 5;

    public static Camera main => Scene.objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();
}

public class AudioClip : Object {
    public float length;
}

// Plays its clip for the clip's length in frame time; Pause keeps the place for Play.
public class AudioSource : Component {
    public AudioClip clip;
    public float time;
    public bool isPlaying;

    public void Play() => isPlaying = true;
    public void Pause() => isPlaying = false;

    void Advance() {
        if (isPlaying && (time += Time.deltaTime) >= clip.length) {
            isPlaying = false;
            time = 0;
        }
    }
}

public class ParticleSystem : Component {
    public float duration, time;
    public bool isPlaying => time < duration;

    void Advance() => time += Time.deltaTime;
}

public class SpriteRenderer : Component {
    public Color color;
}

public class Rigidbody2D : Component {
    public Vector2 velocity;
}

public class Collider2D : Component {
}

public class Collision2D {
    public GameObject gameObject;
}

// The scene fills the transitions, (state, trigger) to the next state.
public class Animator : Component {
    public string state;
    public Dictionary<(string, string), string> transitions = new Dictionary<(string, string), string>();

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = state };

    /// <summary>
    /// The transition happens at once, and a trigger with no transition from the current state is
    /// dropped, whereas Unity keeps a trigger set until a transition uses it.
    /// </summary>
    public void SetTrigger(string trigger) {
        state = transitions.GetValueOrDefault((state, trigger), state);
    }
}

public struct AnimatorStateInfo {
    internal string name;

    public bool IsName(string n) => name == n;
}
