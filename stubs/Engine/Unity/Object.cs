// Stand-in for UnityEngine (the engine host): UnityEngine.Object - names, instance ids, Unity's "fake null" for
// destroyed objects, Destroy / DestroyImmediate, Instantiate, FindObject(s)OfType, DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        [NonSerialized] internal readonly int m_id = ++s_nextId;
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] string m_name = "";

        public virtual string name { get => m_name; set => m_name = value ?? ""; }
        public int GetInstanceID() => m_id;

        // A destroyed object (or a missing reference) compares equal to null, as in Unity.
        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => m_id;
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        // ---- destruction ----
        public static void Destroy(Object obj) => EngineHost.ScheduleDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => EngineHost.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            // Unity only honours DontDestroyOnLoad on a root GameObject or a component on one, and
            // warns otherwise. This stub instead marks the root of whatever hierarchy the target
            // sits in, so a nested object keeps its whole tree alive.
            go.transform.root.gameObject.m_dontDestroy = true;
        }

        // ---- cloning (see Prefabs.cs) ----
        public static T Instantiate<T>(T original) where T : Object => (T)Prefabs.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Prefabs.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object =>
            (T)Prefabs.Clone(original, parent, instantiateInWorldSpace, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Prefabs.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Prefabs.Clone(original, parent, true, position, rotation);
        public static Object Instantiate(Object original) => Prefabs.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Prefabs.Clone(original, null, true, position, rotation);

        // ---- finding (only components on active objects, as Unity) ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in EngineHost.LiveObjectsInOrder())
            {
                if (!go.activeInHierarchy) continue;
                // Asking for Object returns only the active GameObjects here, with none of their
                // components and no assets, whereas Unity returns every loaded object of any type.
                if (type == typeof(GameObject) || type == typeof(Object)) { found.Add(go); continue; }
                foreach (var c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
