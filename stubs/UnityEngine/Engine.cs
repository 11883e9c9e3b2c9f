// Stand-in for the Unity engine's player loop. The host (example/ and the tests) loads a scene and runs frames
// in simulated time; each frame moves the bodies, sends trigger messages, calls Start and Update, resumes
// coroutines, destroys what is due and reloads the scene when the game asked for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 1 / 60f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, bool bound, float at)> routines = new List<(MonoBehaviour, IEnumerator, bool, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Action loader;
        internal static bool reload;

        // destroys the scene's objects, then builds the scene and enables it
        public static void Load(Action build)
        {
            foreach (GameObject g in scene.ToList()) g.Kill();
            scene.Clear();
            doomed.Clear();
            routines.Clear();
            (loader = build)();
            foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToList()) Enable(g);
        }

        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Rigidbody2D body in Live<Rigidbody2D>()) body.Step();
            Triggers();
            foreach (Behaviour b in Live<Behaviour>())
            {
                if (!b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
                Send(b, "Update");
            }
            var due = routines.FindAll(r => r.at <= Time.time);
            routines.RemoveAll(due.Contains);
            foreach (var r in due)
                if (r.owner && (!r.bound || r.owner.gameObject.activeInHierarchy)) Resume(r.owner, r.routine, r.bound);
            foreach (var d in doomed.FindAll(d => d.at <= Time.time))
            {
                doomed.Remove(d);
                d.obj.Kill();
            }
            scene.RemoveAll(g => !g);
            Input.last = new HashSet<KeyCode>(Input.held);
            if (reload)
            {
                reload = false;
                Load(loader);
            }
        }

        static List<T> Live<T>() => scene.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static void Triggers()
        {
            List<Collider2D> colliders = Live<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        internal static void Enable(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                if (b.enabled) Send(b, "OnEnable");
            foreach (Transform child in g.transform.children.ToList()) Enable(child.gameObject);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine, bool bound)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, bound, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        // calls a script's message by name, private ones included; an exception in it is not swallowed
        internal static void Send(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Send(GameObject g, string message, params object[] args)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Send(b, message, args);
        }
    }
}
