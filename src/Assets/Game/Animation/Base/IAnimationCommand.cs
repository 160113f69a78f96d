using System;

namespace Assets.Game.Animation.Base
{
    /// <summary>
    /// For use in animation engine.
    /// </summary>
    public interface IAnimationCommand
    {
        /// <summary>
        /// Signifies if animation is started
        /// </summary>
        bool IsStarted { get; set; }

        /// <summary>
        /// Starts animation sequence
        /// </summary>
        void StartAnimation();

        /// <summary>
        /// Updates animation
        /// </summary>
        /// <param name="now"></param>
        /// <returns>True while the animation goes on, false once it is finished</returns>
        bool OnAnimationUpdate(DateTime now);

        /// <summary>
        /// Stop the animation
        /// </summary>
        void StopAnimation();
    }
}
