using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Game.Behaviours;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Game.Controls
{
    /// <summary>
    /// A screen of the game. Shown frames form a stack: the top frame gets the Back key, taps and
    /// slides, and every frame in the stack gets the events fired with FireEvent.
    /// </summary>
    public class FrameBase : CachedBehaviour
    {
        private static readonly List<FrameBase> Stack = new List<FrameBase>();

        private readonly HashSet<Button> _subscribedButtons = new HashSet<Button>();

        public List<WidgetBase> Widgets = new List<WidgetBase>();

        [NonSerialized]
        public SystemLanguage? CurrentLanguage;

        public static IEnumerable<FrameBase> Frames
        {
            get { return Stack.Where(f => f != null).ToArray(); }
        }

        public static FrameBase TopFrame
        {
            get { return Frames.LastOrDefault(); }
        }

        /// <summary>
        /// Every frame of the loaded scene, inactive ones included.
        /// </summary>
        public static IEnumerable<FrameBase> SceneFrames
        {
            get
            {
                return SceneManager.GetActiveScene().GetRootGameObjects()
                    .SelectMany(root => root.GetComponentsInChildren<FrameBase>(true));
            }
        }

        public static T ShowFrame<T>() where T : FrameBase
        {
            var frame = SceneFrames.OfType<T>().FirstOrDefault();
            if (frame == null)
            {
                throw new InvalidOperationException("The scene has no frame " + typeof(T).Name);
            }
            frame.Show();
            return frame;
        }

        public static void Hide<T>() where T : FrameBase
        {
            var frame = GetFrameFromStack<T>();
            if (frame != null)
            {
                frame.Hide();
            }
        }

        public static T GetFrameFromStack<T>() where T : FrameBase
        {
            return Frames.OfType<T>().LastOrDefault();
        }

        /// <summary>
        /// OnEvent runs on each frame in the stack, the top one first.
        /// </summary>
        public static void FireEvent(string eventName)
        {
            foreach (var frame in Frames.Reverse())
            {
                if (frame != null && Stack.Contains(frame))
                {
                    frame.OnEvent(eventName);
                }
            }
        }

        /// <summary>
        /// Puts this frame on top of the stack; the frame beneath it is deactivated. The frame is
        /// activated when it is still the top one after Refresh.
        /// </summary>
        public void Show()
        {
            var top = TopFrame;
            if (top != null && top != this)
            {
                top.Deactivate();
            }
            Stack.Remove(this);
            Stack.Add(this);
            gameObject.SetActive(true);
            Language.TranslateFrame(this);
            SubscribeButtons();
            Refresh();
            if (TopFrame == this)
            {
                Activate();
            }
        }

        /// <summary>
        /// Takes this frame off the stack; when it was on top, the frame beneath it is activated.
        /// </summary>
        public void Hide()
        {
            var wasTop = TopFrame == this;
            Stack.Remove(this);
            gameObject.SetActive(false);
            var top = TopFrame;
            if (wasTop && top != null)
            {
                top.Activate();
            }
        }

        /// <summary>
        /// Each button whose nearest frame is this one calls ButtonClick with its own GameObject,
        /// once however often this runs.
        /// </summary>
        public void SubscribeButtons()
        {
            foreach (var button in GetComponentsInChildren<Button>(true))
            {
                if (OwnerFrame(button.transform) != this || !_subscribedButtons.Add(button))
                {
                    continue;
                }
                var buttonObject = button.gameObject;
                button.onClick.AddListener(() =>
                {
                    FrameEventSystem.LastButtonPressedTime = DateTime.Now;
                    ButtonClick(buttonObject);
                });
            }
        }

        private static FrameBase OwnerFrame(Transform transform)
        {
            for (var current = transform; current != null; current = current.parent)
            {
                var frame = current.GetComponent<FrameBase>();
                if (frame != null)
                {
                    return frame;
                }
            }
            return null;
        }

        protected IEnumerator DelayCourotine(float milliseconds, Action action)
        {
            yield return new WaitForSeconds(milliseconds / 1000f);
            action();
        }

        private void Start()
        {
            OnStart();
        }

        private void OnDestroy()
        {
            Stack.Remove(this);
        }

        protected virtual void OnStart()
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }

        public virtual void ButtonClick(GameObject buttonObject)
        {
        }

        public virtual void OnEvent(string eventName)
        {
        }

        public virtual void OnFieldClick(Vector2 mousePosition)
        {
        }

        public virtual void OnSlide(Vector2 startMousePosition, Vector2 endMousePosition)
        {
        }
    }
}
