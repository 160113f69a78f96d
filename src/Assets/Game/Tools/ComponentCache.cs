/*
 * Looks up components below one owner and remembers each hit. The key joins the type's full name
 * and the path, so one path can hold entries for several types. A cached entry the engine reports
 * destroyed is searched again and replaced, while a failed search is not stored and is retried on
 * the next call. The From methods only fix the type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Game.Tools
{
    /// <summary>
    /// Finds components on the children of its owner by an "a/b" path, or on the owner itself for
    /// an empty path, and keeps what it found.
    /// </summary>
    public class ComponentCache
    {
        private readonly Component _owner;
        private readonly Dictionary<string, Component> _items = new Dictionary<string, Component>();

        public ComponentCache(Component owner)
        {
            _owner = owner;
        }

        public T FromCache<T>(string path) where T : Component
        {
            // For example, Text at "Score/Value" is keyed "UnityEngine.UI.Text:Score/Value".
            var key = typeof(T).FullName + ":" + path;
            Component item;
            if (_items.TryGetValue(key, out item) && item != null)
            {
                return (T)item;
            }
            var transform = string.IsNullOrEmpty(path) ? _owner.transform : _owner.transform.Find(path);
            var component = transform == null ? null : transform.GetComponent<T>();
            if (component != null)
            {
                _items[key] = component;
            }
            return component;
        }

        public Text FromText(string path)
        {
            return FromCache<Text>(path);
        }

        public Image FromImage(string path)
        {
            return FromCache<Image>(path);
        }

        public Transform FromTransform(string path)
        {
            return FromCache<Transform>(path);
        }

        public Button FromButton(string path)
        {
            return FromCache<Button>(path);
        }
    }
}
