using Assets.Game.Behaviours;

namespace Assets.Game.Controls
{
    /// <summary>
    /// A control outside a frame's own hierarchy that the frame relabels with it (FrameBase.Widgets).
    /// </summary>
    public class WidgetBase : CachedBehaviour
    {
    }
}
