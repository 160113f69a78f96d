/*
 * Shows one page of level buttons and turns pages. Refresh opens the page that holds the selected
 * level and calls FillPage, which sets each SecondLevelButton's number, arrow direction, colour,
 * stars and selection, then tints the two page arrows. Page changes come from the arrow buttons or
 * a horizontal swipe and stay within 0 to MaxPageNumber. A level button selects its level and
 * starts play only when that level is open. The back button returns to the worlds view or the main
 * view, depending on how this frame was entered.
 */
using Assets.Game.Controls;
using Assets.Game.Frames.Controls;
using Assets.Game.Tools;
using UnityEngine;
using System.Collections.Generic;
using Assets.Game.Enums;
using Assets.Game.Scenes.LevelMap.Controls;

namespace Assets.Game.Scenes.LevelMap
{
    public class LevelsFrame : FrameBase
    {
        private const string LeftPage = "LeftPage";
        private const string RightPage = "RightPage";
        private const string LevelButton = "LevelButton";

        /// <summary>
        /// Highest page index, which gives ten pages, 0 to 9.
        /// </summary>
        private const int MaxPageNumber = 9;
        /// <summary>
        /// Levels per page, used when working out the page from the selected level; FillPage steps
        /// by the number of buttons it found instead.
        /// </summary>
        private const int LevelOnPage = 16;

        private byte _currentPage;
        private List<SecondLevelButton> _levelButtons;
        private BuyPageDialog _buyDialog;
        /// <summary>
        /// Chooses where the back button leads; Refresh clears it, so FromWorld has to be called
        /// after the frame is refreshed.
        /// </summary>
        private bool _backToWorld;

        public Sprite ButtonArrowSprite;
        public Sprite ButtonSelectedSprite;
        public Sprite DefaultSprite;
        public Sprite GrayScaleSprite;

        public void FromWorld()
        {
            _backToWorld = true;
        }

        public override void Refresh()
        {
            _backToWorld = false;

            // Integer division maps the selected level to its page: level 37 opens page 37 / 16 =
            // 2.
            _currentPage = (byte)(GamePrefs.Levels.SelectedLevel / LevelOnPage);
            SetDefaultState();
            FillPage();
        }

        public override void ButtonClick(UnityEngine.GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case LevelButton:
                    var btn = buttonObject.GetComponent<SecondLevelButton>();

                    // The play scene opens only when SetSelectedLevel returns true for the clicked
                    // level.
                    bool isOpen = GamePrefs.Levels.SetSelectedLevel(btn.Level);

                    if (isOpen)
                    {
                        SceneSelector.OpenPlayScene();
                    }

                    break;
                case LeftPage:
                    OnLeftPagePressed();
                    break;
                case RightPage:
                    OnRightPagePressed();
                    break;
                case "BackButton":
                    // Closes any open buy dialog before leaving, so it is not left showing.
                    HideBuyDialog();

                    Hide();

                    if (_backToWorld)
                    {
                        ShowFrame<WorldsFrame>();
                    }
                    else
                    {
                        ShowFrame<MainFrame>();
                    }

                    break;
            }
        }

