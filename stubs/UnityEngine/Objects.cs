// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, coroutines), written for this project from the game's calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>As in Unity, a destroyed object equals null and is false as a bool.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Every live component of type T, in creation order (with inactive ones when asked).</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Component
        {
            return World.all.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
        }

        public static void Destroy(Object obj) { World.Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { World.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity keeps only root objects and ignores a child with a warning, but here a child
            // marks its whole root tree as kept.
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        /// <summary>Copies the object, its children, their components and field values; references inside the copied tree point at the copies.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            var copy = CloneTree(original, null, map, copies);
            copy.name = original.name + "(Clone)";
            foreach (var c in copies)
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            if (!World.loading) World.Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            var go = new GameObject(src.name) { activeSelf = src.activeSelf };
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.eulerAngles = src.transform.eulerAngles;
            go.transform.SetParentQuiet(parent);
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                // Every field is copied, private and unserialized ones too, and list or array
                // fields stay shared with the original; Unity copies only serialized fields and
                // gives the copy its own lists.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is Behaviour b) { b.awoken = b.enabledCalled = b.started = false; }
                go.comps.Add(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map, copies);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives objects outside a UI a
            // plain Transform.
            transform = new RectTransform { gameObject = this };
            comps.Add(transform);
            World.all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed) return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeSelf = value;
            if (!parentActive || World.loading) return;
            if (value) World.Activate(this); else World.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the component (and the ones its RequireComponent names); on an active object it wakes at once.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.requiredType) == null) AddComponent(r.requiredType);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            comps.Add(c);
            if (!World.loading && c is Behaviour b && activeInHierarchy) World.Wake(b);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default(T); }
        public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        internal new object MemberwiseClone() { return base.MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        internal bool awoken, enabledCalled, started;
        bool isEnabled = true;
        internal bool Running { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (World.loading) return;
                if (value) World.Enable(this); else if (enabledCalled) { enabledCalled = false; World.Call(this, "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now; it then resumes on later steps.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            World.coroutines.Add(c);
            c.Advance();
            return c;
        }

        /// <summary>Stops only a coroutine started with this same enumerator object.</summary>
        public void StopCoroutine(IEnumerator routine) { foreach (var c in World.coroutines) if (c.owner == this && c.routine == routine) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void Invoke(string methodName, float time) { World.Invoke(this, methodName, time); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, waitFrame;
        internal int resumeFrame;
        internal double resumeAt;

        internal void Advance()
        {
            if (done) return;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { World.LogException(e); more = false; }
            if (!more) { done = true; return; }
            // Only WaitForSeconds waits by time; any other yielded value, a Coroutine or a nested
            // IEnumerator too, resumes on the next frame, whereas Unity waits for a yielded
            // coroutine to finish.
            if (routine.Current is WaitForSeconds w) { waitFrame = false; resumeAt = World.time + w.seconds; }
            else { waitFrame = true; resumeFrame = World.frame + 1; }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                // The local position is kept, so the world position moves with the new parent;
                // Unity's parent setter keeps the world position instead.
                SetParentQuiet(value);
                bool now = gameObject.activeInHierarchy;
                if (World.loading || was == now) return;
                if (now) World.Activate(gameObject); else World.Deactivate(gameObject);
            }
        }

        internal void SetParentQuiet(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        /// <summary>World position: the parents' positions added up (no scale or rotation).</summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here this is only the local x and y; in Unity it is the pivot's offset from the anchors'
        /// reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
