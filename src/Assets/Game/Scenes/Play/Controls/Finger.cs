/*
 * Plays a looping tutorial hint: a finger image slides from a start offset to an end offset over a
 * tile, fades out, waits briefly and starts again. Set chooses the offsets and arrow rotation for
 * a swipe direction and moves the whole hint onto the named tile. Update then runs the slide, fade
 * and restart phases in that order, with Restart as a coroutine. The hint hides itself on start
 * outside tutorial levels.
 */
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Tools;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Game.Scenes.Play.Controls
{
    public class Finger : FrameBase
    {
        private Image _image;
        private RectTransform _arrow;
        private Vector2 _arrowPosition;
        private Vector2 StartPosition;
        private Vector2 EndPosition;
        /// <summary>
        /// Slide speed in anchored-position units per second.
        /// </summary>
        float Speed = 100;
        private bool _isRestarting;

        private RectTransform _rect;
        /// <summary>
        /// Looked up on first use and cached after that.
        /// </summary>
        private RectTransform FingerImageRect
        {
            get
            {
                if (_rect == null)
                {
                    _rect = transform.FindChild("FingerImage").GetComponent<RectTransform>();
                }

                return _rect;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            _arrow = transform.FindChild("Arrow").GetComponent<RectTransform>();
            _arrowPosition = _arrow.anchoredPosition;
            _image = FingerImageRect.GetComponent<Image>();

            if (!GamePrefs.Levels.IsTutorLevel(-1))
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Must follow OnStart, which assigns _arrow and _image. A direction not listed here keeps
        /// the previous offsets and rotation.
        /// </summary>
        public void Set(string tileName, CandyDirection direction)
        {
            switch (direction)
            {
                case CandyDirection.Left:
                    StartPosition = new Vector2(0, -50);
                    EndPosition = new Vector2(-70, -50);
                    _arrow.rotation = Quaternion.Euler(0, 0, 180);

                    break;
                case CandyDirection.Right:
                    StartPosition = new Vector2(0, -50);
                    EndPosition = new Vector2(70, -50);
                    _arrow.rotation = Quaternion.Euler(0, 0, 0);

                    break;
                case CandyDirection.Top:
                    StartPosition = new Vector2(0, -35);
                    EndPosition = new Vector2(0, 50);
                    _arrow.rotation = Quaternion.Euler(0, 0, 90);

                    break;
                case CandyDirection.Bottom:
                    StartPosition = new Vector2(0, 35);
                    EndPosition = new Vector2(0, -70);
                    _arrow.rotation = Quaternion.Euler(0, 0, 270);

                    break;
            }

            FingerImageRect.anchoredPosition = StartPosition;
            _image.color = new Color(1, 1, 1, 1);
            _isRestarting = false;

            // The tile is found by GameObject name. Its anchored position becomes the hint's
            // position, and the finger offsets are measured from there.
            var tileTransform = GameObject.Find(tileName).GetComponent<RectTransform>();

            GetComponent<RectTransform>().anchoredPosition = tileTransform.anchoredPosition;
        }

        public void Update()
        {
            // MoveTowards returns the target exactly once it is within one step, so this phase
            // ends. At 100 units per second, the 70-unit Left swipe takes 0.7 s.
            if (FingerImageRect.anchoredPosition != EndPosition)
            {
                FingerImageRect.anchoredPosition = Vector2.MoveTowards(FingerImageRect.anchoredPosition, EndPosition, Time.deltaTime * Speed);
            }
            else if (_image.color.a > 0)
            {
                // Alpha drops by 1.7 per second, so a full fade takes about 0.59 s.
                var alpha = _image.color.a - 1.7f * Time.deltaTime;

                if (alpha < 0)
                    alpha = 0;

                var color = _image.color;
                color.a = alpha;
                _image.color = color;
            }
            else if (!_isRestarting)
            {
                _isRestarting = true;
                StartCoroutine(Restart());
            }
        }

        /// <summary>
        /// After 0.35 s the finger returns to its start, fully opaque, and the slide begins again
        /// on the next Update.
        /// </summary>
        public IEnumerator Restart()
        {
            yield return new WaitForSeconds(0.35f);

            FingerImageRect.anchoredPosition = StartPosition;
            _image.color = new Color(1, 1, 1, 1);
            _isRestarting = false;
        }
    }

}
