/*
 * Four tothems with four tiers each: value is (tothem - 1) * 4 + tier, with tiers Bronze 0 to
 * Emerald 3, so Tothem3Gold = 2 * 4 + 2 = 10; Castle is 16.
 */
namespace Assets.Game.Enums
{
    /// <summary>
    /// Типы тотемов
    /// </summary>
    public enum TothemType : byte
    {
        Tothem1Bronze = 0,
        Tothem1Silver = 1,
        Tothem1Gold = 2,
        Tothem1Emerald = 3,

        Tothem2Bronze = 4,
        Tothem2Silver = 5,
        Tothem2Gold = 6,
        Tothem2Emerald = 7,

        Tothem3Bronze = 8,
        Tothem3Silver = 9,
        Tothem3Gold = 10,
        Tothem3Emerald = 11,

        Tothem4Bronze = 12,
        Tothem4Silver = 13,
        Tothem4Gold = 14,
        Tothem4Emerald = 15,

        Castle = 16,
    }
}
