using Assets.Game.Controls;
using Assets.Game.Enums;

namespace Assets.Game.Tools
{
    /// <summary>
    /// Store purchases through the billing plug-in; product ids are the PurchaseType names.
    /// </summary>
    public static class PurchaseHelper
    {
        /// <summary>
        /// Connects to the store and fires "PurchaseConnected" once it is connected.
        /// </summary>
        public static void OpenStore()
        {
            AndroidBilling.instance.Connect(() => FrameBase.FireEvent("PurchaseConnected"));
        }

        /// <summary>
        /// Grants the product and fires "Purchased" only when the store answers it bought.
        /// CheckPurchase grants each type once, however often the store answers bought.
        /// </summary>
        public static void Purchase(PurchaseType type)
        {
            AndroidBilling.instance.Purchase(type.ToString(), isBought =>
            {
                if (!isBought)
                {
                    return;
                }

                GamePrefs.User.CheckPurchase(type);
                FrameBase.FireEvent("Purchased");
            });
        }

        public static bool IsPurchased(PurchaseType type)
        {
            return AndroidBilling.instance.IsPurchased(type.ToString());
        }
    }
}
