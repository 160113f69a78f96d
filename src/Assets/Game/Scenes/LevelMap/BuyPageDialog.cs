/*
 * Confirmation dialog for unlocking a level page. Refresh shows the 100-coin price, and when the
 * user cannot afford it, it shows the no-money text and hides the unlock button. Pressing unlock
 * hides the dialog and fires BuyPageDialogClosed, which LevelsFrame handles by restoring its
 * default background sprite.
 */
using Assets.Game.Controls;
using Assets.Game.Tools;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Game.Enums;

namespace Assets.Game.Scenes.LevelMap
{
    public class BuyPageDialog : FrameBase
    {
        /// <summary>
        /// Event name that LevelsFrame.OnEvent matches on.
        /// </summary>
        public const string BuyPageDialogClosed = "BuyPageDialogClosed";
        
        private const string UnlockButton = "UnlockButton";
        private static readonly uint CoinsAmount = 100;

        private ObscuredByte _page;

        public override void Refresh()
        {
            Cache.FromText("AmountText").text = string.Format(Language.Instance.Menu_Coins, CoinsAmount);
            Cache.FromText("Menu_Nomoney").enabled = !GamePrefs.User.IsCoinsEnough((int)CoinsAmount);

            Cache.FromTransform(UnlockButton).gameObject.SetActive(GamePrefs.User.IsCoinsEnough((int)CoinsAmount));
        }

        public void SetPage(byte page)
        {
            _page = page;
        }

        public override void ButtonClick(UnityEngine.GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case UnlockButton:
                    Hide();
                    FireEvent(BuyPageDialogClosed);
                    break;
            }
        }
    }
}
