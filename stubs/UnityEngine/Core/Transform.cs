// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, local/world TRS, UI rect values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parent_ == null ? localPos : parent_.TransformPoint(localPos);
            set => localPos = parent_ == null ? value : parent_.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent_ == null ? localRot : parent_.rotation * localRot;
            set => localRot = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parent_ == null ? localScl : Vector3.Scale(parent_.lossyScale, localScl);
        public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = FromTo(Vector3.forward, value); }

        static Quaternion FromTo(Vector3 from, Vector3 to)
        {
            to = to.normalized;
            Vector3 axis = Vector3.Cross(from, to);
            float dot = Mathf.Clamp(Vector3.Dot(from, to), -1f, 1f);
            if (axis.sqrMagnitude < 1e-12f) return dot > 0 ? Quaternion.identity : Quaternion.AngleAxis(180f, Math.Abs(from.x) < 0.9f ? Vector3.right : Vector3.up);
            return Quaternion.AngleAxis((float)Math.Acos(dot) * Mathf.Rad2Deg, axis);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        /// <summary>
        /// Adds d straight to localPosition without applying this transform's rotation, unlike
        /// Unity's Translate, which by default moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 d) => localPos += d;
        public void Rotate(Vector3 euler) => localRot = localRot * Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        internal void SetWorld(Vector3 pos, Quaternion rot, Vector3 scale)
        {
            position = pos;
            rotation = rot;
            Vector3 ps = parent_ == null ? Vector3.one : parent_.lossyScale;
            localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }
        internal virtual void CopyLocal(Transform src) { localPos = src.localPos; localRot = src.localRot; localScl = src.localScl; }

        public Transform parent { get => parent_; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount => children.Count;
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this || p == parent_) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            GameObject go = gameObject;
            Scene.ChangeActivation(go, () =>
            {
                if (parent_ == null) Scene.roots.Remove(go);
                SetParentRaw(p);
                if (p == null && !go.isAsset) Scene.roots.Add(go);
            });
            if (worldPositionStays) SetWorld(wp, wr, ws);
        }
        internal void SetParentRaw(Transform p)
        {
            parent_?.children.Remove(this);
            parent_ = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            if (index < 0) throw new UnityException("Transform child out of bounds");
            while (index >= children.Count && gameObject.lenient) NewChild("GameObject");
            if (index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        // Placeholders grow the child path asked for; other objects answer like Unity (null when missing).
        public Transform Find(string path)
        {
            Transform t = FindStrict(path);
            if (t != null || !gameObject.lenient || string.IsNullOrEmpty(path)) return t;
            t = this;
            foreach (string seg in path.Split('/'))
            {
                if (seg.Length == 0) continue;
                t = t.Child(seg) ?? t.NewChild(seg);
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        internal Transform FindStrict(string path)
        {
            if (path == null) return null;
            Transform t = this;
            foreach (string seg in path.Split('/'))
            {
                if (seg.Length == 0) continue;
                t = t.Child(seg);
                if (t == null) return null;
            }
            return t;
        }
        Transform Child(string name)
        {
            foreach (Transform c in children) if (!c.gameObject.dying && c.gameObject.name == name) return c;
            return null;
        }
        Transform NewChild(string name)
        {
            var child = new GameObject(name, true, true) { lenient = true };
            child.isAsset = false;
            child.transform.SetParentRaw(this);
            Scene.Activate(child);
            return child.transform;
        }

        public int GetSiblingIndex() => parent_ != null ? parent_.children.IndexOf(this) : Scene.roots.IndexOf(gameObject);
        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parent_?.children;
            if (list == null) { Scene.roots.Remove(gameObject); Scene.roots.Insert(Math.Max(0, Math.Min(index, Scene.roots.Count)), gameObject); return; }
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parent_) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        internal string Path() => parent_ == null ? name : parent_.Path() + "/" + name;
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>
        /// The stub treats anchoredPosition as plain localPosition, while in Unity it is offset
        /// from the anchor reference point, so the two differ unless the anchors sit at the
        /// parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

        Vector2 ParentSize => parent_ is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);
        Vector2 Size { get { Vector2 ps = ParentSize; return new Vector2(sizeDelta.x + ps.x * (anchorMax.x - anchorMin.x), sizeDelta.y + ps.y * (anchorMax.y - anchorMin.y)); } }
        public Rect rect { get { Vector2 s = Size; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 sd = sizeDelta;
            sd[i] = size - ParentSize[i] * (anchorMax[i] - anchorMin[i]);
            sizeDelta = sd;
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int i = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            Vector2 a = anchorMin; a[i] = end ? 1 : 0; anchorMin = a;
            a = anchorMax; a[i] = end ? 1 : 0; anchorMax = a;
            Vector2 sd = sizeDelta; sd[i] = size; sizeDelta = sd;
            Vector2 ap = anchoredPosition; ap[i] = end ? -inset - size * (1 - pivot[i]) : inset + size * pivot[i]; anchoredPosition = ap;
        }
        /// <summary>
        /// No null or length check is made here, so an array shorter than four throws, whereas
        /// Unity logs an error and returns.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }

        internal override void CopyLocal(Transform src)
        {
            base.CopyLocal(src);
            if (src is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
        }
    }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }
}
