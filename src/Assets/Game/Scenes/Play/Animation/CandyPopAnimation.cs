/*
 * Plays a blast on the candies of a set of cells, then frees those cells after a fixed time.
 * SetTilesToPop gathers the cells, and StartAnimation finds the parent grid and starts each
 * candy's blast. OnAnimationUpdate returns true until 400 ms after its own first call, then turns
 * every gathered cell into a free field and empties the list.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Animation.Base;
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Scenes.Play.Controls.Base;
using Assets.Game.Scenes.Play.Enums;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Animation
{
    /// <summary>
    /// Blasts the candies of the given cells and then frees the cells. Cells given while it runs
    /// join the running pop.
    /// </summary>
    public class CandyPopAnimation : MonoBehaviour, IAnimationCommand
    {
        private const double DurationMs = 400;

        private readonly List<TileInfo> _tiles = new List<TileInfo>();
        private GridBase _grid;
        private DateTime _startTime;

        public bool IsStarted { get; set; }

        public IAnimationCommand SetTilesToPop(TileInfo[] tiles)
        {
            // Cells left from an earlier pop are dropped only while no pop runs, so cells given
            // mid-pop are added to the running one.
            if (!IsStarted)
            {
                _tiles.Clear();
            }
            _tiles.AddRange(tiles);
            return this;
        }

        public void StartAnimation()
        {
            _grid = GetComponentInParent<GridBase>();
            _startTime = DateTime.MinValue;
            foreach (var tile in _tiles)
            {
                _grid.GetTile(tile).Cache.FromCache<CandyScript>("Candy").SetAnimation(CandyAnimationType.Blast);
            }
        }

        public bool OnAnimationUpdate(DateTime now)
        {
            // The clock starts on the first update, not in StartAnimation, so a slow first frame
            // does not shorten the blast.
            if (_startTime == DateTime.MinValue)
            {
                _startTime = now;
            }
            // With no cells it ends on the first update. With cells, an update 250 ms in returns
            // true, and one at 400 ms frees them.
            if ((now - _startTime).TotalMilliseconds < DurationMs && _tiles.Count > 0)
            {
                return true;
            }
            foreach (var tile in _tiles)
            {
                _grid.ChangeCandy(tile, CandyInfo.Field);
            }
            _tiles.Clear();
            return false;
        }

        public void StopAnimation()
        {
        }
    }
}
