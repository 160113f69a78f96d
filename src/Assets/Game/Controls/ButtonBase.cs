namespace Assets.Game.Controls
{
    /// <summary>
    /// Base of the map buttons.
    /// </summary>
    public class ButtonBase : WidgetBase
    {
    }
}
