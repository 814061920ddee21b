// Stand-in for the engine's object model (UnityEngine): objects, game objects, components,
// transforms and MonoBehaviours with their life cycle, coroutines and Invoke. The frame loop that
// drives them is in Engine.cs. Only the members the game and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) { return aNull && bNull; }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : false; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity keeps only a root object or a component on one, and ignores a child object
            // with a warning; here any object marks the root of its hierarchy as kept.
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Instantiate(original, parent);
            Transform t = copy is Component c ? c.transform : ((GameObject)(Object)copy).transform;
            t.position = position;
            t.localRotation = rotation;
            return copy;
        }

        /// <summary>Clones the object with its children and components; a component asks for the
        /// same component on the clone.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = source.CloneTree(parent, source.name + "(Clone)", pairs);
            copy.WakeUp();
            if (original is Component) { return (T)(Object)pairs.First(p => ReferenceEquals(p.Key, original)).Value; }
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool keptOnLoad;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where a new GameObject gets a
            // plain Transform.
            AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public RectTransform transform { get { return (RectTransform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>Waking up calls Awake on what comes to life; going inactive stops coroutines.</summary>
        public void SetActive(bool value)
        {
            if (active == value) { return; }
            active = value;
            // Unity also calls OnEnable when an object comes to life and OnDisable when it goes
            // inactive; neither is called here.
            if (value) { WakeUp(); }
            else
            {
                foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) { mb.StopAllCoroutines(); }
            }
        }

        internal void WakeUp()
        {
            if (Engine.building || !activeInHierarchy) { return; }
            foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
            {
                if (mb.gameObject.activeInHierarchy) { mb.CallAwake(); }
            }
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(new T()); }

        internal Component AddComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (!Engine.building && activeInHierarchy) { mb.CallAwake(); }
            }
            return c;
        }

        /// <summary>An engine or UI component that the object lacks is given to it (blank scene
        /// content); the game's own MonoBehaviours are never made up.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components) { if (c is T t) { return t; } }
            // Unity returns null for a missing component.
            return MadeUp<T>(this);
        }

        internal static T MadeUp<T>(GameObject owner)
        {
            Type type = typeof(T);
            bool engineType = type.Namespace != null && type.Namespace.StartsWith("UnityEngine") && !type.IsAbstract
                && typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type);
            if (!engineType) { return default(T); }
            return (T)(object)owner.AddComponent((Component)Activator.CreateInstance(type));
        }

        /// <summary>Searches this object, then its children depth first, inactive ones included.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : MadeUp<T>(this);
        }

        /// <summary>
        /// Inactive objects are collected too, unlike Unity, where GetComponentsInChildren and
        /// GetComponentInChildren skip inactive objects unless asked to include them.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(transform, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, List<T> list)
        {
            foreach (Component c in t.gameObject.components) { if (c is T found) { list.Add(found); } }
            foreach (Transform child in t.children) { Collect(child, list); }
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && !o.destroyed && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        internal GameObject CloneTree(Transform parent, string cloneName, List<KeyValuePair<Component, Component>> pairs)
        {
            bool wasBuilding = Engine.building;
            Engine.building = true;
            var copy = new GameObject(cloneName) { tag = tag, active = active };
            copy.transform.CopyFrom(transform);
            copy.transform.SetParent(parent);
            foreach (Component c in components.Skip(1))
            {
                Component cc = c.CloneComponent();
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
                copy.AddComponent(cc);
            }
            pairs.Add(new KeyValuePair<Component, Component>(transform, copy.transform));
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.CloneTree(copy.transform, child.name, pairs);
            }
            Engine.building = wasBuilding;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public RectTransform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal virtual Component CloneComponent()
        {
            // This is a shallow copy, so fields that point at objects in the cloned hierarchy
            // still point at the original ones and lists are shared. Unity points such references
            // at the clone and copies serialized lists.
            var copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls no OnEnable or OnDisable as it does in Unity.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// This is a plain field and, unlike Unity's world position, it does not follow the parent
        /// when the parent moves.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        /// <summary>A child past the last one grows blank children (blank scene content).</summary>
        public Transform GetChild(int index)
        {
            // Unity throws for an index past the last child.
            while (children.Count <= index)
            {
                new GameObject(children.Count.ToString()).transform.SetParent(this);
            }
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            if (!(parentTransform is null)) { parentTransform.children.Remove(this); }
            parentTransform = newParent;
            if (!(newParent is null)) { newParent.children.Add(this); }
        }

        public int GetSiblingIndex() { return parentTransform is null ? 0 : parentTransform.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform is null) { return; }
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Math.Min(Math.Max(index, 0), siblings.Count), this);
        }

        public void Rotate(Vector3 eulers) { localRotation.eulerAngles = localRotation.eulerAngles + eulers; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal virtual void CopyFrom(Transform other)
        {
            position = other.position;
            localScale = other.localScale;
            localRotation = other.localRotation;
        }
    }

    /// <summary>Plain values: there is no layout engine behind them.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            var r = (RectTransform)other;
            anchoredPosition = r.anchoredPosition;
            sizeDelta = r.sizeDelta;
            offsetMin = r.offsetMin;
            offsetMax = r.offsetMax;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and
    /// what the top one waits on.</summary>
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal double resumeAt;
        internal int yieldedFrame;
        internal bool done;

        /// <summary>Runs the coroutine until its next yield.</summary>
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = top.Current;
                yieldedFrame = Engine.frameCount;
                if (waitingOn is WaitForSeconds w) { resumeAt = Time.timeAsDouble + w.seconds; }
                return;
            }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || owner.destroyed || !owner.gameObject.activeInHierarchy) { return false; }
            if (waitingOn is WaitForEndOfFrame) { return endOfFrame; }
            if (endOfFrame || yieldedFrame >= Engine.frameCount) { return false; }
            if (waitingOn is WaitForSeconds) { return Time.timeAsDouble >= resumeAt - 1e-6; }
            if (waitingOn is CustomYieldInstruction custom) { return !custom.keepWaiting; }
            // Any other yielded value, a started Coroutine included, resumes on the next frame;
            // Unity waits for a yielded Coroutine to finish.
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool awoken, started;

        internal void CallAwake()
        {
            if (awoken) { return; }
            awoken = true;
            Call("Awake");
        }

        /// <summary>Calls a parameterless method by name, private or inherited, if it has one.</summary>
        internal object Call(string method)
        {
            MethodInfo info = Find(GetType(), method);
            return info == null ? null : info.Invoke(this, null);
        }

        static MethodInfo Find(Type type, string method)
        {
            string key = type.FullName + "." + method;
            MethodInfo info;
            if (methods.TryGetValue(key, out info)) { return info; }
            for (Type t = type; t != null && info == null; t = t.BaseType)
            {
                info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            methods[key] = info;
            return info;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        /// <summary>Finds the coroutine method by name.</summary>
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Call(methodName)); }

        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; } }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines) { if (co.owner == this) { co.done = true; } }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.timeAsDouble + time });
        }

        internal override Component CloneComponent()
        {
            var copy = (MonoBehaviour)base.CloneComponent();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }
}
