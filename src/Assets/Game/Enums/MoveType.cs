/*
 * Move kinds as bit flags, so Wormhole | Arrow (3) marks both at once.
 */
using System;

namespace Assets.Game.Enums
{
    [Flags]
    public enum MoveType
    {
        None = 0,
        Wormhole = 1,
        Arrow = 2,
    }
}
