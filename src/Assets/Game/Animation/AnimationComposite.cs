/*
 * Runs a set of child animation commands as one command, ticking them together at most once every
 * 16 ms and retiring each child as soon as it reports it is done. AddAnimation starts a child at
 * once and stores its optional callback at the same index in a parallel list, so both lists must
 * stay aligned for the callback lookup during updates. OnAnimationUpdate stops finished or
 * throwing children and then invokes their callbacks. Dispose stops whatever is still running
 * without invoking any callback. The composite itself cannot be started or stopped directly.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Animation.Base;
using UnityEngine;

namespace Assets.Game.Animation
{
    public class AnimationComposite : IDisposable, IAnimationCommand
    {
        private DateTime _prevTime;
        private readonly List<IAnimationCommand> _animations = new List<IAnimationCommand>();
        private readonly List<IAnimationCallback> _callbackAnimations = new List<IAnimationCallback>();

        /// <summary>
        /// The callback may be null; the null entry is still added so that the animation and
        /// callback lists keep the same indexes.
        /// </summary>
        public void AddAnimation(IAnimationCommand animation, IAnimationCallback callback = null)
        {
            _animations.Add(animation);
            _callbackAnimations.Add(callback);
            animation.StartAnimation();
            animation.IsStarted = true;
        }

        public bool OnAnimationUpdate(DateTime now)
        {
            // A call made 10 ms after the last accepted tick returns false without touching any
            // child. _prevTime starts at DateTime.MinValue, so the first call always passes.
            if ((now - _prevTime).TotalMilliseconds < 16.0)
            {
                return false;
            }
            _prevTime = now;
            for (int i = 0; i < _animations.Count; i++)
            {
                var anim = _animations[i];
                if (anim != null)
                {

                    bool isContinue = false;
                    try
                    {
                        isContinue = anim.OnAnimationUpdate(now);
                    }
                    catch (Exception ex)
                    {

                        // An exception from a child counts as finished, so one throwing animation
                        // is retired without stopping the update of the others.
                        Debug.LogException(ex);
                        isContinue = false;
                    }
                    if (!isContinue)
                    {
                        try
                        {
                            // The callback is read before both entries are removed. The i-- keeps
                            // the loop on the element that shifted into this slot.
                            var callback = _callbackAnimations[i];
                            _callbackAnimations.RemoveAt(i);
                            _animations.RemoveAt(i);
                            i--;
                            anim.StopAnimation();
                            anim.IsStarted = false;
                            if (callback != null)
                            {
                                callback.OnAfterAnimation(anim);
                            }
                        }
                        catch (Exception ex)
                        {

                            Debug.LogException(ex);
                        }

                    }
                
                }
                else
                {
                    _animations.RemoveAt(i);
                    i--;
                }
            }
            // True means a tick was processed, not that any animations remain.
            return true;
        }

        public void Dispose()
        {
            if (_animations.Count > 0)
            {
                for (int i = 0; i < _animations.Count; i++)
                {
                    var anim = _animations[i];
                    if (anim != null)
                    {
                        try
                        {
                            anim.StopAnimation();
                            anim.IsStarted = false;
                        }
                        catch (Exception ex)
                        {
                            Debug.LogException(ex);
                        }
                    }
                }
                _animations.Clear();
                _callbackAnimations.Clear();
            }
        }


        public void StartAnimation()
        {
            throw new NotSupportedException();
        }

        public void StopAnimation()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reports started while any child still reports started.
        /// </summary>
        public bool IsStarted
        {
            get
            {

                foreach (var animation in _animations)
                {
                    if (animation.IsStarted)
                    {
                        return true;
                    }
                }
                return false;
            }
            set { throw new NotSupportedException(); }
        }
    }
}
