// Stand-in for Unity's Transform and RectTransform. Every GameObject here carries a RectTransform (a plain
// simplification); a transform's position is its anchored position plus the anchor point in its parent's rect.
using System.Collections;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector2 anchoredPos;
        internal float posZ;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 scale = Vector3.one;
        internal Vector2 anchorMinV = new Vector2(0.5f, 0.5f);
        internal Vector2 anchorMaxV = new Vector2(0.5f, 0.5f);
        internal Vector2 pivotV = new Vector2(0.5f, 0.5f);
        internal Vector2 size = new Vector2(100f, 100f);

        internal Transform()
        {
        }

        // Size of this transform's rect.
        internal Vector2 RectSize
        {
            get
            {
                if (parentTr == null && go.Find(typeof(Canvas)) is Canvas c && c.renderMode != RenderMode.WorldSpace)
                    return new Vector2(Screen.width, Screen.height);   // a root canvas covers the screen
                Vector2 p = parentTr == null ? Vector2.zero : parentTr.RectSize;
                return new Vector2(p.x * (anchorMaxV.x - anchorMinV.x) + size.x, p.y * (anchorMaxV.y - anchorMinV.y) + size.y);
            }
        }

        // Where anchoredPosition (0, 0) sits in the parent's local space.
        internal Vector2 AnchorReference
        {
            get
            {
                if (parentTr == null)
                    return Vector2.zero;
                Vector2 p = parentTr.RectSize, pp = parentTr.pivotV;
                return new Vector2(p.x * (anchorMinV.x + (anchorMaxV.x - anchorMinV.x) * pivotV.x - pp.x),
                    p.y * (anchorMinV.y + (anchorMaxV.y - anchorMinV.y) * pivotV.y - pp.y));
            }
        }

        public Vector3 localPosition
        {
            get { Vector2 r = AnchorReference; return new Vector3(r.x + anchoredPos.x, r.y + anchoredPos.y, posZ); }
            set { Vector2 r = AnchorReference; anchoredPos = new Vector2(value.x - r.x, value.y - r.y); posZ = value.z; }
        }

        public Quaternion localRotation
        {
            get => localRot;
            set => localRot = value;
        }

        public Vector3 localScale
        {
            get => scale;
            set => scale = value;
        }

        /// <summary>
        /// Internal in this stub, as is InverseTransformPoint, so scripts cannot call them, unlike
        /// Unity, where both are public.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 l = localPosition + Quaternion.Rotate(localRot, Vector3.Scale(scale, p));
            return parentTr == null ? l : parentTr.TransformPoint(l);
        }

        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 p = parentTr == null ? w : parentTr.InverseTransformPoint(w);
            p = Quaternion.Rotate(Quaternion.Inverse(localRot), p - localPosition);
            return new Vector3(Div(p.x, scale.x), Div(p.y, scale.y), Div(p.z, scale.z));
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Vector3 position
        {
            get => parentTr == null ? localPosition : parentTr.TransformPoint(localPosition);
            set => localPosition = parentTr == null ? value : parentTr.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTr == null ? localRot : Quaternion.Mul(parentTr.rotation, localRot);
            set => localRot = parentTr == null ? value : Quaternion.Mul(Quaternion.Inverse(parentTr.rotation), value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => parentTr == null ? scale : Vector3.Scale(parentTr.lossyScale, scale);

        public void Rotate(Vector3 axis, float angle)
        {
            localRot = Quaternion.Mul(localRot, Quaternion.AngleAxis(angle, axis));
        }

        // Along the local axes, which a negative scale mirrors (the scripts face left or right by the x scale's sign).
        public void Translate(Vector3 translation)
        {
            // Unity's Translate moves along the local axes by rotation alone, ignoring scale, so a
            // negative scale does not flip the move there as it does in this stub.
            Vector3 s = lossyScale;
            translation = new Vector3(s.x < 0 ? -translation.x : translation.x, s.y < 0 ? -translation.y : translation.y, translation.z);
            position = position + Quaternion.Rotate(rotation, translation);
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public Transform parent
        {
            get => parentTr;
            set => SetParent(value);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTr != null)
                    t = t.parentTr;
                return t;
            }
        }

        public int childCount => children.Count;

        // A prefab-made or field-made object makes blank children up to the index asked for (see Prefabs.cs).
        public Transform GetChild(int index)
        {
            while (go.autoAdd && !go.destroyed && index >= children.Count)
                Prefabs.NewChild(go, "Child" + children.Count, go.depth + 1);
            if (index < 0 || index >= children.Count)
                throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            if (parent == parentTr)
                return;
            for (Transform t = parent; t != null; t = t.parentTr)
                if (t == this)
                    return;
            Vector3 pos = position, lossy = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            if (parentTr != null)
                parentTr.children.Remove(this);
            parentTr = parent;
            if (parent != null)
            {
                parent.children.Add(this);
                Runtime.MoveToScene(go, parent.go.scene);
            }
            rotation = rot;
            Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
            scale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
            position = pos;
            if (was != go.activeInHierarchy)
                Runtime.ActivityChanged(go, was);
        }

        public int GetSiblingIndex() => parentTr == null ? 0 : parentTr.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (parentTr == null)
                return;
            List<Transform> list = parentTr.children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // A path goes on through each child of that name in turn, as Unity's does.
        public Transform Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, 2);
            foreach (Transform c in children)
                if (c.go.objName == parts[0])
                {
                    Transform found = parts.Length == 1 ? c : c.Find(parts[1]);
                    if (found != null)
                        return found;
                }
            return null;
        }

        public Transform FindChild(string name) => Find(name);

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
                yield return children[i];
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public enum Edge
        {
            Left,
            Right,
            Top,
            Bottom
        }

        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get => anchoredPos;
            set => anchoredPos = value;
        }

        public Vector3 anchoredPosition3D
        {
            get => new Vector3(anchoredPos.x, anchoredPos.y, posZ);
            set { anchoredPos = value; posZ = value.z; }
        }

        public Vector2 anchorMin
        {
            get => anchorMinV;
            set => anchorMinV = value;
        }

        public Vector2 anchorMax
        {
            get => anchorMaxV;
            set => anchorMaxV = value;
        }

        public Vector2 pivot
        {
            get => pivotV;
            set => pivotV = value;
        }

        public Vector2 sizeDelta
        {
            get => size;
            set => size = value;
        }

        public Rect rect
        {
            get
            {
                Vector2 s = RectSize;
                return new Rect(-pivotV.x * s.x, -pivotV.y * s.y, s.x, s.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 p = parentTr == null ? Vector2.zero : parentTr.RectSize;
            if (i == 0)
                this.size.x = size - p.x * (anchorMaxV.x - anchorMinV.x);
            else
                this.size.y = size - p.y * (anchorMaxV.y - anchorMinV.y);
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool vertical = edge == Edge.Top || edge == Edge.Bottom;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float a = end ? 1f : 0f;
            if (vertical)
            {
                anchorMinV.y = anchorMaxV.y = a;
                this.size.y = size;
                anchoredPos.y = end ? -inset - size * (1f - pivotV.y) : inset + size * pivotV.y;
            }
            else
            {
                anchorMinV.x = anchorMaxV.x = a;
                this.size.x = size;
                anchoredPos.x = end ? -inset - size * (1f - pivotV.x) : inset + size * pivotV.x;
            }
        }
    }
}
