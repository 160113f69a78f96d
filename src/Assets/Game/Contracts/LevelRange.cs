/*
 * Describes which block of level indexes belongs to a tothem, and maps a level index back to its
 * block and to its position inside it.
 */
using Assets.Game.Enums;
using Assets.Game.Tools;

namespace Assets.Game.Contracts
{
    public struct LevelRange
    {
        public TothemType Tothem;
        public int LevelFrom;
        public int LevelTo;
        public int LevelCount;

        private LevelRange(TothemType tothem)
        {
            Tothem = tothem;
            if (tothem == TothemType.Castle)
            {
                LevelCount = WorldHelper.BonusLevelCount;
                LevelFrom = WorldHelper.BonusLevelStart;
                LevelTo = WorldHelper.BonusLevelStart + WorldHelper.BonusLevelCount;
            }
            else
            {
                // Each ordinary tothem owns 15 levels, with LevelTo exclusive: tothem value 2
                // gives 30 up to 45.
                LevelCount = 15;
                LevelFrom = (byte) tothem*LevelCount;
                LevelTo = ((byte) tothem + 1)*LevelCount;
            }
        }

        public static LevelRange FromTothem(TothemType tothem)
        {
            return new LevelRange(tothem);
        }

        public static LevelRange FromLevelIndex(int levelIndex)
        {
            if (levelIndex >= WorldHelper.BonusLevelStart)
            {
                return FromTothem(TothemType.Castle);
            }
            // For example, index 37 gives 37/15 = 2.
            var tothem = levelIndex/15;

            return FromTothem((TothemType) tothem);
        }

        public float GetNormalizedPosition(int levelIndex)
        {
            // The result is 1 at LevelFrom and falls toward 0 near the end. With range 30 to 45,
            // index 36 gives 1 - 6/15 = 0.6. Indexes outside the range give 1.
            if (LevelFrom <= levelIndex && LevelTo > levelIndex)
            {
                return 1 - (float) (levelIndex - LevelFrom)/(LevelTo - LevelFrom);
            }
            return 1;
        }
    }
}
