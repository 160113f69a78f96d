/*
 * Drives the in-app store panel through a connect cycle. Refresh disables the three purchase
 * buttons, hides their Sold marks and calls PurchaseHelper.OpenStore. Until the
 * "PurchaseConnected" event arrives, Update animates a connecting label in the description once a
 * second. OnConnected then enables the buttons, picks the coin pack the coins button sells and
 * shows Sold marks for owned items. A "Purchased" event reruns Refresh, so the buttons are
 * disabled again until the store reports a new connection.
 */
using UnityEngine.UI;
using Assets.Game.Enums;
using Assets.Game.Controls;
using Assets.Game.Behaviours;
using Assets.Game.Tools;
using System;

namespace Assets.Game.Scenes.Intro.SubFrames
{
    public class ShopFrame : FrameBase
    {
        private Text _descr;
        /// <summary>
        /// Coin product bought by the coins button; it is set by OnConnected, so it only has a
        /// chosen value after a connection.
        /// </summary>
        private PurchaseType _coinsType;
        private bool _isConnected;
        /// <summary>
        /// Number of dot pairs around the connecting label on the next tick, cycling 0, 1, 2, 3 and
        /// back to 0.
        /// </summary>
        private int _dotCount;
        private DateTime _prevConnUpdate;
        
        public ShopFrame()
        {
        }

        /// <summary>
        /// Relies on _descr having been looked up by Refresh or RefreshStoreLabel before the first
        /// unconnected tick.
        /// </summary>
        public void Update()
        {
            if (!_isConnected)
            {
                // Limits the animation to one step per second, whatever the frame rate.
                if ((DateTime.Now - _prevConnUpdate).TotalSeconds > 1)
                {
                    string connLabel = Language.Instance.ConnectingLabel;

                    // Each pass wraps the label in one more pair of dots: with _dotCount 2 the
                    // text is ". . " + label + " . .".
                    for (int i = 0; i < _dotCount; i++)
                    {
                        connLabel = ". " + connLabel + " .";
                    }

                    _descr.text = connLabel;
                    _dotCount++;

                    if (_dotCount > 3)
                    {
                        _dotCount = 0;
                    }

                    _prevConnUpdate = DateTime.Now;
                }
            }
        }

        public override void Activate()
        {
            GooglePlayAnalitics.ShowView(ViewType.Store);
        }

        /// <summary>
        /// Puts the panel back into the disconnected state before reopening the store, so nothing
        /// can be bought until OnConnected runs.
        /// </summary>
        public override void Refresh()
        {
            if (_descr == null)
            {
                _descr = Cache.FromText("Description");
            }

            SetButtonState(Cache.FromButton("DisableAdsButton"), false);
            SetButtonState(Cache.FromButton("BuyCoinsButton"), false);
            SetButtonState(Cache.FromButton("Buy5HeartsButton"), false);

            Cache.FromImage("DisableAdsButton/Sold").enabled = false;
            Cache.FromImage("BuyCoinsButton/Sold").enabled = false;
            Cache.FromImage("Buy5HeartsButton/Sold").enabled = false;

            RefreshStoreLabel();

            // Cleared after the label is reset, so Update takes over the description text on its
            // next tick.
            _isConnected = false;

            PurchaseHelper.OpenStore();
        }

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "OnLanguageChanged":
                    RefreshStoreLabel();
                    break;
                case "PurchaseConnected":
                    OnConnected();
                    break;
                case "Purchased":
                    Refresh();
                    break;
                case "BackButton":
                    Hide();
                    break;
            }
        }

        public override void ButtonClick(UnityEngine.GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "BackShopButton":
                    Hide();
                    break;
                case "DisableAdsButton":
                    PurchaseHelper.Purchase(PurchaseType.disableads);
                    break;
                case "BuyCoinsButton":
                    PurchaseHelper.Purchase(_coinsType);
                    break;
                case "Buy5HeartsButton":
                    PurchaseHelper.Purchase(PurchaseType.buyfivehearts);
                    break;
            }
        }

        /// <summary>
        /// Sets whether the button responds and recolours its label and the label's Outline to
        /// match; a button without a Text child only changes whether it responds.
        /// </summary>
        private void SetButtonState(UnityEngine.UI.Button btn, bool isEnabled)
        {
            btn.interactable = isEnabled;

            var text = btn.gameObject.GetComponentInChildren<Text>();

            if (text != null)
            {
                if (isEnabled)
                {
                    text.color = ColorHelper.FromRGB(67, 39, 179);
                    text.gameObject.GetComponent<Outline>().effectColor = ColorHelper.FromRGB(182, 160, 253, 128);
                }
                else
                {
                    text.color = ColorHelper.FromRGB(101, 101, 101, 255);
                    text.gameObject.GetComponent<Outline>().effectColor = ColorHelper.FromRGB(195, 195, 195);
                }
            }
        }

        private void RefreshStoreLabel()
        {   
            if (_descr == null)
            {
                _descr = Cache.FromText("Description");
            }

            _descr.text = Language.Instance.StoreLabel;
            // Always writes the 100 figure; OnConnected calls this method first and then
            // overwrites the text with the amount of the chosen pack, so that call order decides
            // which number is shown.
            Cache.FromText("BuyCoinsButton/Description").text = string.Format(Language.Instance.BuyCoinsFormatLabel, 
                100);
        }

        private void OnConnected()
        {
            _isConnected = true;
            RefreshStoreLabel();

            // Picks the first coin pack not yet bought, in the order 100, 150, 200, and falls back
            // to 500: with the 100 and 150 packs owned, the button sells 200 coins.
            int c = 0;

            if (!PurchaseHelper.IsPurchased(PurchaseType.buy100coins))
            {
                _coinsType = PurchaseType.buy100coins;
                c = 100;
            }
            else if (!PurchaseHelper.IsPurchased(PurchaseType.buy150coins))
            {
                _coinsType = PurchaseType.buy150coins;
                c = 150;
            }
            else if (!PurchaseHelper.IsPurchased(PurchaseType.buy200coins))
            {
                _coinsType = PurchaseType.buy200coins;
                c = 200;
            }
            else 
            {
                _coinsType = PurchaseType.buy500coins;
                c = 500;
            }

            SetButtonState(Cache.FromButton("DisableAdsButton"), true);
            SetButtonState(Cache.FromButton("BuyCoinsButton"), true);
            SetButtonState(Cache.FromButton("Buy5HeartsButton"), true);

            Cache.FromImage("DisableAdsButton/Sold").enabled = PurchaseHelper.IsPurchased(PurchaseType.disableads);
            // The coins button is marked sold only once the 500-coin pack is owned, because the
            // lower packs are replaced by the next one rather than marked.
            Cache.FromImage("BuyCoinsButton/Sold").enabled = PurchaseHelper.IsPurchased(PurchaseType.buy500coins);
            Cache.FromImage("Buy5HeartsButton/Sold").enabled = PurchaseHelper.IsPurchased(PurchaseType.buyfivehearts);


            Cache.FromText("BuyCoinsButton/Description").text = string.Format(Language.Instance.BuyCoinsFormatLabel, c);
            
        }
    }
}
