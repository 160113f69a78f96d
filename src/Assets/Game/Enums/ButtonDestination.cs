/*
 * Four button sides numbered 0 to 3, with None after them as 4.
 */
namespace Assets.Game.Enums
{
    public enum ButtonDestination
    {
        Top = 0,
        Bottom = 1,
        Left = 2,
        Right = 3,
        None = 4,
    }
}
