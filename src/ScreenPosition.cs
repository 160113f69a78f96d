/// <summary>
/// A 3x3 screen grid in row order: value = row * 3 + column, so LowerMiddle = 2 * 3 + 1 = 7.
/// </summary>
public enum ScreenPosition
{
    UpperLeft = 0,
    UpperMiddle = 1,
    UpperRight = 2,
    Left = 3,
    Middle = 4,
    Right = 5,
    LowerLeft = 6,
    LowerMiddle = 7,
    LowerRight = 8,
}
