/*
 * Bobs its object between its starting local y and that y plus OffsetY at 100 units per second.
 * Start caches the transform and base y, then Update steps y and flips _velocity at either bound.
 */
using Assets.Game.Behaviours;
using UnityEngine;
using UnityEngine.UI;
using Assets.Game.Tools;

namespace Assets.Game.Scenes.Play.Controls
{
    public class TopDownAnimationControl : CachedBehaviour
    {
        private float _beginY;
        public int OffsetY;

        private Transform _transform;
        private float _velocity = 100F;

        public void Start()
        {
            if (_transform == null)
            {
                _transform = gameObject.transform;
            }

            _beginY = _transform.localPosition.y;
        }



        public void Update()
        {
            _transform.localPosition = new Vector2(_transform.localPosition.x, _transform.localPosition.y + _velocity * Time.deltaTime);

            // The flip comes after the step, so y can pass a bound by one frame's step.
            if (_transform.localPosition.y >= _beginY + OffsetY)
            {
                _velocity = -100f;
            }
            else
                if (_transform.localPosition.y < _beginY)
                {
                    _velocity = 100f;
                }
        }
    }
}
