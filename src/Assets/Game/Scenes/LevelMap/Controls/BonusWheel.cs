/*
 * Spins a bonus wheel as a small state machine: TurnWheel moves it from None to Turned, StopWheel
 * from Turned to Stopping, and reaching zero speed returns it to None. Update advances at most one
 * step every 25 ms, and each step changes the speed, adds it to the angle and applies the angle to
 * the Wheel child. Events fire through FrameBase when full speed is first reached and when the
 * wheel comes to rest, and WheelFrame uses them to show its buttons.
 */
using Assets.Game.Behaviours;
using Assets.Game.Enums;
using UnityEngine;
using System;
using Assets.Game.Tools;
using Assets.Game.Controls;

namespace Assets.Game.Scenes.LevelMap.Controls
{
    public class BonusWheel : CachedBehaviour
    {
        public const string OnWheelStopped = "OnWheelStopped";
        public const string OnWheelStarted = "OnWheelStarted";

        private const int WheelUpdateMs = 25;
        /// <summary>
        /// Speeds are in degrees per step, so at full speed the wheel turns 7 degrees every step.
        /// </summary>
        private const float MaxWheelSpeed = 7f;
        private const float WheelSpeedUp = 0.25f;

        private static readonly int[] _sectors = new int[]
        {
            -12, 34, 73, 112, 152, 191, 231, 269, 309, 348
        };

        private WheelState _state;
        /// <summary>
        /// Deceleration per step while stopping; each call to TurnWheel replaces it with the
        /// stopSpeed passed in.
        /// </summary>
        private float _wheelSpeedDown = 0.05f;
        private float _currentWheelSpeed;
        /// <summary>
        /// Unwrapped angle in degrees that keeps growing past 360 and keeps its fraction, while the
        /// applied rotation is rounded to a whole number by Convert.ToInt32.
        /// </summary>
        private float _currentZ;
        private DateTime _prevTime;
        private bool _onStartEventFired;

        public void Init(int degrees)
        {
            if (degrees > 360)
            {
                degrees = 0;
                Debug.Log("Degrees > 360");
            }

            _currentZ = degrees;
            Cache.FromTransform("Wheel").rotation = Quaternion.Euler(0, 0, Convert.ToInt32(_currentZ));
        }

        /// <summary>
        /// Does nothing unless the wheel is idle, so a spin cannot be restarted midway; each spin
        /// starts again from speed 0.
        /// </summary>
        public void TurnWheel(float stopSpeed)
        {
            if (_state != WheelState.None)
            {
                return;
            }

            _currentWheelSpeed = 0;
            _wheelSpeedDown = stopSpeed;
            _onStartEventFired = false;
            _state = WheelState.Turned;
        }

        public void StopWheel()
        {
            if (_state != WheelState.Turned)
            {
                return;
            }

            _state = WheelState.Stopping;
        }

        private void Update()
        {
            // Steps are timed with wall-clock time, and each step moves the same amount however
            // long the gap between frames was.
            if ((DateTime.Now - _prevTime).TotalMilliseconds < WheelUpdateMs)
            {
                return;
            }

            _prevTime = DateTime.Now;

            switch (_state)
            {
                case WheelState.Turned:
                    NextWheelTurn();
                    break;
                case WheelState.Stopping:
                    NextWheelStoppingStep();
                    break;
            }
        }

        private void NextWheelTurn()
        {
            _currentWheelSpeed += WheelSpeedUp;

            // Starting from 0, the speed reaches exactly 7 on the 28th step, so the cap and the
            // one-time OnWheelStarted event come on the 29th step, when it would reach 7.25.
            if (_currentWheelSpeed > MaxWheelSpeed)
            {
                _currentWheelSpeed = MaxWheelSpeed;

                if (!_onStartEventFired)
                {
                    FrameBase.FireEvent(OnWheelStarted);
                    _onStartEventFired = true;
                }
            }

            _currentZ += _currentWheelSpeed;
            Cache.FromTransform("Wheel").rotation = Quaternion.Euler(0, 0, Convert.ToInt32(_currentZ));
        }

        private void NextWheelStoppingStep()
        {
            // From full speed 7 with a stopSpeed of 0.05, the wheel slows for about 140 steps,
            // roughly 3.5 seconds at 25 ms per step; stopping earlier decelerates from the current
            // speed.
            _currentWheelSpeed -= _wheelSpeedDown;

            if (_currentWheelSpeed < 0)
            {
                _currentWheelSpeed = 0;

                // The final step adds no rotation, so the wheel rests at the angle of the previous
                // step.
                FinishSpin();

                return;
            }

            _currentZ += _currentWheelSpeed;
            Cache.FromTransform("Wheel").rotation = Quaternion.Euler(0, 0, Convert.ToInt32(_currentZ));
        }

        private void FinishSpin()
        {
            _state = WheelState.None;
            FrameBase.FireEvent(OnWheelStopped);
        }
    }
}
