// Stand-in for Unity: the host's own driver (not a Unity API). It loads a scene from a build
// delegate and wakes it in Unity's order, runs frames, and presses buttons, keys and the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Where what a player would see and hear goes, a line each.</summary>
        public static Action<string> Out = Console.WriteLine;

        /// <summary>The file that PlayerPrefs are read from and saved to; null keeps them in memory only.</summary>
        public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.Open(value); } }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly Dictionary<Component, string> texts = new Dictionary<Component, string>();
        static readonly Dictionary<Component, string> shownTexts = new Dictionary<Component, string>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouse, loading;
        internal static int frame;
        internal static float scaledTime, fixedTime;

        internal class Invocation { public MonoBehaviour owner; public string name; public float at; }

        /// <summary>Removes the scene that is there, builds the next one, then wakes every active behaviour in creation order.</summary>
        public static void Load(Action build)
        {
            // The old scene's behaviours are erased without any OnDisable or OnDestroy message,
            // unlike Unity's scene unload, which sends both.
            objects.ToList().ForEach(Erase);
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            texts.Clear();
            shownTexts.Clear();
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (Behaviour b in objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToList())
                if (b.gameObject.activeInHierarchy) Wake(b);
        }

        /// <summary>Any object of the scene by name, active or not.</summary>
        public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }

        public static void Press(string button) { buttons.Add(button); }
        public static void PressKey(KeyCode key) { keys.Add(key); }
        public static void Mouse(bool down) { mouse = down; }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.CeilToInt(seconds * 60 - 0.001f); i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Each frame lasts exactly 1/60 s of unscaled time, so Run(0.5) steps 30 frames.
            // Unity's frame time follows the real clock instead.
            float unscaled = 1f / 60f;
            Time.deltaTime = unscaled * Time.timeScale;
            scaledTime += Time.deltaTime;

            foreach (Behaviour b in Live<Behaviour>().Where(b => !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }

            // No physics runs in this loop: no body moves and no collision or trigger message is
            // sent, unlike Unity.
            fixedTime += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Time.deltaTime = dt;
            }

            // LateUpdate is never sent, unlike Unity, which calls it after every Update.
            Broadcast("Update");

            foreach (Coroutine c in coroutines.ToList())
            {
                bool ready = c.wait is WaitForSeconds ? scaledTime >= c.resumeAt - 0.00001f
                    : c.wait is WaitUntil u ? u.predicate()
                    : !(c.wait is WaitForEndOfFrame) && c.frame < frame;
                if (ready && Alive(c)) c.Step();
            }

            foreach (Invocation i in invokes.Where(i => scaledTime >= i.at - 0.00001f).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Send(i.owner, i.name);
            }

            foreach (Animator a in Live<Animator>().Where(a => a.isActiveAndEnabled))
                a.time += (a.updateMode == AnimatorUpdateMode.UnscaledTime ? unscaled : Time.deltaTime) * a.speed;
            foreach (AudioSource a in Live<AudioSource>().Where(a => a.playing)) a.time += unscaled;

            Broadcast("OnRenderObject");

            foreach (Coroutine c in coroutines.Where(c => c.wait is WaitForEndOfFrame).ToList())
                if (Alive(c)) c.Step();
            coroutines.RemoveAll(c => c.done);

            foreach (KeyValuePair<Component, string> t in texts)
                if (!shownTexts.TryGetValue(t.Key, out string shown) || shown != t.Value)
                {
                    shownTexts[t.Key] = t.Value;
                    Out(t.Key.name + ": " + t.Value);
                }
            texts.Clear();

            // Destroyed objects and components get no OnDisable or OnDestroy message, unlike
            // Unity, which sends both before removing them.
            foreach (Object o in pendingDestroy.ToList())
            {
                if (o is GameObject g)
                {
                    if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                    g.Hierarchy().ToList().ForEach(Erase);
                }
                else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
            coroutines.RemoveAll(c => !Alive(c));
            invokes.RemoveAll(i => i.owner.destroyed || i.owner.gameObject.destroyed);

            buttons.Clear();
            keys.Clear();
        }

        static void Erase(GameObject g)
        {
            g.destroyed = g.transform.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
        }

        static bool Alive(Coroutine c) { return !c.done && !c.owner.gameObject.destroyed && c.owner.gameObject.activeInHierarchy; }

        static List<T> Live<T>() { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList(); }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Live<Behaviour>().Where(b => b.started))
                if (b.isActiveAndEnabled && !b.gameObject.destroyed) Send(b, message);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Send(Behaviour b, string message)
        {
            MethodInfo m = Method(b.GetType(), message);
            // A message method that returns IEnumerator, such as a coroutine Start, is called but
            // its body never runs, because the enumerator is dropped. Unity runs an IEnumerator
            // Start as a coroutine.
            if (m != null) Call(m, b, null);
        }

        /// <summary>Invokes m, throwing the script's own exception rather than the reflection wrapper.</summary>
        internal static object Call(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>Awake, then at once OnEnable when enabled, as Unity does for an object that becomes active.</summary>
        internal static void Wake(Component c)
        {
            if (loading || !(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void WakeAll(GameObject root)
        {
            foreach (Behaviour b in root.Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToList())
            {
                if (b.awoken) { if (b.enabled) Send(b, "OnEnable"); }
                else Wake(b);
            }
        }

        /// <summary>Ends the coroutines of behaviours whose object is no longer active.</summary>
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines.Where(c => !c.owner.gameObject.activeInHierarchy)) c.done = true;
        }

        /// <summary>Copies the object, its children and its components' fields; references into the copied hierarchy point to the copy's own parts.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (Component c in clone.Hierarchy().SelectMany(g => g.components)) Remap(c, map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (clone.activeInHierarchy) WakeAll(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name + (parent == null ? "(Clone)" : ""), source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            g.tag = source.tag;
            g.layer = source.layer;
            g.active = source.active;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
            foreach (Component c in source.components)
            {
                // Every field is copied, private and unserialized ones included, and references
                // other than Objects, arrays and generic lists stay shared with the source.
                // Unity's Instantiate copies only serialized fields.
                Component copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                if (copy is Behaviour b) { b.awoken = false; b.started = false; }
                copy.Attach(g);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a)
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
