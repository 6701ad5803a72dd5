// Stand-in for the Unity engine (not Unity's code): the host's loop. Frame() runs one 0.02 s frame in Unity's
// order, Run(seconds) runs frames, Reset() empties the scene and restores time, input and prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        const double Epsilon = 1e-6;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double clock;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            // In this stub every frame lasts exactly 0.02 s before time scale; in Unity deltaTime
            // is the measured length of the last frame.
            float dt = FrameTime * Time.timeScale;
            clock += dt;
            Time.time = (float)clock;
            Time.deltaTime = dt;
            Input.NextFrame();
            WakeAndStart();
            // In this stub exactly one FixedUpdate and physics step runs per frame while time
            // runs; Unity runs as many fixed steps as the elapsed time calls for, which can be
            // none or several.
            if (Time.timeScale > 0f)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step();
                Resume(c => c.wait is WaitForFixedUpdate);
                Time.deltaTime = dt;
            }
            Broadcast("Update");
            foreach (var i in invokes.OrderBy(i => i.due).ToList())
            {
                if (i.due > clock + Epsilon || !invokes.Contains(i)) continue;
                if (i.repeat >= 0f) i.due += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
            Resume(c => c.frame < Time.frameCount && (c.wait == null || (c.wait is WaitForSeconds && c.until <= clock + Epsilon)));
            Broadcast("LateUpdate");
            Resume(c => c.wait is WaitForEndOfFrame);
            foreach (var o in doomed.ToList()) Remove(o);
            doomed.Clear();
            Input.EndFrame();
        }

        public static void Reset()
        {
            foreach (var o in objects.ToList()) Remove(o);
            scripts.Clear();
            invokes.Clear();
            coroutines.Clear();
            doomed.Clear();
            clock = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Physics.Reset();
            Screen.Reset();
            RenderSettings.Reset();
            Application.Reset();
            SceneManagement.SceneManager.activeSceneName = "";
            Random.InitState(0);
            Social.Active = null;
        }

        // Awake for each woken-up object's scripts, then Start, until none is left.
        static void WakeAndStart()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (var s in scripts.ToList())
                {
                    if (s.awoken || !s.gameObject.activeInHierarchy) continue;
                    s.awoken = again = true;
                    Call(s, "Awake");
                }
                foreach (var s in scripts.ToList())
                {
                    if (!s.awoken || s.started || !s.enabled || !s.gameObject.activeInHierarchy) continue;
                    s.started = again = true;
                    Call(s, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var s in scripts.ToList())
                if (s.started && s.enabled && s.gameObject.activeInHierarchy) Call(s, message);
        }

        // A message reaches the enabled scripts of an active object.
        internal static void Send(GameObject target, string message, params object[] args)
        {
            if (!target.activeInHierarchy) return;
            foreach (var s in target.components.OfType<MonoBehaviour>().ToList())
                if (s.enabled) Call(s, message, args);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        // Calls a script's method by name; an exception is logged and play goes on, as in Unity.
        static void Call(MonoBehaviour script, string name, params object[] args)
        {
            var method = FindMethod(script.GetType(), name);
            if (method == null) return;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + script.GetType().Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = clock + time, repeat = repeat });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        static void Step(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log("Exception in coroutine " + c.owner.GetType().Name + "." + c.name + ": " + e);
            }
            if (!more || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w) c.until = clock + w.seconds;
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (var c in coroutines.Where(due).ToList())
                if (!c.done) Step(c);
        }

        internal static void StopCoroutines(GameObject root)
        {
            foreach (var c in coroutines)
                for (Transform t = c.owner.transform; t != null; t = t.parent)
                    if (t.gameObject == root) c.done = true;
        }

        internal static void Destroy(Object obj)
        {
            if (obj) doomed.Add(obj);
        }

        static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Forget(component);
                return;
            }
            var go = obj as GameObject;
            if (go == null) return;
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
            go.transform.parent = null;
            foreach (var c in go.components) Forget(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(Component component)
        {
            component.destroyed = true;
            if (component is MonoBehaviour script)
            {
                scripts.Remove(script);
                invokes.RemoveAll(i => i.owner == script);
                foreach (var c in coroutines.Where(c => c.owner == script)) c.done = true;
            }
        }

        // Gives a new component's null public arrays, lists and strings what Unity's inspector gives them.
        internal static void FillInspectorDefaults(Component component)
        {
            // In this stub only public fields get these defaults; Unity's serializer also fills
            // private fields that are marked SerializeField.
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) != null) continue;
                Type type = field.FieldType;
                if (type == typeof(string))
                    field.SetValue(component, "");
                else if (type.IsArray && type.GetArrayRank() == 1)
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(component, Activator.CreateInstance(type));
            }
        }
    }
}
