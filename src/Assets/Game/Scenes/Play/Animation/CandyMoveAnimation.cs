using System;
using Assets.Game.Animation.Base;
using Assets.Game.Scenes.Play.Contracts;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Animation
{
    /// <summary>
    /// Carries a candy along a route. When the command ends the candy is on the last tile and the
    /// first tile is a free field.
    /// </summary>
    public class CandyMoveAnimation : MonoBehaviour, IAnimationCommand
    {
        private const double StepMs = 200;

        private TileRoute _route;
        private CandyInfo _candy;
        private Transform _candyTransform;
        private DateTime _startTime;

        public bool IsStarted { get; set; }

        public IAnimationCommand Move(TileRoute route)
        {
            _route = route;
            return this;
        }

        public void StartAnimation()
        {
            var first = _route.PointList[0];
            _candy = first.Candy;
            _candyTransform = first.Cache.FromTransform("Candy");
            _startTime = DateTime.MinValue;
        }

        public bool OnAnimationUpdate(DateTime now)
        {
            if (_startTime == DateTime.MinValue)
            {
                _startTime = now;
            }
            var points = _route.PointList;
            var first = points[0];
            var last = points[points.Count - 1];
            var steps = points.Count - 1;
            var progress = Mathf.Clamp01((float)((now - _startTime).TotalMilliseconds / (StepMs * steps)));

            // The candy stays a child of the first tile and is shifted by the way gone so far.
            var at = progress * steps;
            var step = Mathf.Min((int)at, steps - 1);
            var position = Vector3.Lerp(points[step].localPosition, points[step + 1].localPosition, at - step);
            _candyTransform.localPosition = position - first.localPosition;
            if (progress < 1)
            {
                return true;
            }

            _candyTransform.localPosition = Vector3.zero;
            first.Playground.ChangeCandy(first.Info, CandyInfo.Field);
            first.Playground.ChangeCandy(last.Info, _candy);
            return false;
        }

        public void StopAnimation()
        {
        }
    }
}
