using System.Collections.Generic;
using Assets.Game.Enums;

namespace Assets.Game.Scenes.Play.Contracts
{
    /// <summary>
    /// A level as its file gives it: the move allowance, the board and the winning moves.
    /// </summary>
    public class LevelInfo
    {
        /// <summary>
        /// Place on the level road; bonus levels, being off the road, take their Number.
        /// </summary>
        public int LevelIndex;

        /// <summary>
        /// The level's id, unique across packs; a saved game keeps it as LevelSeed.
        /// </summary>
        public int Number;

        public int Moves;

        /// <summary>
        /// Candy types by [column, row], row 0 at the bottom.
        /// </summary>
        public CandyType[,] Board;

        /// <summary>
        /// The winning moves in order: the tile to swipe and the way.
        /// </summary>
        public List<KeyValuePair<TileInfo, CandyDirection>> Solution;
    }
}
