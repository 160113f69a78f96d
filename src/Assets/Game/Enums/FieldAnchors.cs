/*
 * Field anchors as bit flags: Left, Right, Top and Bottom take one bit each, and the named
 * combinations OR them together, so TopLeft is 4 | 1 = 5 and TopLeftRightBottom is 15. Test a
 * single side with HasFlag or a bitwise AND.
 */
using System;
namespace Assets.Game.Enums
{
    [Flags]
    public enum FieldAnchors
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        TopLeft = Top | Left,
        BottomLeft = Bottom | Left,
        TopRight = Top | Right,
        BottomRight = Bottom | Right,
        LeftRight = Left | Right,
        TopLeftRight = Top | Left | Right,
        BottomLeftRight = Bottom | Left | Right,
        TopRightBottom = Right | Top | Bottom,
        TopLeftBottom = Left | Top | Bottom,
        TopLeftRightBottom = TopLeftRight | Bottom, ///bottom + left + right + top

        TopBottom = Top | Bottom,

    }
}
