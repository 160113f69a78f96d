/*
 * Drives the idle and jump animations of a candy sprite built from a BoneAnimation. ChangeType
 * must run first: it caches the BoneAnimation, recolors it for the candy type and, through
 * SetNextActionTime, creates the shared random generator that Update waits on. Update runs at most
 * every 150 ms. It replays a jump loop for the single selected candy, and otherwise picks a random
 * animation every 8 to 24 seconds once the player has been idle. All candies share one generator,
 * one selected candy and one base material.
 */
using System;
using Assets.Game.Behaviours;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play.Enums;
using Assets.Game.Tools;
using SmoothMoves;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Controls
{
    public class CandyScript : CachedBehaviour
    {
        /// <summary>
        /// Longest time, in milliseconds, that a jump loop keeps replaying after SetAnimation
        /// started it.
        /// </summary>
        private const int LoopMs = 15000;

        /// <summary>
        /// Shared by all candies. It stays null until the first SetNextActionTime call, which keeps
        /// Update inert until then.
        /// </summary>
        private static System.Random _rnd = null;
        /// <summary>
        /// Only the candy stored here may keep looping, so selecting another candy ends the
        /// previous one's loop on its next update.
        /// </summary>
        private static CandyScript _selectedCandy = null;
        /// <summary>
        /// Material taken from the Type6 candy; ChangeType swaps it for the material of the
        /// requested type.
        /// </summary>
        private static Material _defaultMaterial = null;

        private int _updateIntervalMs = 150;

        private BoneAnimation _boneAnimation = null;
        private DateTime _nextActionTime;
        private string _loopAnimationName = null;
        private DateTime _lastUpdateTime;
        private DateTime _prevLoopTime;

        public void Update()
        {
            if (_rnd == null)
                return;

            var now = DateTime.Now;

            if ((now - _lastUpdateTime).TotalMilliseconds < _updateIntervalMs)
                return;

            _lastUpdateTime = now;

            if (_boneAnimation == null)
                return;

            // The loop ends once another candy is selected or 15 s have passed. While it runs, the
            // jump restarts each time the last play finishes, and the idle logic below is skipped
            // for that tick.
            if (!string.IsNullOrEmpty(_loopAnimationName))
            {
                if (_selectedCandy != this 
                 || (now - _prevLoopTime).TotalMilliseconds > LoopMs)
                {
                    _loopAnimationName = string.Empty;
                }
                else if (!_boneAnimation.isPlaying)
                {
                    try
                    {
                        AudioHelper.PlayJump2();
                        _boneAnimation.Play(_loopAnimationName);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                    }

                    return;
                }
            }

            if (!_boneAnimation.isPlaying)
            {
                // Once nothing is playing, Stand becomes the default animation that ChangeType
                // replays.
                _boneAnimation.mDefaultAnimationName = CandyAnimationType.Stand.ToString();
            }

            // This stays negative until the random deadline set by SetNextActionTime is reached.
            if ((DateTime.Now - _nextActionTime).TotalMilliseconds < 0)
                return;

            if ((DateTime.Now - FrameEventSystem.LastButtonPressedTime).TotalSeconds > 10
             && !_boneAnimation.isPlaying)
            {
                // Next(-1, 3) yields -1 to 2. A value of -1 means no action this time; 0 to 2 are
                // cast directly to CandyAnimationType values.
                var actionValue = _rnd.Next(-1, 3);
                if (actionValue != -1)
                {
                    SetAnimation((CandyAnimationType) actionValue);
                }
            }

            // The deadline is renewed even when no animation was started, so a busy player or a
            // running animation delays the next try by another 8 to 24 s.
            SetNextActionTime();
        }

        /// <summary>
        /// Clearing the selection makes every looping candy drop its loop on its next Update.
        /// </summary>
        public static void ClearLoopAnimation()
        {
            _selectedCandy = null;
        }

        public void SetAnimation(CandyAnimationType animationType)
        {
            // A jump is not played here. It is only marked as the loop, and Update starts it once
            // the current animation stops.
            if (animationType == CandyAnimationType.Jamp)
            {
                _loopAnimationName = CandyAnimationType.Jamp.ToString();
                _prevLoopTime = DateTime.Now;
                _selectedCandy = this;
            }
            else
            {
                _loopAnimationName = string.Empty;

                try
                {
                    _boneAnimation.mDefaultAnimationName = animationType.ToString();

                    if (_boneAnimation.isPlaying)
                    {
                        // Blends from the running animation with a fade length of 2 and stops all
                        // others, instead of cutting straight over.
                        _boneAnimation.CrossFade(animationType.ToString(), 2, PlayMode.StopAll);
                    }
                    else
                    {
                        _boneAnimation.Play(animationType.ToString(), PlayMode.StopAll);
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }

        public void ChangeType(CandyType type)
        {
            _loopAnimationName = string.Empty;

            // On the first call this caches the component and the base material, then starts the
            // candy in Stand.
            if (_boneAnimation == null)
            {
                _boneAnimation = transform.GetComponent<BoneAnimation>();

                if (_defaultMaterial == null)
                {
                    _defaultMaterial = WorldHelper.GetCandyMaterial(CandyType.Type6);
                }

                SetNextActionTime();
                SetAnimation(CandyAnimationType.Stand);
            }
            else
            {
                SetNextActionTime();

                // Later calls restart the current default animation from the beginning, or fall
                // back to Stand if none was set.
                if (string.IsNullOrEmpty(_boneAnimation.mDefaultAnimationName))
                {
                    SetAnimation(CandyAnimationType.Stand);
                }
                else
                {
                    _boneAnimation.Play(_boneAnimation.mDefaultAnimationName, PlayMode.StopAll);
                }
            }
            
            var material = WorldHelper.GetCandyMaterial(type);
            
            // Replaces the base material with the one for this type, then tints the Fade bone with
            // the type's color.
            _boneAnimation.SwapMaterial(_defaultMaterial, material);
            _boneAnimation.SetBoneColor("Fade", GetColor(type), 0.6f);
        }

        private void SetNextActionTime()
        {
            if (_rnd == null)
            {
                // Seeded from the current millisecond, so only 1000 distinct seeds are possible.
                _rnd = new System.Random(DateTime.Now.Millisecond);
            }

            // Schedules the next action 8 to 24 seconds from now; the upper bound is exclusive.
            _nextActionTime = DateTime.Now.AddMilliseconds(_rnd.Next(8000, 24000));
        }

        private Color GetColor(CandyType type)
        {
            switch (type)
            {
                case CandyType.Type1:
                    return ColorHelper.FromRGB(24, 66, 175);
                case CandyType.Type2:
                    return ColorHelper.FromRGB(146, 58, 0);
                case CandyType.Type3:
                    return ColorHelper.FromRGB(77, 145, 51);
                case CandyType.Type4:
                    return ColorHelper.FromRGB(58, 0, 108);
                case CandyType.Type5:
                    return ColorHelper.FromRGB(1, 59, 0);
                case CandyType.Type6:
                    return ColorHelper.FromRGB(114, 20, 20);
                case CandyType.Type7:
                    return ColorHelper.FromRGB(168, 124, 33);
            }

            // Types without a listed color fall back to red.
            return Color.red;
        }
    }
}
