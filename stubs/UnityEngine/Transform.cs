// Stand-in for the Unity engine: UnityEngine.Transform and RectTransform — hierarchy, sibling order,
// local/world position, rotation (Quaternion, Unity's Z-X-Y Euler order) and scale, RectTransform layout data.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent link and an ordered child list for each transform, and derives world
    /// position, rotation and scale by walking up that chain, so each world read or write costs one
    /// step per ancestor; SetParent wraps the raw reparent with activation messages.
    /// </summary>
    public class Transform : Component
    {
        internal Transform ParentRaw;
        internal readonly List<Transform> Children = new List<Transform>();   // sibling order

        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return ParentRaw; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.ParentRaw != null) t = t.ParentRaw;
                return t;
            }
        }

        public int childCount => Children.Count;

        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException here, whereas Unity throws a
        /// UnityException with the same message.
        /// </summary>
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= Children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return Children[index];
        }

        /// <summary>Finds a child by name, or a descendant by path "A/B" (direct children at each step).</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.Children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        internal bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.ParentRaw)
                if (t == (object)other) return true;
            return false;
        }

        public void SetAsFirstSibling() { MoveSibling(0); }

        void MoveSibling(int index)
        {
            // On a root transform this does nothing here, whereas Unity reorders root objects
            // within their scene.
            if (ParentRaw == null) return;
            ParentRaw.Children.Remove(this);
            ParentRaw.Children.Insert(Math.Min(index, ParentRaw.Children.Count), this);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            SetParentCore(p, worldPositionStays);
            bool now = go.activeInHierarchy;
            if (!was && now) EngineLoop.Activate(go);
            else if (was && !now) EngineLoop.Deactivate(go);
        }

        /// <summary>Reparents without lifecycle messages.</summary>
        internal void SetParentCore(Transform p, bool worldPositionStays)
        {
            if ((object)p == this || (p != null && p.IsChildOf(this)))
            {
                Debug.LogError("Cannot make a transform a child of itself or of its own child.");
                return;
            }
            if (p == (object)ParentRaw) return;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = LossyScale;
            SceneRecord scene = gameObject.Scene;
            if (ParentRaw != null) ParentRaw.Children.Remove(this);
            ParentRaw = p;
            if (p != null) p.Children.Add(this);
            else gameObject.SceneOfRoot = scene;
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.LossyScale;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return ParentRaw == null ? localPos : ParentRaw.TransformPoint(localPos); }
            set { localPos = ParentRaw == null ? value : ParentRaw.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ParentRaw == null ? localRot : ParentRaw.rotation * localRot; }
            set { localRot = ParentRaw == null ? value : Quaternion.Inverse(ParentRaw.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>World scale, ignoring rotation (as Unity's lossyScale approximates).</summary>
        internal Vector3 LossyScale => ParentRaw == null ? localScl : Vector3.Scale(ParentRaw.LossyScale, localScl);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
            return ParentRaw == null ? inParent : ParentRaw.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = ParentRaw == null ? p : ParentRaw.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        internal virtual void CopyLocalFrom(Transform other)
        {
            localPos = other.localPos;
            localRot = other.localRot;
            localScl = other.localScl;
        }
    }

    /// <summary>Every GameObject's transform is a RectTransform. Anchors are centred, so rect comes from sizeDelta
    /// and pivot.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        internal override void CopyLocalFrom(Transform other)
        {
            base.CopyLocalFrom(other);
            if (other is RectTransform r)
            {
                pivot = r.pivot;
                sizeDelta = r.sizeDelta;
            }
        }
    }
}
