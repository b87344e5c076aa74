// Stand-in for the Unity engine, not the engine itself: the frame loop that plays the engine's
// part for the host. It calls Awake, Start, Update, LateUpdate and OnCollisionEnter by name,
// resumes coroutines and steps the plain physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps one static scene of game objects and a list of coroutines, and plays them a frame at a
    /// time: RunFrame advances time and input, calls Awake and Start on new behaviours, then
    /// Update, resumes due coroutines, steps physics and calls LateUpdate. Instantiate copies a
    /// hierarchy, points the copy's references at the copy and wakes it. Script methods are found
    /// by name through reflection.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public int frame; public float wakeTime; }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool _loaded;
        private static int _frame;

        internal static void Clear()
        {
            scene.Clear();
            routines.Clear();
            _loaded = false;
            _frame = 0;
            // Time.time starts again from zero with each new scene here, while Unity's Time.time
            // keeps counting across scene loads.
            Time.time = 0;
            Input.held.Clear();
            Input.axes.Clear();
            Input.NextFrame();
            Input.NextFrame();
        }

        /// <summary>Keeps an object and its children out of the scene, as a prefab to instantiate.</summary>
        public static void MakePrefab(GameObject go)
        {
            scene.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        internal static IEnumerable<GameObject> ActiveObjects() => scene.Where(go => go.activeInHierarchy);

        private static List<MonoBehaviour> Behaviours() =>
            ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>One frame: time, input edges, Start, Update, coroutines, physics, LateUpdate.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            _frame++;
            Input.NextFrame();
            if (!_loaded)
            {
                _loaded = true;
                foreach (MonoBehaviour b in Behaviours()) Awake(b);
            }
            List<MonoBehaviour> unstarted;
            while ((unstarted = Behaviours().Where(b => !b.started && b.enabled).ToList()).Count > 0)
                foreach (MonoBehaviour b in unstarted)
                {
                    Awake(b);
                    b.started = true;
                    Send(b, "Start");
                }
            List<MonoBehaviour> running = Behaviours().Where(b => b.started).ToList();
            foreach (MonoBehaviour b in running)
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < _frame && Time.time >= r.wakeTime && routines.Contains(r) && !Step(r)) routines.Remove(r);
            }
            // Physics steps once each frame with the frame's own deltaTime, after Update and the
            // coroutines and before LateUpdate; Unity runs physics on a fixed timestep before
            // Update, possibly several times or not at all in one frame.
            Physics.Step(deltaTime);
            foreach (MonoBehaviour b in running)
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "LateUpdate");
        }

        /// <summary>After the first frame, gives Awake at once to each component of an active object that had none.</summary>
        internal static void Wake(GameObject go)
        {
            if (!_loaded || !scene.Contains(go) || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Awake(b);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        private static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        /// <summary>Calls a message method by name, public or private, declared on the class or a base class.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!_methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, args.Select(a => a.GetType()).ToArray(), null);
                _methods[(type, message)] = method;
            }
            try { method?.Invoke(target, args); }
            catch (TargetInvocationException e) { Log($"{type.Name}.{message}", e.InnerException); }
        }

        /// <summary>A script's exception is printed as one line and the frame goes on.</summary>
        private static void Log(string where, Exception e) =>
            Console.Error.WriteLine($"{where}: {e.GetType().Name}: {e.Message} ({e.StackTrace?.Split('\n')[0].Trim()})");

        internal static void SendToAll(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, routine = routine };
            if (Step(r)) routines.Add(r);
        }

        private static bool Step(Routine r)
        {
            try
            {
                if (!r.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Log($"{r.owner.GetType().Name} coroutine", e);
                return false;
            }
            r.frame = _frame;
            r.wakeTime = r.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }

        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>())
                if (!(c is Transform)) Remap(c, map);
            Wake(copy);
            return (T)map[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = c.Copy();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map).transform.SetParentLocal(copy.transform);
            return copy;
        }

        /// <summary>Points references into the copied hierarchy at the copy; arrays are copied as the engine serializes them.</summary>
        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// LoadScene ignores its scene name and only empties the current scene, coroutines, clock and
    /// input; Unity loads the objects saved in the named scene.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Unloads the current scene; objects made after this form the new one, awoken on its first frame.</summary>
        public static void LoadScene(string sceneName) => PlayerLoop.Clear();
    }
}
