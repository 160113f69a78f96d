/*
 * Exposes whether sliding is currently blocked for a control.
 */
namespace Assets.Game.Controls.Base
{
    public interface ISlideBlockControl
    {
        bool IsSlideBlocked { get; }
    }
}
