/*
 * Two leaderboard kinds, with Stars as the default zero and Coins as 1.
 */
namespace Assets.Game.Enums
{
    public enum LeaderBoardType
    {
        Stars = 0,
        Coins = 1,
    }
}
