// Stand-in for the Unity engine's player loop (not the engine itself). The game's scripts never
// call it: the host (the example, or a test) builds a scene, presses keys, says which colliders
// touch and steps frames here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Collider a, Collider b)> contacts = new List<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        static double clock, fixedClock;
        static int frame;
        internal static bool inFixedStep;

        /// <summary>The live objects of the scene, in the order they came in.</summary>
        public static GameObject[] Objects => scene.ToArray();

        /// <summary>Empties the scene, releases every key and sets the clock, time scale and scene index back.</summary>
        public static void Reset()
        {
            scene.Clear();
            coroutines.Clear();
            contacts.Clear();
            doomed.Clear();
            clock = fixedClock = 0;
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Clear();
            SceneManager.LoadScene(0);
        }

        /// <summary>An object kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            Remove(prefab);
            return prefab;
        }

        public static void Press(KeyCode key) => Input.Press(key);
        public static void Release(KeyCode key) => Input.Release(key);

        /// <summary>
        /// Two colliders begin touching: OnTriggerEnter when either is a trigger, else
        /// OnCollisionEnter, to the first one's scripts, then the second's.
        /// </summary>
        public static void Touch(Collider a, Collider b)
        {
            // Any two colliders may be set touching here. Unity sends trigger and collision
            // messages only when at least one of the pair has a Rigidbody.
            if (contacts.Any(p => Pair(p, a, b))) return;
            contacts.Add((a, b));
            if (a.isTrigger || b.isTrigger)
            {
                Send(a.gameObject, "OnTriggerEnter", b);
                Send(b.gameObject, "OnTriggerEnter", a);
            }
            else
            {
                Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
            }
        }

        public static void Part(Collider a, Collider b)
        {
            // A solid pair that parts is dropped silently in this stub, while Unity would send
            // OnCollisionExit to both.
            if (contacts.RemoveAll(p => Pair(p, a, b)) > 0 && (a.isTrigger || b.isTrigger))
            {
                Send(a.gameObject, "OnTriggerExit", b);
                Send(b.gameObject, "OnTriggerExit", a);
            }
        }

        static bool Pair((Collider a, Collider b) p, Collider a, Collider b) =>
            (ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b)) || (ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a));

        /// <summary>
        /// One frame: Start for new scripts; FixedUpdate and OnTriggerStay for each whole fixed step
        /// of scaled time; Update; coroutines; then the destroys.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            for (bool more = true; more;)
            {
                more = false;
                foreach (MonoBehaviour script in Scripts(false))
                {
                    script.started = more = true;
                    Call(script, "Start");
                }
            }
            Time.frameTime = seconds * Time.timeScale;
            clock += Time.frameTime;
            Time.time = (float)clock;
            for (fixedClock += Time.frameTime; fixedClock >= Time.fixedDeltaTime - 1e-6; fixedClock -= Time.fixedDeltaTime)
            {
                inFixedStep = true;
                foreach (MonoBehaviour script in Scripts(true)) Call(script, "FixedUpdate");
                foreach ((Collider a, Collider b) in contacts.ToArray())
                {
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Send(a.gameObject, "OnTriggerStay", b);
                    Send(b.gameObject, "OnTriggerStay", a);
                }
                inFixedStep = false;
            }
            foreach (MonoBehaviour script in Scripts(true)) Call(script, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.stopped && c.lastFrame < frame && Ready(c)) Advance(c);
            Flush();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Scripts(bool started) =>
            scene.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(s => s.enabled && s.started == started).ToList();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, System.Collections.IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == owner && c.name == name) c.stopped = true;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.routine.Current)
            {
                case WaitForSeconds _: return clock >= c.resumeAt - 1e-6;
                case WaitUntil until: return until.predicate();
                default: return true;
            }
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = frame;
            if (!c.routine.MoveNext() || c.stopped) coroutines.Remove(c);
            else if (c.routine.Current is WaitForSeconds wait) c.resumeAt = clock + wait.seconds;
        }

        static void Flush()
        {
            // Destroyed objects and their children are only marked here; no OnDisable or OnDestroy
            // is sent, as Unity would send to their scripts.
            foreach (GameObject go in doomed) Kill(go);
            doomed.Clear();
            scene.RemoveAll(go => go.destroyed);
            contacts.RemoveAll(p => p.a.destroyed || p.b.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        internal static void Add(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        internal static void Remove(GameObject go)
        {
            go.inScene = false;
            scene.Remove(go);
            foreach (Transform child in go.transform.children) Remove(child.gameObject);
        }

        internal static GameObject Find(string name) => scene.Find(go => go.name == name);

        /// <summary>Calls the method on each script of the object that has it, with the argument if it takes one.</summary>
        internal static void Send(GameObject go, string method, object arg)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = Method(script.GetType(), method, arg == null ? 0 : 1);
                m?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
            }
        }

        static void Call(MonoBehaviour script, string method) =>
            Method(script.GetType(), method, 0)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);

        static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo m))
            {
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = m;
            }
            return m;
        }
    }
}
