/// <summary>
/// None is zero, so a default-initialised value carries no flag.
/// </summary>
public enum SpFlag
{
    None = 0,
    JustCreated = 1,
    MarkedForDestruction = 2,
}
/// <summary>
/// The way the pixels that lie outside of a texture are to be determined
/// </summary>
public enum SpPadStyle
{
    Transparent = 0,
    Clamp = 1,
    Repeat = 2,
}
