namespace Assets.Game.Animation.Base
{
    /// <summary>
    /// Called after an animation command ends, with that same command passed back.
    /// </summary>
    public interface IAnimationCallback
    {
        /// <summary>
        /// IAnimationCallback - post animation hook
        /// </summary>
        /// <param name="command"></param>
        void OnAfterAnimation(IAnimationCommand command);
    }
}
