/*
 * Tracks the moves left in a level and shows them with a three-star rating. Init must be called
 * first with the level's energy. Moves left equal the energy count plus any appended energy minus
 * the moves made. This can go negative, and each step below zero costs a star.
 */
using Assets.Game.Behaviours;
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Tools;
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Scenes.Play.Controls
{
    public class EnergyBar : CachedBehaviour
    {
        private static readonly Color ActiveColor = Color.white;
        private static readonly Color NotActiveColor = ColorHelper.FromRGB(158, 91, 17, 166);

        private EnergyInfo _energy;
        private ObscuredInt _currentMoveCount;
        private ObscuredInt _energyOffset = 0;

        public bool IsStarted = false;
        
        public void Init(EnergyInfo info)
        {
            _energy = info;
            _currentMoveCount = 0;
            _energyOffset = 0;

            RefreshStars();

            IsStarted = true;
        }

        public bool NextMove()
        {
            _currentMoveCount++;

            // Play continues while MovesCount is at least -1. With energy 5, calls one to six
            // succeed (MovesCount 4 down to -1) and the seventh stops the bar.
            if (MovesCount < -1)
            {
                Stop();
                return false;
            }

            if (MovesCount >= 0)
            {
                Cache.FromText("Moves/Count").text = MovesCount.ToString();
            }

            return true;
        }

        public void UndoMove()
        {
            _currentMoveCount--;
            RefreshStars();
        }

        public void AppendEnergy(int count)
        {
            _energyOffset += count;
        }

        public void Stop()
        {
            IsStarted = false;
        }

        public int MovesCount
        {
            // Summed as long, then narrowed to int.
            get { return (int)((long) _energy.Count + _energyOffset - _currentMoveCount); }
        }

        public byte StarsCount
        {
            // Computes 3 + MovesCount clamped to 0..3: zero or more moves gives 3 stars, -1 gives
            // 2, -2 gives 1, and -3 or less gives 0.
            get { return (byte)Math.Max(0, Math.Min(3, 3 + MovesCount)); }
        }

        public void RefreshStars()
        {
            byte active = StarsCount;

            // With no moves left, one more star is dimmed. For example, MovesCount 0 gives 3 stars
            // but lights only 2 and shows "-".
            if (MovesCount < 1)
            {
                active--;
            }

            for (int i = 1; i < 4; i++)
            {
                var color = ActiveColor;

                if (i > active)
                {
                    color = NotActiveColor;
                }

                Cache.FromImage("Stars/Star_" + i).color = color;
            }

            if (active < 3)
            {
                Cache.FromText("Moves/Count").text = "-";
            }
            else
            {
                Cache.FromText("Moves/Count").text = MovesCount.ToString();
            }
        }
    }
}
