using Assets.Game.Enums;

namespace Assets.Game.Scenes.Play.Contracts
{
    /// <summary>
    /// What a cell holds: one of the seven candy colours or a system type such as a free field.
    /// </summary>
    public class CandyInfo
    {
        public CandyType Type;

        public static CandyInfo Empty
        {
            get { return new CandyInfo { Type = CandyType.None }; }
        }

        public static CandyInfo Field
        {
            get { return new CandyInfo { Type = CandyType.Field }; }
        }

        public static bool IsCandies(CandyType type)
        {
            return type >= CandyType.Min && type <= CandyType.Max;
        }

        /// <summary>
        /// A candy may move onto a cell of a system type.
        /// </summary>
        public static bool IsSystem(CandyType type)
        {
            return type == CandyType.None || type == CandyType.Field;
        }

        /// <summary>
        /// A swipe moves only candies.
        /// </summary>
        public static bool IsFixed(CandyType type)
        {
            return !IsCandies(type);
        }
    }
}
