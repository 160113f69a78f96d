/*
 * Directions 0 to 3; Min aliases Left, Max is one past Bottom, and None is -1.
 */
namespace Assets.Game.Enums
{
    public enum CandyDirection
    {
        None = -1,
        Left = 0,
        Right = 1,
        Top = 2,
        Bottom = 3,
        Max = 4,
        Min = 0,

    }
}
