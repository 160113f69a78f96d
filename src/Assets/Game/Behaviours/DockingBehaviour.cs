/*
 * Rescales and repositions a UI element once, comparing the current screen size with a 480x854
 * reference layout and applying the rule chosen by its DockingType.
 */
using System;
using Assets.Game.Enums;
using UnityEngine;

namespace Assets.Game.Behaviours
{
    public class DockingBehaviour : CachedBehaviour
    {
        private bool _alreadyDocking;
        public DockingType Type;

        public void Start()
        {
            InitDocking();
        }

        /// <summary>
        /// Reference resolution that every scale ratio below is computed against.
        /// </summary>
        public static readonly Vector2 BeginResolution = new Vector2(480, 854);

        public void InitDocking()
        {
            SetPosition(BeginResolution, new Vector2(Screen.width, Screen.height), Type);
        }

        private void SetPosition(Vector2 startResolution, Vector2 currentResolution, DockingType docking)
        {
            // This guard makes docking run at most once, so later InitDocking calls have no
            // effect. An unsupported type throws before the flag is set.
            if (_alreadyDocking)
            {
                return;
            }
            switch (docking)
            {
                case DockingType.Top:
                case DockingType.Bottom:
                    DockTopBottom(startResolution, currentResolution, docking);
                    break;
                case DockingType.Center:
                    DockCenter(startResolution, currentResolution);
                    break;
                default:
                    throw new NotSupportedException(gameObject.name);
            }
            _alreadyDocking = true;
        }

        private void DockCenter(Vector2 startResolution, Vector2 currentResolution)
        {
            float wScale = currentResolution.x/startResolution.x;
            float hScale = currentResolution.y/startResolution.y;

            // The larger ratio wins so the element covers the screen. At 960x1280, wScale is 2 and
            // hScale is about 1.5, giving a scale of 2.
            float scale = Math.Max(wScale, hScale);

            var rect = GetComponent<RectTransform>();
            rect.localScale = new Vector3(scale, scale, 1);
        }

        private void DockTopBottom(Vector2 startResolution, Vector2 currentResolution, DockingType type)
        {
            var rect = GetComponent<RectTransform>();
            float wScale = currentResolution.x/startResolution.x;
            float hScale = currentResolution.y/startResolution.y;

            // Width drives the scale, so half the height difference this causes is used as a
            // shift. With sizeDelta.y 100 on a 720x854 screen, wScale 1.5 and hScale 1 give an
            // offset of 25, moving Top elements down by 25 and Bottom elements up by 25.
            float offset = rect.sizeDelta.y*(wScale - hScale)/2.0F;
            if (type == DockingType.Bottom)
            {
                offset *= -1;
            }

            rect.localPosition = new Vector2(rect.localPosition.x, rect.localPosition.y*hScale - offset);
            rect.localScale = new Vector3(wScale, wScale, 1);
        }
    }
}
