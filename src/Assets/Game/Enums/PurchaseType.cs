/*
 * Purchase kinds numbered 0 to 5; the coin packs are not in order of amount.
 */
namespace Assets.Game.Enums
{
    public enum PurchaseType
    {
        buy100coins = 0,
        buyfivehearts = 1,
        disableads = 2,
        buy150coins = 3,
        buy200coins = 4,
        buy500coins = 5,
    }
}
