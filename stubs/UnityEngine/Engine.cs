// Stand-in for the Unity engine: the frame loop that the host (the example, the tests) runs, and what it can read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The scene's objects, in the order they were made; scripts run in this order.
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();

        // What happened since the host last cleared them: clips started, labels and textures drawn.
        public static readonly List<string> sounds = new List<string>();
        public static readonly List<string> drawn = new List<string>();

        // Called with a level's name when Application.LoadLevel has emptied the scene; the host builds the level.
        public static Action<string> levelLoader;
        public static bool quit { get { return Application.quitting; } }

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Empties the scene and the engine's state, as at a fresh start of the program.
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            sounds.Clear();
            drawn.Clear();
            touching.Clear();
            coroutines.Clear();
            Input.heldKeys.Clear();
            Input.touchPoints.Clear();
            Input.mouseHeld = false;
            Input.NextFrame();
            Input.EndFrame();
            Time.time = 0;
            Time.frameCount = 0;
            Application.levelToLoad = null;
            Application.loadedLevelName = null;
            Application.quitting = false;
        }

        // Calls a script's message by name, private ones included, with the value where the method takes one.
        internal static bool Call(Component target, string name, object value = null)
        {
            MethodInfo m;
            if (!methods.TryGetValue((target.GetType(), name), out m))
            {
                for (Type t = target.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(target.GetType(), name)] = m;
            }
            if (m == null) return false;
            object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            if (result is IEnumerator routine) Resume((MonoBehaviour)target, routine);
            return true;
        }

        // Runs a coroutine to its next yield; WaitForSeconds puts off the rest, anything else to the next frame.
        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            coroutines.Add((owner, routine, Time.time + (wait == null ? 0 : wait.seconds)));
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return objects.SelectMany(o => o.components.OfType<Collider>());
        }

        static void Send(string message, Func<GameObject, bool> where = null)
        {
            foreach (GameObject o in objects.ToArray())
                if (where == null || where(o))
                    foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                        if (b.enabled && b.started) Call(b, message);
        }

        // One frame: input, Start, physics (bodies and triggers), Update, coroutines, animation, LateUpdate,
        // OnPreCull on cameras, OnGUI once per event, then destroyed objects leave and a level loads.
        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Input.NextFrame();

            foreach (MonoBehaviour b in objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }

            foreach (Rigidbody body in objects.SelectMany(o => o.components.OfType<Rigidbody>()))
                body.transform.position += body.velocity * Time.deltaTime;
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Collider[] colliders = Colliders().ToArray();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider other in colliders)
                    if (other.gameObject != trigger.gameObject && (trigger.transform.position - other.transform.position).magnitude < trigger.radius + other.radius)
                    {
                        now.Add((trigger, other));
                        if (touching.Contains((trigger, other))) continue;
                        Enter(trigger.gameObject, other);
                        Enter(other.gameObject, trigger);
                    }
            touching = now;

            Send("Update");

            float time = Time.time;
            foreach (var c in coroutines.ToArray())
                if (c.resumeAt <= time && !destroyed.Contains(c.owner.gameObject))
                {
                    coroutines.Remove(c);
                    Resume(c.owner, c.routine);
                }

            foreach (Animation a in objects.SelectMany(o => o.components.OfType<Animation>()))
                a.Advance(Time.deltaTime);

            Send("LateUpdate");
            Send("OnPreCull", o => o.GetComponent<Camera>() != null);

            List<Event> events = Input.keysDown.Select(k => new Event { type = EventType.KeyDown, keyCode = Input.KeyOf(k) })
                .Concat(Input.keysUp.Select(k => new Event { type = EventType.KeyUp, keyCode = Input.KeyOf(k) })).ToList();
            events.Add(new Event { type = EventType.Repaint });
            foreach (Event e in events)
            {
                Event.current = e;
                Send("OnGUI");
            }
            Input.EndFrame();

            objects.RemoveAll(destroyed.Contains);
            coroutines.RemoveAll(c => destroyed.Contains(c.owner.gameObject));
            destroyed.Clear();

            string level = Application.levelToLoad;
            if (level == null) return;
            Application.levelToLoad = null;
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            Application.loadedLevelName = level;
            if (levelLoader != null) levelLoader(level);
        }

        static void Enter(GameObject target, Collider other)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
                Call(b, "OnTriggerEnter", other);
        }
    }
}
