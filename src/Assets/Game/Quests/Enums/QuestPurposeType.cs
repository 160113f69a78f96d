/*
 * Quest goal kinds; Max is Coins + 1 = 3, the number of kinds.
 */
namespace Assets.Game.Quests.Enums
{
    public enum QuestPurposeType
    {
        Stars = 0,
        Levels = 1,
        Coins = 2,
        Max = Coins + 1
    }
}
