// Stand-in for the Unity engine (UnityEngine): Object, the base of scene objects and assets, with
// Unity's null rule for destroyed objects, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized]
        internal bool _destroyed;

        [NonSerialized]
        private string _name = string.Empty;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value ?? string.Empty;
        }

        internal static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            // When Engine.InFrame is false and the delay is zero or less, the object is destroyed
            // at once here, whereas Unity always holds a Destroy call until after the current
            // update loop.
            if (!Engine.InFrame && t <= 0f)
            {
                Engine.DestroyNow(obj);
                return;
            }
            Engine.ScheduleDestroy(obj, Time.time + Math.Max(0f, t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target is Component c ? c.gameObject : null);
            if (!IsNull(go))
            {
                var root = go.transform;
                while (root._parent != null)
                {
                    root = root._parent;
                }
                root._gameObject._dontDestroyOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var obj in FindObjectsOfType(typeof(T)))
            {
                found.Add((T)obj);
            }
            return found.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var root in Engine.Roots.ToArray())
            {
                foreach (var go in Engine.Walk(root, includeInactive: false))
                {
                    if (type.IsInstanceOfType(go))
                    {
                        found.Add(go);
                    }
                    foreach (var component in go._components)
                    {
                        if (type.IsInstanceOfType(component))
                        {
                            found.Add(component);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        private static Object Clone(Object original)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var sourceObject = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceObject == null)
            {
                // A plain Object is copied field by field here, private and [NonSerialized] fields
                // included, whereas Unity's Instantiate copies only serialized state into the new
                // instance.
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CloneObjects(sourceObject, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component source)
                {
                    CopyFields(source, (Component)pair.Value, map);
                }
            }

            root.name = sourceObject.name + "(Clone)";
            root.transform.position = sourceObject.transform.position;
            root.transform.rotation = sourceObject.transform.rotation;
            Engine.EnterScene(root);
            return map[original];
        }

        private static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform, false);
            copy._activeSelf = source._activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform._parent = parent;
                parent._children.Add(copy.transform);
            }
            foreach (var component in source._components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone._gameObject = copy;
                copy._components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform._children)
            {
                CloneObjects(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Unity serialization: the engine's own components copy their whole state; game
        // components copy public fields. [NonSerialized], readonly, delegate and UnityEvent fields
        // keep what the new component's initializers gave them.
        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            var engineAssembly = typeof(Object).Assembly;
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (var field in type.GetFields(flags))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly || field.IsLiteral)
                    {
                        continue;
                    }
                    // Private fields of game components are skipped here even when marked
                    // [SerializeField], which Unity's copy would carry over.
                    if (type.Assembly != engineAssembly && !field.IsPublic)
                    {
                        continue;
                    }
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType) || typeof(UnityEventBase).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Other reference values, such as instances of [Serializable] classes, end up shared
            // between the original and the clone here, whereas Unity's serialized copy gives the
            // clone its own instances.
            return value;
        }
    }
}