        public override void OnSlide(Vector2 startMousePosition, Vector2 endMousePosition)
        {
            // Both points are converted into this frame's RectTransform space before the swipe
            // direction is worked out.
            Vector2 startPosition = GameConstants.Vectors.ConvertToTransformPosition(gameObject.GetComponent<RectTransform>(), startMousePosition);
            Vector2 endPosition = GameConstants.Vectors.ConvertToTransformPosition(gameObject.GetComponent<RectTransform>(), endMousePosition);

            CandyDirection dir = GameConstants.Vectors.ToCandyDirection(GameConstants.Vectors.ToDirection(startPosition, endPosition));

            // A left swipe turns to the previous page; a right swipe turns to the next one.
            if (dir == CandyDirection.Left)
            {
                OnLeftPagePressed();
            }
            else if (dir == CandyDirection.Right)
            {
                OnRightPagePressed();
            }
        }

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                // Sent by BuyPageDialog when its unlock button is pressed; only the background
                // sprite is reset.
                case Scenes.LevelMap.BuyPageDialog.BuyPageDialogClosed:
                    SetDefaultState();
                    break;
            }
        }

        private void OnRightPagePressed()
        {
            // Both page handlers close the buy dialog before changing page and do nothing on the
            // last page (here) or the first page (in OnLeftPagePressed).
            if (_currentPage < MaxPageNumber)
            {
                HideBuyDialog();
                _currentPage++;
                FillPage();
            }
        }

        private void OnLeftPagePressed()
        {
            if (_currentPage > 0)
            {
                HideBuyDialog();
                _currentPage--;
                FillPage();
            }
        }

        private void HideBuyDialog()
        {
            // Does nothing when no dialog is held; otherwise it hides the dialog, drops the
            // reference and restores the default background.
            if (_buyDialog != null)
            {
                _buyDialog.Hide();
                _buyDialog = null;

                SetDefaultState();
            }
        }

        private void SetDefaultState()
        {
            // Swaps the sprite of the image that Cache returns for an empty path.
            Cache.FromImage(string.Empty).sprite = DefaultSprite;
        }

        private void SetGrayscaleState()
        {
            Cache.FromImage(string.Empty).sprite = GrayScaleSprite;
        }

        private void FillPage()
        {
            // Buttons are gathered once, including inactive ones, in hierarchy order; position i
            // in that order is slot i on every page.
            if (_levelButtons == null)
            {
                List<SecondLevelButton> buttons = new List<SecondLevelButton>();

                foreach (var btn in gameObject.transform.GetComponentsInChildren<SecondLevelButton>(true))
                {
                    buttons.Add(btn);
                }

                _levelButtons = buttons;
            }

            // With 16 buttons, page 0 starts at level 0 and page 2 at level 32.
            int firstLevelIndex = _currentPage * _levelButtons.Count;

            // Builds the range label: page 0 gives "01 - 16" and page 1 gives "17 - 32".
            string rangeLabel = (firstLevelIndex + 1).ToString();

            if (firstLevelIndex < 9)
            {
                rangeLabel = "0" + rangeLabel;
            }

            rangeLabel = rangeLabel + " - " + (firstLevelIndex + _levelButtons.Count);

            Cache.FromText("LevelDescription").text = rangeLabel;

            var allLevels = GamePrefs.Levels.GetLevels();

            for (int i = 0; i < _levelButtons.Count; i++)
            {
                ushort levelIndex = (ushort)(firstLevelIndex + i);
                // Star count for this level, read from the stored level table by level index.
                byte currStarCount = allLevels[levelIndex];
                bool isSelected = GamePrefs.Levels.SelectedLevel == levelIndex;

                var levelBtn = _levelButtons[i];

                // Slots run in rows of four: 0-2 point Right, 3 Bottom, 4-6 Left, 7 Bottom, 8-10
                // Right, 11 Bottom, 12-14 Left and 15 Bottom; the selected level gets None
                // instead, which has no case in SetLevel's rotation switch.
                if (isSelected)
                {
                    levelBtn.Destination = ButtonDestination.None;
                }
                else if (i == 3 || i == 7 || i == 11 || i == 15)
                {
                    levelBtn.Destination = ButtonDestination.Bottom;
                }
                else if ((i >= 0 && i <= 2) || (i >= 8 && i <= 10))
                {
                    levelBtn.Destination = ButtonDestination.Right;
                }
                else if ((i >= 4 && i <= 6) || (i >= 12 && i <= 14))
                {
                    levelBtn.Destination = ButtonDestination.Left;
                }

                // Every button is drawn as paid, so all get palette colours; Destination is set
                // before this call because SetLevel reads it.
                levelBtn.SetLevel(_currentPage, levelIndex, currStarCount, true);
                // The selected level gets the selected sprite and tint, and every other button
                // gets the arrow sprite.
                levelBtn.SetSelected(isSelected, isSelected ? ButtonSelectedSprite : ButtonArrowSprite);
            }

            // The left arrow is tinted on every page after the first, and the right arrow on every
            // page before MaxPageNumber.
            Cache.FromCache<PageSelectorButton>(LeftPage).SetState(firstLevelIndex != 0);
            Cache.FromCache<PageSelectorButton>(RightPage).SetState(_currentPage < MaxPageNumber);
        }
    }
}
