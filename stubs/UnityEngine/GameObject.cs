// Stand-in for the Unity engine (UnityEngine): GameObject, a named node of the scene holding a
// Transform and components, with its active state and component look-ups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _inScene;
        internal bool _live;
        internal bool _destroying;
        internal bool _dontDestroyOnLoad;

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, true)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool rectTransform, bool inScene)
        {
            this.name = name;
            var transform = rectTransform ? new RectTransform() : new Transform();
            transform._gameObject = this;
            _components.Add(transform);
            if (inScene)
            {
                _inScene = true;
                _live = true;
                Engine.Roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t._parent)
                {
                    if (!t._gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            Engine.RefreshTree(this);
        }

        public static GameObject Find(string name)
        {
            bool anchored = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var root in Engine.Roots.ToArray())
            {
                var found = FindFrom(root.transform, parts, anchored);
                if (found != null)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        private static Transform FindFrom(Transform t, string[] parts, bool anchored)
        {
            if (!t._gameObject._activeSelf)
            {
                return null;
            }
            if (t.name == parts[0])
            {
                var found = t.FindPath(parts, 1, true);
                if (found != null)
                {
                    return found;
                }
            }
            if (!anchored)
            {
                foreach (var child in t._children.ToArray())
                {
                    var found = FindFrom(child, parts, false);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                throw new ArgumentException("Cannot add a component of type " + componentType.FullName);
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    var rect = new RectTransform();
                    rect._gameObject = this;
                    transform.MoveTo(rect);
                    _components[0] = rect;
                }
                return transform;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            if (component is Behaviour behaviour)
            {
                Engine.RefreshBehaviour(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>
        /// A type that is neither a Component nor an interface just gives null here, whereas Unity
        /// throws an ArgumentException for it.
        /// </summary>
        public Component GetComponent(Type type)
        {
            foreach (var component in _components)
            {
                if (type.IsInstanceOfType(component) && !component._destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var component in _components)
            {
                if (component is T match && !component._destroyed)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (!includeInactive && !activeInHierarchy)
            {
                return found.ToArray();
            }
            foreach (var go in Engine.Walk(this, includeInactive))
            {
                found.AddRange(go.GetComponents<T>());
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t._parent)
            {
                if (t._gameObject.activeInHierarchy)
                {
                    var component = t._gameObject.GetComponent<T>();
                    if (component != null)
                    {
                        return component;
                    }
                }
            }
            return default(T);
        }
    }
}
