// Stand-in for the Unity engine (not Unity's code): the frame loop on a simulated clock, messages
// found by name, copies of objects, box overlaps, input, and scene loading.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float deltaTime = 0.02f;
        internal static int frame;
        internal static double now => frame * 0.02;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static string nextScene;
        static readonly List<GameObject> doomed = new List<GameObject>();
        static Dictionary<long, (BoxCollider2D a, BoxCollider2D b)> touching = new Dictionary<long, (BoxCollider2D, BoxCollider2D)>();
        static readonly HashSet<Renderer> seen = new HashSet<Renderer>();
        static readonly Dictionary<(System.Type, string), (MethodInfo, bool)> messages = new Dictionary<(System.Type, string), (MethodInfo, bool)>();
        const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A coroutine, an Invoke or a timed Destroy, due at a time on the clock.
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public GameObject target;
            public double due;
        }

        // Runs one frame with these keys held.
        public static void Step(params KeyCode[] keys)
        {
            frame++;
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            List<MonoBehaviour> fresh;
            while ((fresh = Live<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0)
            {
                fresh.ForEach(b => Call(b, "Awake", null));
                // Start is called here for disabled scripts too; Unity holds back Start until the
                // script is enabled.
                fresh.ForEach(b => { b.started = true; Call(b, "Start", null); });
            }
            Physics();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && b.started))
            {
                Call(behaviour, "Update", null);
            }
            RunRoutines();
            CheckVisibility();
            doomed.ForEach(Kill);
            doomed.Clear();
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                objects.Where(g => g.transform.parent == null && !g.keep).ToList().ForEach(Kill);
                seen.Clear();
                System.Console.WriteLine("scene: " + scene);
                scenes[scene]();
            }
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();
        }

        // Calls a message by name, found on the script's type or the nearest base type that has it.
        static void Call(MonoBehaviour behaviour, string name, object argument)
        {
            System.Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, name), out var message))
            {
                MethodInfo found = null;
                for (System.Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethod(name, declared);
                }
                message = messages[(type, name)] = (found, found?.GetParameters().Length == 1);
            }
            var (method, takesArgument) = message;
            try
            {
                method?.Invoke(behaviour, takesArgument ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                System.Console.WriteLine(e.InnerException);
            }
        }

        static void Send(GameObject target, string name, object argument)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, name, argument));
        }

        internal static void Resume(Routine routine)
        {
            bool more;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                return;
            }
            if (more)
            {
                routine.due = now + (routine.steps.Current is WaitForSecondsRealtime wait ? wait.seconds : deltaTime);
                routines.Add(routine);
            }
        }

        static void RunRoutines()
        {
            Routine[] waiting = routines.ToArray();
            routines.Clear();
            foreach (Routine routine in waiting)
            {
                // A routine keeps running while its object is inactive; Unity stops a behaviour's
                // coroutines when its object is deactivated.
                if (routine.owner?.destroyed == true)
                {
                    continue;
                }
                if (now < routine.due - 1e-5)
                {
                    routines.Add(routine);
                }
                else if (routine.steps != null)
                {
                    Resume(routine);
                }
                else if (routine.method != null)
                {
                    Call(routine.owner, routine.method, null);
                }
                else
                {
                    doomed.Add(routine.target);
                }
            }
        }

        internal static void Destroy(GameObject target, float t)
        {
            if (t > 0)
            {
                routines.Add(new Routine { target = target, due = now + t });
            }
            else
            {
                doomed.Add(target);
            }
        }

        static void Kill(GameObject target)
        {
            if (target.destroyed)
            {
                return;
            }
            // No OnDisable or OnDestroy message is sent here, unlike Unity.
            target.destroyed = true;
            target.components.ForEach(c => c.destroyed = true);
            objects.Remove(target);
            target.transform.children.ForEach(child => Kill(child.gameObject));
        }

        // Enter, stay and exit messages for overlapping boxes: trigger messages when either is a trigger.
        static void Physics()
        {
            // Any two overlapping boxes get messages, with no Rigidbody2D needed, and solid boxes
            // are never pushed apart. In Unity, one of the pair must have a Rigidbody2D, and solid
            // bodies are kept from passing through each other.
            List<BoxCollider2D> boxes = Live<BoxCollider2D>().Where(b => b.enabled).ToList();
            Vector2[] centres = boxes.Select(b => (Vector2)b.transform.position).ToArray();
            var overlaps = new Dictionary<long, (BoxCollider2D a, BoxCollider2D b)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject != b.gameObject
                        && System.Math.Abs(centres[i].x - centres[j].x) * 2 < a.size.x + b.size.x
                        && System.Math.Abs(centres[i].y - centres[j].y) * 2 < a.size.y + b.size.y)
                    {
                        overlaps[(long)System.Math.Min(a.id, b.id) << 32 | (uint)System.Math.Max(a.id, b.id)] = (a, b);
                    }
                }
            }
            foreach (var (key, pair) in touching.Where(t => !overlaps.ContainsKey(t.Key)))
            {
                Contact(pair, "Exit");
            }
            foreach (var (key, pair) in overlaps)
            {
                Contact(pair, touching.ContainsKey(key) ? "Stay" : "Enter");
            }
            touching = overlaps;
        }

        static void Contact((BoxCollider2D a, BoxCollider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self.destroyed)
                {
                    Send(self.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other : new Collision2D(other.gameObject));
                }
            }
        }

        // OnBecameInvisible when a renderer leaves the main camera's view.
        static void CheckVisibility()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            Vector3 centre = camera.transform.position;
            foreach (Renderer renderer in Live<Renderer>())
            {
                Vector3 p = renderer.transform.position;
                // Only the renderer's position is tested, against the main camera alone, and no
                // OnBecameVisible is sent; Unity uses the renderer's bounds and every camera,
                // scene view included.
                if (renderer.enabled && System.Math.Abs(p.x - centre.x) <= camera.orthographicSize * camera.aspect && System.Math.Abs(p.y - centre.y) <= camera.orthographicSize)
                {
                    seen.Add(renderer);
                }
                else if (seen.Remove(renderer))
                {
                    Send(renderer.gameObject, "OnBecameInvisible", null);
                }
            }
        }

        // Copies an object with its children and components; references inside the copy point at the copies.
        internal static T Copy<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            Collect(root, copies);
            foreach (Object copy in copies.Values)
            {
                for (System.Type t = copy.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(declared))
                    {
                        field.SetValue(copy, Remap(field.GetValue(copy), copies));
                    }
                }
                copy.id = ++Object.ids;
                if (copy is MonoBehaviour behaviour)
                {
                    // Awake is not called before Copy returns; Unity calls it inside Instantiate
                    // for an active object.
                    behaviour.started = false;
                }
                if (copy is GameObject gameObject)
                {
                    objects.Add(gameObject);
                }
            }
            GameObject clone = (GameObject)copies[root];
            clone.name += "(Clone)";
            // The copy is always active, unlike Unity, where Instantiate keeps the original's
            // active state and an inactive original gives an inactive copy.
            clone.active = true;
            clone.keep = false;
            clone.transform.parent = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return (T)copies[original];
        }

        static void Collect(GameObject original, Dictionary<Object, Object> copies)
        {
            copies[original] = original.Clone();
            original.components.ForEach(c => copies[c] = c.Clone());
            original.transform.children.ForEach(child => Collect(child.gameObject, copies));
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object reference)
            {
                return copies.TryGetValue(reference, out Object copy) ? copy : reference;
            }
            System.Type type = value?.GetType();
            if (value is System.Array array && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                var result = (System.Array)array.Clone();
                for (int i = 0; i < result.Length; i++)
                {
                    result.SetValue(Remap(array.GetValue(i), copies), i);
                }
                return result;
            }
            if (value is IList list && type.IsGenericType && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                var result = (IList)System.Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    result.Add(Remap(item, copies));
                }
                return result;
            }
            return value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in this stub, unlike Unity, where it is the time the last frame took.
        /// </summary>
        public static float deltaTime => Engine.deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public enum KeyCode
    {
        Space,
        R,
        W,
        A,
        S,
        D,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    // The keys held in this frame; the arrows fire, so only W A S D are on the axes.
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // Any name but Horizontal reads W and S here, and the value jumps straight to -1, 0 or
            // 1. Unity throws for an axis that is not set up and smooths keyboard axes in GetAxis.
            return axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        static float Axis(KeyCode plus, KeyCode minus)
        {
            return (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }

        // For the host: the builder that stands in for a scene file.
        public static void Register(string sceneName, System.Action build)
        {
            Engine.scenes[sceneName] = build;
        }
    }
}
