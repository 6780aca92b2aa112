// Stand-in for the Unity engine: the types and members that the scripts call, and the host's AddComponent.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion {
    internal System.Numerics.Quaternion q;
    public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };
    // Degrees, applied about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) {
        const float rad = System.MathF.PI / 180;
        return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
    }
}

public static class Mathf {
    public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
}

public static class Random {
    static System.Random dice = new System.Random();
    public static void InitState(int seed) => dice = new System.Random(seed);
    /// <summary>
    /// NextDouble is below 1, so max is never returned, unlike Unity's float Range, which includes
    /// max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)dice.NextDouble() * (max - min);
    public static Vector3 insideUnitSphere {
        get {
            while (true) {
                var v = new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1));
                if (v.x * v.x + v.y * v.y + v.z * v.z <= 1) return v;
            }
        }
    }
}

public static class Debug {
    public static void Log(object message) => System.Console.Error.WriteLine(message);
}

public static class Time {
    public static float time, deltaTime, timeScale = 1;
}

public enum KeyCode { R, Space, P, O }

public static class Input {
    internal static ISet<string> held = new HashSet<string>(), last = held;
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key.ToString()) && !last.Contains(key.ToString());
    /// <summary>
    /// The value jumps straight to -1, 0 or 1, unlike Unity, which smooths keyboard axes over time.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Horizontal" ? Axis("Right", "Left") : Axis("Up", "Down");
    static float Axis(string plus, string minus) => (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
}

public class Object {
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var copy = new GameObject(original.tag);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var c in original.components) copy.Add(c.Copy());
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0) => SceneManager.due[obj] = Time.time + t;
}

public class GameObject : Object {
    public string tag;
    public Transform transform = new Transform();
    internal List<Component> components = new List<Component>();

    // A prefab is a template: it neither runs nor is found.
    public GameObject(string tag, bool prefab = false) {
        // The string given here becomes the tag, whereas Unity's constructor takes a name.
        // FindWithTag and CompareTag match against it.
        this.tag = tag;
        if (!prefab) SceneManager.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component c) {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    public static GameObject FindWithTag(string tag) => SceneManager.objects.Find(o => o.tag == tag);
}

public class Component : Object {
    internal bool started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Copy() {
        var c = (Component)MemberwiseClone();
        c.started = false;
        return c;
    }
}

public class Transform {
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public Vector3 forward {
        get {
            var f = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitZ, rotation.q);
            return new Vector3(f.X, f.Y, f.Z);
        }
    }

    public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.q *= Quaternion.Euler(xAngle, yAngle, zAngle).q;
}

public class Rigidbody : Component {
    public Vector3 velocity, angularVelocity;
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
}

// A box of this size, centred on its object.
public class Collider : Component {
    public Vector3 size = new Vector3(1, 1, 1);
}

public class MonoBehaviour : Component {
    public void StartCoroutine(IEnumerator routine) => SceneManager.Resume(this, routine);
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
