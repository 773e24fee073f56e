// Stands in for the Unity engine's Transform and RectTransform: a real hierarchy of local
// position, rotation and scale, with world values derived from the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Changes the parent and keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            Attach(newParent);
            position = pos;
            rotation = rot;
            _localScale = newParent == null ? scale : Divide(scale, newParent.lossyScale);
            Engine.ActiveChanged(gameObject);
        }

        internal void Attach(Transform newParent)
        {
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
        }

        internal void CopyLocal(Transform from)
        {
            _localPosition = from._localPosition;
            _localRotation = from._localRotation;
            _localScale = from._localScale;
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self)
            {
                _localRotation = _localRotation * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>The rect's size, set by the host.</summary>
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Treats sizeDelta as the full size and fixes the pivot at the centre, so x and y are
        /// always minus half the size; in Unity sizeDelta is the size only when the anchors meet,
        /// and the offset follows the pivot. For example, with a pivot of (0, 0) and size 100 by
        /// 40, Unity gives (0, 0) where this gives (-50, -20).
        /// </summary>
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        /// <summary>The rect's lower-left corner in its parent.</summary>
        public Vector2 offsetMin
        {
            // Measured from the parent's origin here, whereas Unity measures offsetMin from the
            // lower-left anchor.
            get { return (Vector2)localPosition - sizeDelta / 2; }
        }
    }
}
