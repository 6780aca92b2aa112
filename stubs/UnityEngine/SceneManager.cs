// Stand-in for the Unity engine: scene loading, and the host's scene registry and frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement;

public static class SceneManager {
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static List<GameObject> objects = new List<GameObject>();
    internal static Dictionary<GameObject, float> due = new Dictionary<GameObject, float>();
    static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();
    static string next;

    public static void LoadScene(string sceneName) => next = sceneName;

    // Loads at once, for the host; the scripts' LoadScene waits for the end of the frame.
    public static void Load(string sceneName) {
        objects.Clear();
        due.Clear();
        routines.Clear();
        touching.Clear();
        scenes[sceneName]();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
        if (routine.MoveNext())
            routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    public static void RunFrame(float length, params string[] held) {
        Input.held = new HashSet<string>(held);
        Time.deltaTime = length * Time.timeScale;
        Time.time += Time.deltaTime;
        var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var s in scripts.Where(s => !s.started)) {
            s.started = true;
            Send(s, "Start");
        }
        if (Time.timeScale > 0) {
            foreach (var s in scripts) Send(s, "FixedUpdate");
            // FixedUpdate and the move by velocity run once per frame with that frame's deltaTime,
            // unlike Unity, whose fixed step may run zero or several times in a frame.
            foreach (var rb in objects.Select(o => o.GetComponent<Rigidbody>()).Where(rb => rb != null))
                rb.position += rb.velocity * Time.deltaTime;
            // Any two overlapping colliders get OnTriggerEnter, with no trigger flag or Rigidbody
            // needed, unlike Unity. The boxes stay axis-aligned whatever the rotation.
            var colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Except(touching)) Touch(a, b, "OnTriggerEnter");
            foreach (var (a, b) in touching.Except(now))
                if (objects.Contains(a.gameObject) && objects.Contains(b.gameObject)) Touch(a, b, "OnTriggerExit");
            touching = now;
        }
        foreach (var s in scripts) Send(s, "Update");
        foreach (var r in routines.Where(r => r.wake <= Time.time).ToList()) {
            routines.Remove(r);
            if (objects.Contains(r.owner.gameObject)) Resume(r.owner, r.routine);
        }
        foreach (var o in due.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList()) {
            due.Remove(o);
            objects.Remove(o);
        }
        Input.last = Input.held;
        if (next != null) Load(next);
        next = null;
    }

    static bool Overlap(Collider a, Collider b) {
        Vector3 p = a.transform.position, q = b.transform.position;
        return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y
            && Math.Abs(p.z - q.z) * 2 < a.size.z + b.size.z;
    }

    static void Touch(Collider a, Collider b, string message) {
        foreach (var s in a.gameObject.components.OfType<MonoBehaviour>()) Send(s, message, b);
        foreach (var s in b.gameObject.components.OfType<MonoBehaviour>()) Send(s, message, a);
    }

    // Messages are found by name, private methods included.
    static void Send(MonoBehaviour script, string message, params object[] args) =>
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(script, args);
}
