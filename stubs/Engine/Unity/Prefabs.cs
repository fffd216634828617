// Stand-in for UnityEngine (the engine host): what scene and prefab files would have done.
// A script component that is added gets its null serialized object fields filled with new children.
// Instantiate: a deep clone of a GameObject tree; serialized fields copied, references inside the tree remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Prefabs
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The engine's own (and the UI stand-ins') components keep their data natively in Unity: all their fields are data.
        static bool IsEngineType(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);

        static bool IsSerializedField(FieldInfo f) =>
            !f.IsStatic && !f.IsLiteral && !f.IsInitOnly && !f.IsNotSerialized &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static IEnumerable<FieldInfo> ScriptFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && !IsEngineType(t); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (IsSerializedField(f)) yield return f;
        }

        // ---- An added script's null serialized object fields filled with new children ----
        static readonly List<Type> s_fillChain = new List<Type>();
        const int MaxFillDepth = 3;

        internal static void FillSerializedFields(MonoBehaviour mb)
        {
            var type = mb.GetType();
            if (IsEngineType(type)) return;
            // What loading the scene would give every serialized field that is still null: "" strings, empty
            // arrays and lists, new events and [Serializable] objects.
            FillDataDefaults(mb, type, 0);
            if (s_fillChain.Count >= MaxFillDepth || s_fillChain.Contains(type)) return;
            s_fillChain.Add(type);
            try
            {
                foreach (var f in ScriptFields(type))
                {
                    var ft = f.FieldType;
                    bool isGo = ft == typeof(GameObject);
                    if (!isGo && !typeof(Component).IsAssignableFrom(ft)) continue;
                    if (f.IsDefined(typeof(HideInInspector), true)) continue; // not wired in the inspector: stays null in a scene
                    if (!Object.IsNull(f.GetValue(mb) as Object)) continue;
                    if (!isGo && (ft.IsAbstract || s_fillChain.Contains(ft))) continue;
                    // under a RectTransform (UI) the child gets one too, so a UI component added later keeps its transform
                    var child = new GameObject(f.Name, false, mb.transform is RectTransform ? typeof(RectTransform) : typeof(Transform));
                    child.m_lazyComponents = mb.gameObject.m_lazyComponents || mb.gameObject.m_isAsset; // a placeholder prefab's stand-in parts lend components too
                    child.m_transform.SetParent(mb.transform, false);
                    Object value = isGo ? child : ft == typeof(Transform) ? child.m_transform : (Object)child.AddComponent(ft);
                    if (mb.m_destroyed) return;
                    f.SetValue(mb, value);
                }
            }
            finally { s_fillChain.Remove(type); }
        }

        static void FillDataDefaults(object target, Type type, int depth)
        {
            foreach (var f in ScriptFields(type))
            {
                if (f.GetValue(target) != null || !IsSerializableType(f.FieldType)) continue;
                var value = DataDefault(f.FieldType, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        static object DataDefault(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (typeof(Object).IsAssignableFrom(t) || t.IsValueType || t.IsAbstract || depth >= 7) return null;
            if (t.GetConstructor(Type.EmptyTypes) == null) return null;
            var obj = Activator.CreateInstance(t);
            if (!IsUnityEvent(t)) FillDataDefaults(obj, t, depth + 1);
            return obj;
        }

        // A component type that can stand for `type` when a placeholder prefab's clone is asked for it.
        internal static Type ConcreteFor(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            if (type == typeof(Renderer)) return typeof(MeshRenderer);
            if (type == typeof(Collider)) return typeof(BoxCollider);
            if (type == typeof(Collider2D)) return typeof(BoxCollider2D);
            return type.IsAbstract || type.IsInterface ? null : type;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (parent == null) parent = null;
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return CloneAsset(original);

            bool fromAsset = srcGo.m_transform.root.m_gameObject.m_isAsset || srcGo.m_lazyComponents;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneStructure(srcGo, null, map, fromAsset);
            root.name = srcGo.name + "(Clone)";
            root.m_placeholderRoot = srcGo.m_isAsset || srcGo.m_placeholderRoot;
            foreach (var pair in map.ToList())
                if (pair.Key is Component src) CopyFields(src, (Component)pair.Value, map);

            var rt = root.m_transform;
            rt.m_localPosition = position ?? srcGo.m_transform.position;
            rt.m_localRotation = rotation ?? srcGo.m_transform.rotation;
            if (parent != null)
            {
                if (position == null && !worldSpace)
                {
                    rt.m_localPosition = srcGo.m_transform.m_localPosition;
                    rt.m_localRotation = srcGo.m_transform.m_localRotation;
                }
                rt.m_parent = parent;
                parent.m_children.Add(rt);
                if (position != null || worldSpace)
                {
                    var wp = rt.m_localPosition; var wr = rt.m_localRotation;
                    rt.m_localPosition = parent.InverseTransformPoint(wp);
                    rt.m_localRotation = Quaternion.Inverse(parent.rotation) * wr;
                }
            }
            EngineHost.OnTreeCloned(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneStructure(GameObject src, Transform parent, Dictionary<object, object> map, bool lazy)
        {
            var go = new GameObject(src.name, false, null, withTransform: false)
            {
                // the clone of a placeholder (or of a stand-in part of one) lends components; parts the code made don't
                m_activeSelf = src.m_activeSelf, m_lazyComponents = lazy && (src.m_lazyComponents || src.m_isAsset), tag = src.tag, layer = src.layer
            };
            map[src] = go;
            foreach (var c in src.m_components)
            {
                if (c.m_destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                go.m_components.Add(copy);
                map[c] = copy;
            }
            go.m_transform = (Transform)go.m_components[0];
            if (parent != null) { go.m_transform.m_parent = parent; parent.m_children.Add(go.m_transform); }
            foreach (var child in src.m_transform.m_children)
                if (!child.m_gameObject.m_destroyed) CloneStructure(child.m_gameObject, go.m_transform, map, lazy);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!engine && (!IsSerializedField(f) || !IsSerializableType(f.FieldType))) continue;
                    if (f.IsInitOnly && !engine) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, engine, 0));
                }
            }
        }

        static bool IsSerializableType(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsUnityEvent(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (IsEngineType(t)) return true; // Vector3, Color, UnityEvent ...
            return t.IsDefined(typeof(SerializableAttribute), false) && !(t.IsGenericType && !t.IsValueType)
                   && !(t.Namespace ?? "").StartsWith("System", StringComparison.Ordinal);
        }

        static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.Namespace == "UnityEngine.Events" && t.Name.StartsWith("UnityEvent", StringComparison.Ordinal)) return true;
            return false;
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool engine, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return v;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(vt.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, engine, depth + 1), i);
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)v) list.Add(CopyValue(e, map, engine, depth + 1));
                return list;
            }
            if (v is IDictionary dict && vt.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = (IDictionary)Activator.CreateInstance(vt);
                foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map, engine, depth + 1);
                return copy;
            }
            // Listeners added at run time are not part of the serialized event: the clone starts with a fresh one.
            if (IsUnityEvent(vt) && vt.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(vt);
            // Unity copies the data of engine objects and of nested serializable classes into the
            // clone. Here some values are handed over as the same instance instead: an engine
            // component's class-typed values, a class without [Serializable], and anything past
            // seven nesting levels. Clone and original then share that value, so a change through
            // one shows in the other.
            if (engine || depth >= 7 || !vt.IsDefined(typeof(SerializableAttribute), false)) return v;
            var obj = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
            for (var t = vt; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (IsSerializedField(f) && IsSerializableType(f.FieldType))
                        f.SetValue(obj, CopyValue(f.GetValue(v), map, false, depth + 1));
            return obj;
        }

        // Assets (Sprite, Material, ...): a copy of all their data.
        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
