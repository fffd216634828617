// Stand-in for UnityEngine (the engine host): GameObject - components, active flags, tags, Find, primitives.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal bool m_activeSelf = true;
        [NonSerialized] internal bool m_isAsset;        // placeholder for a prefab that is not shipped: never part of a scene
        [NonSerialized] internal bool m_lazyComponents; // clone (or part of a clone) of a placeholder prefab
        [NonSerialized] internal bool m_placeholderRoot; // the clone itself: it lends components to GetComponentInChildren too
        [NonSerialized] internal bool m_dontDestroy;    // root kept across scene loads

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, typeof(Transform)) { }
        public GameObject(string name, params Type[] components)
            : this(name, false, components.Any(t => typeof(RectTransform).IsAssignableFrom(t)) ? typeof(RectTransform) : typeof(Transform))
        {
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        // Raw constructor: a transform of the given kind, registered with the host unless it is an asset.
        internal GameObject(string name, bool asset, Type transformType, bool withTransform = true)
        {
            this.name = name;
            m_isAsset = asset;
            if (withTransform)
            {
                m_transform = (Transform)Activator.CreateInstance(transformType, true);
                m_transform.m_gameObject = this;
                m_components.Add(m_transform);
            }
            EngineHost.RegisterObject(this);
        }

        public GameObject gameObject => this;
        public Transform transform => m_transform;
        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag or FindWithTag with an unknown tag
        /// just matches nothing, whereas Unity reports an error for a tag that is not defined in
        /// its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string t) => tag == t;

        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf || m_isAsset) return false;
                var p = m_transform.m_parent;
                return p == null || p.m_gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_destroyed || m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            EngineHost.OnActiveChanged(this, was);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (m_destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (type == typeof(Transform)) return m_transform;
            if (typeof(RectTransform).IsAssignableFrom(type))
                return m_transform is RectTransform rt0 ? rt0 : Transform.ReplaceWithRect(m_transform);
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: cannot add a component of type " + type.Name);
                return null;
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                var existing = m_components.FirstOrDefault(c => c.GetType() == type);
                if (existing != null) return existing;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponentRaw(req) == null) AddComponent(req);

            var comp = (Component)Activator.CreateInstance(type, true);
            comp.m_gameObject = this;
            m_components.Add(comp);
            EngineHost.OnComponentAdded(comp);
            return comp;
        }

        internal Component GetComponentRaw(Type type)
        {
            foreach (var c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        // On a placeholder prefab or its clone a missing component is added, as the prefab would have held it.
        internal Component GetOrLazyAdd(Type type)
        {
            var c = GetComponentRaw(type);
            if (c == null && (m_lazyComponents || m_isAsset) && !m_destroyed)
            {
                var concrete = Prefabs.ConcreteFor(type);
                if (concrete != null) c = AddComponent(concrete);
                // a placeholder image prefab's renderer shows the image it is named after
                if (c is SpriteRenderer image && m_isAsset && m_transform.parent == null) image.sprite = Sprite.Placeholder(name);
            }
            return c;
        }

        /// <summary>
        /// On placeholder prefabs and their clones a missing component is created on demand,
        /// whereas Unity's GetComponent never adds a component and returns null when none is found.
        /// </summary>
        public T GetComponent<T>() => (T)(object)GetOrLazyAdd(typeof(T));
        public Component GetComponent(Type type) => GetOrLazyAdd(type);
        public T[] GetComponents<T>() => m_components.Where(c => !c.m_destroyed && c is T).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var go in m_transform.SelfAndDescendants())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                var c = go.GetComponentRaw(type);
                if (c != null) return c;
            }
            return m_placeholderRoot || m_isAsset ? GetOrLazyAdd(type) : null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            foreach (var go in m_transform.SelfAndDescendants())
                if (includeInactive || go.activeInHierarchy)
                    list.AddRange(go.GetComponents(type));
            return list.ToArray();
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.activeInHierarchy) continue;
                var c = t.m_gameObject.GetComponentRaw(type);
                if (c != null) return c;
            }
            return null;
        }

        // ---- messages ----
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (var c in m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) any |= EngineHost.CallMessage(mb, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        /// <summary>
        /// The options argument is ignored, so no error is logged when nothing in the tree receives
        /// the message, unlike Unity, where RequireReceiver logs one.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var go in m_transform.SelfAndDescendants().ToArray())
                if (go.activeInHierarchy) go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        // ---- finding (active objects only) ----
        public static GameObject Find(string name) => EngineHost.FindByPath(name);
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.LiveObjectsInOrder().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            // Cube gets a BoxCollider and every other shape a MeshCollider, with no MeshFilter,
            // whereas Unity adds a MeshFilter to each primitive and gives Sphere a SphereCollider
            // and Capsule and Cylinder a CapsuleCollider.
            if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
            else go.AddComponent<MeshCollider>().m_size = type == PrimitiveType.Plane ? new Vector3(10, 0, 10) : Vector3.one;
            return go;
        }
    }

    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
