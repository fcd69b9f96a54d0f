// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and the frame loop; only what the game calls; no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type required;
        public RequireComponent(Type requiredComponent) { required = requiredComponent; }
    }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null) && exists.Alive;

        public static T Instantiate<T>(T original) where T : Object => EngineLoop.Copy(original);
        /// <summary>
        /// Destruction takes effect at once and sends no OnDestroy, unlike Unity, which delays it
        /// until after the current frame's updates.
        /// </summary>
        public static void Destroy(GameObject obj) => EngineLoop.Destroy(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool placeholder;
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            EngineLoop.Register(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => Alive && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Here activation only awakens components that have not yet had Awake, and deactivation
        /// sends nothing; Unity also sends OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) EngineLoop.Wake(this);
        }

        public T GetComponent<T>()
        {
            if (!Alive) return default;
            if (transform is T own) return own;
            foreach (Component c in components)
                if (c is T found) return found;
            Type type = typeof(T);
            // A placeholder object with no components creates any concrete component type asked
            // for, where Unity would give null.
            if (placeholder && components.Count == 0 && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return (T)(object)AddComponent(type);
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // For the host: every T on this object and below it, making no placeholder component.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!Alive || !(includeInactive || activeInHierarchy)) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!typeof(Transform).IsAssignableFrom(req.required) && !components.Any(req.required.IsInstanceOfType))
                    AddComponent(req.required);
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.gameObject = this;
            components.Add(comp);
            EngineLoop.FillSerializedFields(comp);
            if (activeInHierarchy) EngineLoop.Awaken(comp);
            return comp;
        }

        /// <summary>
        /// Here the name must be a path from a root object, and inactive objects can be found too;
        /// Unity's GameObject.Find returns only active objects and, for a bare name, searches the
        /// whole hierarchy.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            Transform t = EngineLoop.Roots.FirstOrDefault(g => g.name == parts[0])?.transform;
            for (int i = 1; t != null && i < parts.Length; i++)
                t = t.children.FirstOrDefault(c => c.name == parts[i]);
            return t?.gameObject;
        }
    }

    public class Component : Object
    {
        internal bool awakened, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => !destroyed && gameObject != null && gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent => parentTransform;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            if (parentTransform == p) return;
            Attach(p);
            EngineLoop.Wake(gameObject);
        }

        internal void Attach(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        // The scene would have held the child; where it is missing, an empty active placeholder stands in for it.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform child = t.children.FirstOrDefault(c => c.name == part);
                if (child == null)
                {
                    var go = new GameObject(part) { placeholder = true };
                    go.transform.Attach(t);
                    child = go.transform;
                }
                t = child;
            }
            return t;
        }

        internal virtual void CopyFrom(Transform source) => localScale = source.localScale;
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 anchoredPosition { get; set; }
        /// <summary>
        /// A new rect is 1080 by 1920 and changes only through SetSizeWithCurrentAnchors or a copy,
        /// unlike Unity, which computes it from anchors, offsets and the parent's rect.
        /// </summary>
        public Rect rect { get; private set; } = new Rect(0, 0, 1080, 1920);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            rect = axis == Axis.Horizontal ? new Rect(rect.x, rect.y, size, rect.height) : new Rect(rect.x, rect.y, rect.width, size);
        }

        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            var r = (RectTransform)source;
            anchoredPosition = r.anchoredPosition;
            rect = r.rect;
        }
    }

    public static class EngineLoop
    {
        const double FrameSeconds = 1.0 / 60;
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static long frame;

        public static List<string> OpenedUrls { get; } = new List<string>();
        public static bool QuitRequested { get; set; }
        public static IReadOnlyList<GameObject> Roots => all.Where(g => g.transform.parent == null).ToList();

        internal static double Time => frame * FrameSeconds;

        public static void RunFrame()
        {
            var live = new List<MonoBehaviour>();
            foreach (GameObject root in Roots) Collect(root, live);
            foreach (MonoBehaviour b in live)
            {
                if (b.started || !b.awakened || !Running(b)) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live)
                if (b.started && Running(b)) Send(b, "Update");
            frame++;
            DG.Tweening.DOTween.Advance(Time);
        }

        public static void Reset()
        {
            all.Clear();
            frame = 0;
            OpenedUrls.Clear();
            QuitRequested = false;
            DG.Tweening.DOTween.Clear();
            EventSystems.EventSystem.current.SetSelectedGameObject(null);
            PlayerPrefs.Unload();
        }

        static bool Running(Component c) => c.Alive && c.gameObject.activeInHierarchy;

        static void Collect(GameObject go, List<MonoBehaviour> into)
        {
            if (!go.activeInHierarchy) return;
            into.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
        }

        internal static void Register(GameObject go) => all.Add(go);

        internal static void Awaken(Component c)
        {
            c.awakened = true;
            Send(c, "Awake");
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (!c.awakened && c.Alive) Awaken(c);
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        static void Send(Component c, string message)
        {
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = FindMessage(c.GetType(), message);
            if (method == null) return;
            try { method.Invoke(c, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static MethodInfo FindMessage(Type type, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        static IEnumerable<FieldInfo> OwnFields(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags)) yield return f;
        }

        // The scene would have set these references; each missing one gets a child named after the field.
        internal static void FillSerializedFields(Component comp)
        {
            foreach (FieldInfo f in OwnFields(comp.GetType()))
            {
                Type ft = f.FieldType;
                bool engineType = ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract);
                if (!engineType || !f.IsDefined(typeof(SerializeField), false) || f.GetValue(comp) != null) continue;
                var child = new GameObject(f.Name);
                child.transform.Attach(comp.transform);
                object value = ft == typeof(GameObject) ? child
                    : typeof(Transform).IsAssignableFrom(ft) ? child.transform
                    : child.AddComponent(ft);
                f.SetValue(comp, value);
            }
        }

        internal static T Copy<T>(T original) where T : Object
        {
            GameObject source = original switch
            {
                GameObject g => g,
                Component c => c.gameObject,
                _ => throw new ArgumentException("only game objects and components can be instantiated"),
            };
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            Wake(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            copy.transform.Attach(parent);
            copy.transform.CopyFrom(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                var cc = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every field declared below MonoBehaviour is copied, serialized or not, unlike
            // Unity's Instantiate, which copies only serialized fields. Each UnityEventBase gets a
            // fresh empty instance, so the original's listeners are dropped, while Unity keeps its
            // persistent ones.
            foreach (FieldInfo f in OwnFields(from.GetType()))
            {
                object value = f.GetValue(from);
                if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                else if (value is Events.UnityEventBase ev) value = Activator.CreateInstance(ev.GetType());
                f.SetValue(to, value);
            }
        }

        internal static void Destroy(GameObject go)
        {
            go.transform.Attach(null);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            all.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }
}
