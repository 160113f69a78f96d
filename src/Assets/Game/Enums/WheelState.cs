/*
 * Wheel state, with None as the default zero, plus Turned and Stopping.
 */
namespace Assets.Game.Enums
{
    /// <summary>
    /// фортуна
    /// </summary>
    public enum WheelState : byte
    {
        None = 0,
        Turned = 1,
        Stopping = 2,
    }
}
