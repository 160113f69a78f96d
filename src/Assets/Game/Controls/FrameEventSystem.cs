using System;
using System.Linq;
using Assets.Game.Animation;
using Assets.Game.Controls.Base;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Controls
{
    /// <summary>
    /// One in each scene: shows the outermost frames that are active when the scene loads, runs the shared
    /// animations, and turns the Back key, taps and slides into calls on the frames.
    /// </summary>
    public class FrameEventSystem : MonoBehaviour
    {
        public static FrameEventSystem Instance;

        public static readonly AnimationComposite Animation = new AnimationComposite();

        public static DateTime LastButtonPressedTime;

        private FrameBase[] _framesToShow;
        private bool _isPressed;
        private Vector2 _pressPosition;

        private void Awake()
        {
            Instance = this;
            // Animations of the scene that was unloaded stop with it.
            Animation.Dispose();
        }

        private void Start()
        {
            // A frame inside another frame is a part of it, shown by its code when needed.
            _framesToShow = FrameBase.SceneFrames
                .Where(f => f.gameObject.activeInHierarchy && (f.transform.parent == null || f.transform.parent.GetComponentInParent<FrameBase>() == null))
                .ToArray();
        }

        private void Update()
        {
            if (_framesToShow != null)
            {
                var frames = _framesToShow;
                _framesToShow = null;
                foreach (var frame in frames.Where(f => f != null && f.gameObject.activeInHierarchy))
                {
                    frame.Show();
                }
            }

            Animation.OnAnimationUpdate(DateTime.Now);

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                var top = FrameBase.TopFrame;
                if (top != null)
                {
                    top.OnEvent("BackButton");
                }
            }

            if (Input.GetMouseButtonDown(0))
            {
                _isPressed = true;
                _pressPosition = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0) && _isPressed)
            {
                _isPressed = false;
                OnRelease(_pressPosition, Input.mousePosition);
            }
        }

        private void OnRelease(Vector2 start, Vector2 end)
        {
            var top = FrameBase.TopFrame;
            if (top == null || FrameBase.Frames.OfType<ISlideBlockControl>().Any(f => f.IsSlideBlocked))
            {
                return;
            }
            if (GameConstants.Vectors.ToDirection(start, end) == Vector2.zero)
            {
                top.OnFieldClick(end);
            }
            else
            {
                top.OnSlide(start, end);
            }
        }

        /// <summary>
        /// Forgets a press in progress, so its release is neither a tap nor a slide.
        /// </summary>
        public void ClearMouseMove()
        {
            _isPressed = false;
        }

        /// <summary>
        /// Relabels every frame of the scene in the current language and tells the shown frames.
        /// </summary>
        public void RefreshLanguage()
        {
            foreach (var frame in FrameBase.SceneFrames)
            {
                Language.TranslateFrame(frame);
            }
            FrameBase.FireEvent("OnLanguageChanged");
        }
    }
}
