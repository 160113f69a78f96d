// Stand-in for the Unity engine (UnityEngine): Transform (the hierarchy and local/world placement)
// and RectTransform (UI rectangles; UI world space is screen pixels, y up).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        internal Transform _parent;

        [NonSerialized]
        internal readonly List<Transform> _children = new List<Transform>();

        private Vector3 _localPosition = Vector3.zero;
        private Quaternion _localRotation = new Quaternion(0f, 0f, 0f, 1f);
        private Vector3 _localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent)
            {
                return;
            }
            for (var t = parent; t != null; t = t._parent)
            {
                if (t == this)
                {
                    throw new InvalidOperationException("A transform cannot be its own ancestor.");
                }
            }
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;

            Detach();
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
                Engine.SetInScene(_gameObject, parent._gameObject._inScene);
            }
            else if (_gameObject._inScene)
            {
                Engine.Roots.Add(_gameObject);
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                var parentScale = parent != null ? parent.lossyScale : Vector3.one;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            Engine.RefreshTree(_gameObject);
        }

        // Takes this transform out of its parent's children, or out of the scene roots.
        internal void Detach()
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
                _parent = null;
            }
            else
            {
                Engine.Roots.Remove(_gameObject);
            }
        }

        // Hands parent, children, sibling place and placement over to a replacing transform.
        internal void MoveTo(Transform other)
        {
            other._parent = _parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(this)] = other;
            }
            other._children.AddRange(_children);
            foreach (var child in _children)
            {
                child._parent = other;
            }
            _children.Clear();
            other._localPosition = _localPosition;
            other._localRotation = _localRotation;
            other._localScale = _localScale;
            _parent = null;
        }

        public void DetachChildren()
        {
            foreach (var child in _children.ToArray())
            {
                child.SetParent(null, true);
            }
        }

        public Transform Find(string name)
        {
            return FindPath(name.Split('/'), 0, false);
        }

        [Obsolete("FindChild has been deprecated. Use Find instead.")]
        public Transform FindChild(string name)
        {
            return Find(name);
        }

        internal Transform FindPath(string[] parts, int index, bool activeOnly)
        {
            if (index >= parts.Length)
            {
                return this;
            }
            if (parts[index].Length == 0)
            {
                return FindPath(parts, index + 1, activeOnly);
            }
            foreach (var child in _children)
            {
                if (child.name == parts[index] && (!activeOnly || child._gameObject._activeSelf))
                {
                    var found = child.FindPath(parts, index + 1, activeOnly);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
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

        public Vector3 lossyScale
        {
            // The parent and local scales are multiplied per axis, with any rotation between them
            // ignored, whereas Unity's lossyScale takes rotation into account when it approximates
            // the world scale.
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            var inParent = _localPosition + _localRotation * Vector3.Scale(_localScale, position);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            var inParent = _parent == null ? position : _parent.InverseTransformPoint(position);
            var local = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
            return new Vector3(Divide(local.x, _localScale.x), Divide(local.y, _localScale.y), Divide(local.z, _localScale.z));
        }

        private static float Divide(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }
    }

    public sealed class RectTransform : Transform
    {
        private Vector2 _sizeDelta = new Vector2(100f, 100f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
            set { _pivot = value; }
        }

        public Vector2 anchoredPosition
        {
            // This is just localPosition because the stub has no anchors. In Unity,
            // anchoredPosition is measured from the anchors' reference point and matches
            // localPosition only when that point coincides with the parent's pivot.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                // The size here is sizeDelta alone. In Unity, sizeDelta is added to the part of
                // the parent's size spanned by stretched anchors, so the two agree only when all
                // anchors meet at one point.
                return new Rect(-_pivot.x * _sizeDelta.x, -_pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y);
            }
        }
    }
}
