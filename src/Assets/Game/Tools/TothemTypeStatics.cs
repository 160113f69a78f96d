using Assets.Game.Contracts;
using Assets.Game.Enums;

namespace Assets.Game.Tools
{
    public static class TothemTypeStatics
    {
        /// <summary>
        /// The tothem whose level range holds the index: 15 levels each, the castle from
        /// WorldHelper.BonusLevelStart on.
        /// </summary>
        public static TothemType FromLevelIndex(int levelIndex)
        {
            return LevelRange.FromLevelIndex(levelIndex).Tothem;
        }
    }
}
