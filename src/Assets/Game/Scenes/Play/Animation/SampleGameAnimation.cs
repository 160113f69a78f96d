using System;
using Assets.Game.Animation.Base;
using Assets.Game.Scenes.Play.Controls;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Animation
{
    /// <summary>
    /// Plays the level's solution on the grid, each move once the last one's move and pop have
    /// ended. It stops when the game ends or the grid leaves the sample game.
    /// </summary>
    public class SampleGameAnimation : MonoBehaviour, IAnimationCommand
    {
        private PlaygroundGrid _grid;
        private int _step;

        public bool IsStarted { get; set; }

        public void StartAnimation()
        {
            _grid = GetComponentInParent<PlaygroundGrid>();
            _step = 0;
        }

        public bool OnAnimationUpdate(DateTime now)
        {
            if (!_grid.IsSampleGame || _grid.IsEnded)
            {
                return false;
            }
            if (_grid.MoveAnimation.IsStarted || _grid.PopAnimation.IsStarted)
            {
                return true;
            }
            var solution = _grid.Level.Solution;
            if (_step >= solution.Count)
            {
                return false;
            }
            var move = solution[_step++];
            _grid.Move(_grid.GetRoute(_grid.GetTile(move.Key), move.Value));
            return true;
        }

        public void StopAnimation()
        {
        }
    }
}
