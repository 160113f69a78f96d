/*
 * Coin shop for one consumable type. SetRewardType picks two packs (count and price) for the type
 * and checks them against the coin balance to enable or disable each buy button. It then restyles
 * the sprites, texts and colours to match. A buy click spends coins through BuyValue with the
 * stored pack and hides the frame. The Purchased event runs SetRewardType again with the stored
 * type so the buttons reflect the new balance, for example after buying coins in ShopFrame through
 * BuyButton. Unsupported types hide the frame.
 */
using Assets.Game.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Intro.SubFrames;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Game.Scenes.Play.SubFrames
{
    public class RewardShopFrame : FrameBase
    {
        /// <summary>
        /// Each enabled sprite is paired with a disabled one; SetButtonSprite chooses between them.
        /// </summary>
        public Sprite UndoButton;
        public Sprite HealButton;
        public Sprite HintButton;
        public Sprite CoinsButton;
        public Sprite RectButton;
        public Sprite UndoDisabledButton;
        public Sprite HealDisabledButton;
        public Sprite HintDisabledButton;
        public Sprite CoinsDisabledButton;
        public Sprite RectDisabledButton;

        /// <summary>
        /// Set by SetRewardType and read by the buy clicks and by the Purchased event.
        /// </summary>
        private RewardType _type;
        private bool _button0Disabled;
        private bool _button1Disabled;
        private int _button0Count;
        private int _button1Count;
        private int _button0Price;
        private int _button1Price;

        public override void Activate()
        {
            GooglePlayAnalitics.ShowView(Game.Enums.ViewType.InnerStore);
        }

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "Purchased":
                    SetRewardType(_type);
                    break;
                case "BackButton":
                    Hide();
                    break;
            }
        }

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "Buy0Button":
                    {
                        // The button is already non-interactable in this case, but the flag is
                        // checked again before any coins are spent.
                        if (_button0Disabled)
                        {
                            return;
                        }
                        // Uses the count and price stored by the last SetRewardType call.
                        GamePrefs.User.BuyValue(_type, _button0Count, _button0Price);
                        Hide();
                    }
                    break;

                case "Buy1Button":
                    {
                        if (_button1Disabled)
                        {
                            return;
                        }
                        GamePrefs.User.BuyValue(_type, _button1Count, _button1Price);
                        Hide();
                    }
                    break;

                case "BuyButton":
                    ShowFrame<ShopFrame>();
                    break;
            }
        }

        public void SetRewardType(RewardType type)
        {
            _type = type;
            switch (type)
            {
                // 1 potion for 15 coins or 3 for 30, so the larger pack costs 10 per potion.
                case RewardType.HealthPotion:
                    _button0Count = 1;
                    _button0Price = 15;
                    _button1Count = 3;
                    _button1Price = 30;
                    break;

                // 1 hint for 7 coins or 4 for 21, which is 5.25 per hint.
                case RewardType.Hint:
                    _button0Count = 1;
                    _button0Price = 7;
                    _button1Count = 4;
                    _button1Price = 21;
                    break;

                // 5 undos for 5 coins or 35 for 25.
                case RewardType.Undo:
                    _button0Count = 5;
                    _button0Price = 5;
                    _button1Count = 35;
                    _button1Price = 25;
                    break;

                // Any other type hides the frame before the UI is touched, although _type has
                // already been overwritten.
                default:
                    Hide();
                    return;
            }
            var coinsCount = GamePrefs.User.GetValue(RewardType.Coins);
            // A pack is enabled when coins are at least its price. Example: with 20 coins and
            // HealthPotion, the 15-coin pack is enabled and the 30-coin pack is disabled.
            _button0Disabled = coinsCount < _button0Price;
            _button1Disabled = coinsCount < _button1Price;
            Cache.FromButton("Buy0Button").interactable = !_button0Disabled;
            Cache.FromButton("Buy1Button").interactable = !_button1Disabled;

            // The button background, the coin icon, the count texts and the resource icon all
            // follow the same disabled flag.
            SetButtonSprite("Buy0Button", _button0Disabled, RectDisabledButton, RectButton);
            SetButtonSprite("Buy1Button", _button1Disabled, RectDisabledButton, RectButton);
            SetButtonSprite("Buy0Button/Coins", _button0Disabled, CoinsDisabledButton, CoinsButton);
            SetButtonSprite("Buy1Button/Coins", _button1Disabled, CoinsDisabledButton, CoinsButton);

            Cache.FromText("Buy0Button/Resource/Count").text = _button0Count.ToString();
            Cache.FromText("Buy1Button/Resource/Count").text = _button1Count.ToString();
            Cache.FromText("Buy0Button/Coins/Count").text = _button0Price.ToString();
            Cache.FromText("Buy1Button/Coins/Count").text = _button1Price.ToString();

            SetCountTextColors("Buy0Button/Resource/Count", _button0Disabled);
            SetCountTextColors("Buy0Button/Coins/Count", _button0Disabled);
            SetCountTextColors("Buy1Button/Resource/Count", _button1Disabled);
            SetCountTextColors("Buy1Button/Coins/Count", _button1Disabled);
            // Picks the resource icon for the type, reusing the same per-button disabled flags.
            switch (type)
            {
                case RewardType.HealthPotion:
                    SetButtonSprite("Buy0Button/Resource", _button0Disabled, HealDisabledButton, HealButton);
                    SetButtonSprite("Buy1Button/Resource", _button1Disabled, HealDisabledButton, HealButton);
                    break;

                case RewardType.Hint:
                    SetButtonSprite("Buy0Button/Resource", _button0Disabled, HintDisabledButton, HintButton);
                    SetButtonSprite("Buy1Button/Resource", _button1Disabled, HintDisabledButton, HintButton);
                    break;

                case RewardType.Undo:
                    SetButtonSprite("Buy0Button/Resource", _button0Disabled, UndoDisabledButton, UndoButton);
                    SetButtonSprite("Buy1Button/Resource", _button1Disabled, UndoDisabledButton, UndoButton);
                    break;

                default:
                    Hide();
                    return;
            }
        }

        private void SetButtonSprite(string path, bool disabled, Sprite disabledSprite, Sprite enabledSprite)
        {
            Cache.FromImage(path).sprite = disabled ? disabledSprite : enabledSprite;
            // Resizes the image to the pixel size of the newly assigned sprite.
            Cache.FromImage(path).SetNativeSize();
        }

        /// <summary>
        /// Recolours text and outline; greyed when disabled, purple with a half-transparent outline
        /// when enabled.
        /// </summary>
        private void SetCountTextColors(string path, bool disabled)
        {
            if (disabled)
            {
                Cache.FromText(path).color = ColorHelper.FromRGB(101, 101, 101);
                Cache.FromCache<Outline>(path).effectColor = ColorHelper.FromRGB(195, 195, 195);
            }
            else
            {
                Cache.FromText(path).color = ColorHelper.FromRGB(67, 39, 179);
                Cache.FromCache<Outline>(path).effectColor = ColorHelper.FromRGB(182, 160, 253, 128);
            }
        }
    }
}
