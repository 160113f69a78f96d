/*
 * Reward kinds 0 to 4, with Coins as the default zero.
 */
namespace Assets.Game.Quests.Enums
{
    public enum RewardType
    {
        Coins = 0,
        HealthPotion = 1,
        Undo = 2,
        Hint = 3,
        Hearts = 4,
    }
}
