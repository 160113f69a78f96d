/*
 * Five docking positions, with Center placed between Top and Bottom as 3.
 */
namespace Assets.Game.Enums
{
    public enum DockingType
    {
        Left = 0,
        Right = 1,
        Top = 2,
        Center = 3,
        Bottom = 4,
    }
}
