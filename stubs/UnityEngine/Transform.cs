// Stand-in of Unity's UnityEngine.Transform for this project: hierarchy and local/world maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = Quaternion.Normalize(value); }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 lossyScale
        {
            // This stub multiplies local scales up the parent chain component by component and
            // ignores rotation. Unity derives lossyScale from the world matrix, so the two differ
            // under rotated parents with uneven scale.
            get { var s = localScl; for (var p = parentTransform; p != null; p = p.parentTransform) s = Vector3.Scale(s, p.localScl); return s; }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            for (var a = p; a != null; a = a.parentTransform)
                if (a == this) { Debug.LogError("SetParent: " + name + " cannot go under itself or its own child."); return; }
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            if (p != null) { p.children.Add(this); Engine.SetScene(go, p.go.sceneData); }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
            }
            Engine.HierarchyChanged(go, was);
        }

        static float Div(float a, float b) => b == 0f ? a : a / b;

        // Path lookup among direct children ("a/b" walks down); sees inactive children.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            for (var t = this; t != null; t = t.parentTransform) p = t.localPos + t.localRot * Vector3.Scale(t.localScl, p);
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
            p = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(Div(p.x, localScl.x), Div(p.y, localScl.y), Div(p.z, localScl.z));
        }

        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void Rotate(Vector3 eulers) => localRotation = localRot * Quaternion.Euler(eulers);

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
        }

        internal void CopyLocal(Transform src) { localPos = src.localPos; localRot = src.localRot; localScl = src.localScl; }
    }
}
