// Stand-in for UnityEngine (the engine host): Transform (hierarchy, local/world position, rotation, scale)
// and RectTransform (anchors, pivot, sizeDelta, anchoredPosition, rect).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        protected Transform() { }

        // ---- hierarchy ----
        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        public IEnumerator GetEnumerator() => m_children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == null) p = null; // a destroyed parent counts as none
            if (p == m_parent) return;
            for (var t = p; t != null; t = t.m_parent)
                if (t == this) { Debug.LogError("SetParent: cannot parent " + name + " under its own child"); return; }
            bool wasActive = m_gameObject.activeInHierarchy;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            m_parent?.m_children.RemoveAll(t => ReferenceEquals(t, this));
            m_parent = p;
            p?.m_children.Add(this);
            if (worldPositionStays)
            {
                rotation = wr;
                position = wp;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            EngineHost.OnActiveChanged(m_gameObject, wasActive);
        }
        static float Div(float a, float b) => Math.Abs(b) < 1e-8f ? a : a / b;

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.m_parent) if (t == p) return true;
            return false;
        }

        public int GetSiblingIndex() => m_parent == null ? EngineHost.RootIndex(this) : m_parent.m_children.FindIndex(t => ReferenceEquals(t, this));
        public void SetSiblingIndex(int index)
        {
            // On a root transform this stub does nothing, while Unity reorders it among the
            // scene's root objects.
            if (m_parent == null) return;
            var list = m_parent.m_children;
            list.RemoveAll(t => ReferenceEquals(t, this));
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void DetachChildren() { foreach (var c in m_children.ToArray()) c.SetParent(null, true); }

        // Find a child by name or "a/b/c" path. On a placeholder prefab's clone a missing child is created.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                var next = t.m_children.FirstOrDefault(c => c.name == part);
                if (next == null)
                {
                    // Outside such clones a missing part gives null, as in Unity, which never
                    // creates objects during Find.
                    if (!t.m_gameObject.m_lazyComponents) return null;
                    var go = new GameObject(part, false, t is RectTransform ? typeof(RectTransform) : typeof(Transform)) { m_lazyComponents = true };
                    go.m_transform.SetParent(t, false);
                    next = go.m_transform;
                }
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return m_gameObject;
            foreach (var c in m_children.ToArray())
                foreach (var g in c.SelfAndDescendants()) yield return g;
        }

        // ---- local values ----
        public virtual Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

        // ---- world values ----
        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                return m_parent == null ? local : m_parent.localToWorldMatrix * local;
            }
        }
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        /// <summary>
        /// up and forward are read-only in this stub, while Unity also lets them be set to turn the
        /// transform.
        /// </summary>
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);

        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        // ---- used by AddComponent<RectTransform>() / new GameObject(name, typeof(RectTransform)) ----
        internal static RectTransform ReplaceWithRect(Transform old)
        {
            var rt = new RectTransform { m_gameObject = old.m_gameObject };
            rt.m_localPosition = old.m_localPosition; rt.m_localRotation = old.m_localRotation; rt.m_localScale = old.m_localScale;
            rt.m_parent = old.m_parent;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.FindIndex(t => ReferenceEquals(t, old))] = rt;
            foreach (var c in old.m_children) { c.m_parent = rt; rt.m_children.Add(c); }
            old.m_children.Clear();
            var go = old.m_gameObject;
            go.m_components[go.m_components.FindIndex(c => ReferenceEquals(c, old))] = rt;
            go.m_transform = rt;
            old.m_destroyed = true;
            return rt;
        }
    }

    public enum Space { World = 0, Self = 1 }

    // anchoredPosition is the pivot's offset from the anchor reference point inside the parent's rect.
    public sealed class RectTransform : Transform
    {
        internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_sizeDelta = new Vector2(100, 100);

        public Vector2 anchorMin { get => m_anchorMin; set => m_anchorMin = value; }
        public Vector2 anchorMax { get => m_anchorMax; set => m_anchorMax = value; }
        public Vector2 pivot { get => m_pivot; set => m_pivot = value; }
        public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }

        Rect ParentRect => m_parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 AnchorReference
        {
            get
            {
                var pr = ParentRect;
                return new Vector2(
                    pr.x + pr.width * (m_anchorMin.x + (m_anchorMax.x - m_anchorMin.x) * m_pivot.x),
                    pr.y + pr.height * (m_anchorMin.y + (m_anchorMax.y - m_anchorMin.y) * m_pivot.y));
            }
        }
        public Vector2 anchoredPosition
        {
            get { var r = AnchorReference; return new Vector2(m_localPosition.x - r.x, m_localPosition.y - r.y); }
            set { var r = AnchorReference; m_localPosition = new Vector3(value.x + r.x, value.y + r.y, m_localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { var a = anchoredPosition; return new Vector3(a.x, a.y, m_localPosition.z); }
            set { anchoredPosition = value; m_localPosition.z = value.z; }
        }
        public Rect rect
        {
            get
            {
                var pr = ParentRect;
                float w = pr.width * (m_anchorMax.x - m_anchorMin.x) + m_sizeDelta.x;
                float h = pr.height * (m_anchorMax.y - m_anchorMin.y) + m_sizeDelta.y;
                return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
            }
        }
    }
}
