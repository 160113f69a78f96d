/*
 * Runs the play scene. Refresh prepares audio, quests and analytics, finds the grid, starts the
 * selected level and shows an interstitial once the loading panel hides. Input arrives through
 * ButtonClick, OnFieldClick, OnSlide and named events in OnEvent. A slide becomes a tile and a
 * direction, passes ShowFinger's tutorial filter, and only then becomes a grid move. Levels start
 * through OnStartGame or Replay, both ending in StartCustomLevel, and tutorial levels then call
 * PrepareFinger. When the grid reports OnGameEnd, the result goes after a delay to win, lose or
 * quest-end handling.
 */
using System;
using Assets.Game.Controls;
using Assets.Game.Contracts;
using Assets.Game.Enums;
using Assets.Game.Quests;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Intro;
using Assets.Game.Scenes.Intro.SubFrames;
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Scenes.Play.Enums;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;
using GameObject = UnityEngine.GameObject;
using Object = UnityEngine.Object;
using Vectors = Assets.Game.Tools.GameConstants.Vectors;

namespace Assets.Game.Scenes.Play
{
    public class GameFrame : FrameBase
    {
        /// <summary>
        /// Set in OnStart; it holds the frame that started last and is null before any OnStart.
        /// </summary>
        public static GameFrame Instanse;
        /// <summary>
        /// Found once in Refresh; it turns screen positions into grid-local points for the tile hit
        /// tests in OnFieldClick and OnSlide.
        /// </summary>
        private RectTransform _gridTransform;
        /// <summary>
        /// Set only by AutoTestButton and never cleared here. While it is true, each finished
        /// sample game moves SelectedLevel on by one and plays the next level's sample.
        /// </summary>
        private bool _isAutotest;

        public Sprite DefaultQuestIcon;

        public Finger TutorialFinger;

        public PlaygroundGrid Grid;

        public Sprite RewardedQuestIcon;

        /// <summary>
        /// Passed to DelayCourotine before a result frame or restart follows a finished game.
        /// </summary>
        private float EndGameDelayMs = 500f;

        /// <summary>
        /// Row index into ShowFinger's table for the current tutorial level. PrepareFinger and
        /// Replay reset it to 0, and it grows by one for each accepted move that sets a hint.
        /// </summary>
        private int _tutorialStep;

        public override void Activate()
        {
            GooglePlayAnalitics.ShowView(ViewType.Play);
        }

        protected override void OnStart()
        {
            Instanse = this;
        }

        public void TestButtonClick()
        {
            OnStartGame(showAds: false);
        }

        /// <summary>
        /// The order matters here: quests are loaded before RefreshQuestIcon reads
        /// HasRewardedQuests, and Grid is resolved before OnStartGame uses it.
        /// </summary>
        public override void Refresh()
        {
            AudioHelper.InitAudio();
            AudioHelper.PlayMusic();

            GamePrefs.Quest.LoadOrCreateQuests();

            GooglePlayAnalitics.Begin();

            //всегда отображается иконка квестов, даже не в игре

            RefreshQuestIcon();

            if (_gridTransform == null)
            {
                // Both the RectTransform and the PlaygroundGrid come from the same "Grid" object.
                _gridTransform = Cache.FromCache<RectTransform>("Grid");
            }

            if (Grid == null)
            {
                Grid = Cache.FromCache<PlaygroundGrid>("Grid");
            }

            // No ads on this start, because the interstitial is shown from the loading panel's
            // hide callback below.
            OnStartGame(showAds: false);

            var pannel = ShowFrame<LoadingPanelFrame>();
            pannel.HidePannel(() =>
                {
                    AdHelper.ShowInterstetial();
                });
        }

        public override void ButtonClick(GameObject buttonObject)
        {
            // Buttons are matched by GameObject name, and names not listed are ignored. Help,
            // Settings and Store each hide the other two, so at most one of them is open from
            // here.
            switch (buttonObject.name)
            {
                case "HelpButton":
                    Hide<SettingsFrame>();
                    Hide<ShopFrame>();
                    ShowFrame<HelpFrame>();
                    break;

                case "SettingsButton":
                    Hide<HelpFrame>();
                    Hide<ShopFrame>();
                    ShowFrame<SettingsFrame>();
                    break;

                case "StoreButton":
                    Hide<HelpFrame>();
                    Hide<SettingsFrame>();
                    ShowFrame<ShopFrame>();
                    break;

                case "MenuButton":
                    var panel = ShowFrame<LoadingPanelFrame>();
                    // The menu scene opens only in the callback, after the loading panel has been
                    // shown.
                    panel.ShowPannel(() =>
                        {
                            SceneSelector.OpenMenuScene();
                        });
                    break;

                case "QuestsButton":
                    // Quests open on every non-tutorial level. On level 0 they open only once the
                    // tutorial quest is complete, and the other tutorial levels never open them
                    // from here.
                    if (!GamePrefs.Levels.IsTutorLevel(Grid.Level.LevelIndex) ||
                        (Grid.Level.LevelIndex == 0 && GamePrefs.Levels.IsTutorQuestCompleted()))
                    {
                        ShowQuests();
                    }
                    break;

                case "UndoButton":
                    // Undo is blocked on tutorial levels, because _tutorialStep only moves
                    // forward and could not follow an undone move.
                    if (!GamePrefs.Levels.IsTutorLevel(Grid.Level.LevelIndex) && Grid.IsUndoable)
                    {
                        // Grid.Undo runs as the callback of the counter on the undo button.
                        var count = Cache.FromCache<CountScript>("TopMenu/UndoButton/Count");
                        count.Execute(() =>
                            {
                                Grid.Undo();
                            });
                    }
                    break;

                case "PauseButton":
                    ShowFrame<PauseMenuFrame>();
                    break;

                case "ButtonLeft":
                    {
                        // The debug arrows step the level typed in the debug field down or up by
                        // one; see StepDebugLevel.
                        StepDebugLevel(-1);
                    }
                    break;

                case "ButtonRight":
                    {
                        StepDebugLevel(1);
                    }
                    break;

                case "AutoTestButton":
                    {
                        // The flag is set before StartSampleGame so that OnGameEnd chains the
                        // following levels.
                        _isAutotest = true;
                        StartSampleGame();
                    }
                    break;

            }
        }

        /// <summary>
        /// Debug picker: steps the typed level by step and starts it. Text that is not a number
        /// resets to 0 without the step. "460" plus 1 gives 0, and "0" minus 1 gives 69.
        /// </summary>
        private void StepDebugLevel(int step)
        {
            var input = Cache.FromText("DebugLevel/InputField/Text");
            int level;
            var parsed = int.TryParse(input.text, out level);
            if (!parsed)
            {
                level = 0;
            }
            else
            {
                level += step;
            }

            if (level > 460)
            {
                level = 0;
            }
            else if (level < 0)
            {
                level = 69;
            }

            var inputField = Cache.FromCache<InputField>("DebugLevel/InputField");
            // The normalised value is written back, so the field shows the level that is actually
            // played.
            inputField.text = "" + level;



            // OnStartGame reads SelectedLevel, so it must be set first.
            GamePrefs.Levels.SelectedLevel = level;
            OnStartGame(showAds: true);

            var seedText = Cache.FromText("DebugLevel/Seed");
            // Read after the start, so the seed label shows the Number of the level just loaded.
            seedText.text = Cache.FromCache<PlaygroundGrid>("Grid").Level.Number.ToString();
        }

        public override void OnEvent(string eventName)
        {
            // Events are matched by name, and names not listed are ignored.
            switch (eventName)
            {
                case "OnLanguageChanged":
                    {
                        RefreshLevelLabel();
                        break;
                    }
                case "QuestEnd":
                    {
                        // The selected regular level is restarted before QuestsFrame opens over
                        // it.
                        OnStartGame(showAds: false);
                        ShowQuests();
                        break;
                    }

                case "PlayNext":
                    {
                        int nextLevelIndex;
                        // When every level is completed, EndGameFrame is shown instead of a level.
                        if (GamePrefs.Levels.TryGetNotComplitedLevel(out nextLevelIndex))
                        {
                            GamePrefs.Levels.SetSelectedLevel(nextLevelIndex);

                            // Every 15th index up to BonusLevelStart opens the level map with its
                            // intro animation. For example, 30 goes to the map and 31 starts in
                            // place.
                            if (nextLevelIndex % 15 == 0 && nextLevelIndex <= WorldHelper.BonusLevelStart)
                            {
                                IntroFrame.ShowAnimation = true;
                                SceneSelector.OpenLevelMapScene();
                            }
                            else
                            {
                                OnStartGame(showAds: true);
                            }
                        }
                        else
                        {
                            ShowFrame<EndGameFrame>();
                        }

                        break;
                    }

                case "BackButton":
                    // The board is saved before leaving, so OnStartGame can resume it when the
                    // saved LevelSeed matches.
                    Grid.SaveState();
                    SceneSelector.OpenMenuScene();
                    break;

                case "OnStartGame":
                    OnStartGame(showAds: true);
                    break;

                case "OnGameEnd":
                    OnGameEnd();
                    break;

                case "Replay":
                    Replay();
                    break;
                case "Hint":
                    StartSampleGame();
                    break;
            }
        }

        public override void OnFieldClick(Vector2 mousePosition)
        {
            // Clicks never move anything. They pick the first non-null tile whose box holds the
            // point, and only a candy tile plays the jump animation.
            if (Grid.IsSlideBlocked)
            {
                return;
            }

            var position = Vectors.ConvertToTransformPosition(_gridTransform, mousePosition);

            PlaygroundTile tile = null;
            foreach (var candidate in Grid.Tiles)
            {
                if (candidate == null) continue;
                if (candidate.IsBoxCollide(position))
                {
                    tile = candidate;
                    break;
                }
            }

            if (tile == null || !CandyInfo.IsCandies(tile.Candy.Type))
            {
                return;
            }

            var candy = tile.Cache.FromCache<CandyScript>("Candy");
            candy.SetAnimation(CandyAnimationType.Jamp);
        }

        public override void OnSlide(Vector2 startMousePosition, Vector2 endMousePosition)
        {
            // Ignored while the grid blocks slides. The tile is the first non-null one whose box
            // holds the start point, and the direction comes from the start and end points.
            if (Grid.IsSlideBlocked)
            {
                return;
            }

            var startPosition = Vectors.ConvertToTransformPosition(_gridTransform, startMousePosition);
            var endPosition = Vectors.ConvertToTransformPosition(_gridTransform, endMousePosition);

            PlaygroundTile tile = null;
            foreach (var candidate in Grid.Tiles)
            {
                if (candidate == null) continue;
                if (candidate.IsBoxCollide(startPosition))
                {
                    tile = candidate;
                    break;
                }
            }

            // A slide that starts off every tile does nothing, and so does one on a fixed candy.
            if (Check.IsNotNull(tile))
            {
                if (CandyInfo.IsFixed(tile.Candy.Type))
                {
                    return;
                }

                var candyDirection = Vectors.ToCandyDirection(Vectors.ToDirection(startPosition, endPosition));
                // A None direction does nothing. Otherwise the grid's route goes through
                // ShowFinger, which can set it to null on tutorial levels, and a null route makes
                // no move.
                if (candyDirection != CandyDirection.None)
                {
                    var route = ShowFinger(tile, candyDirection, Grid.GetRoute(tile, candyDirection));
                    if (route != null)
                    {
                        Grid.Move(route);
                    }

                }
            }
        }

        /// <summary>
        /// Tutorial filter for levels 0, 5, 15 and 30 on the board. Each row checks the move just made
        /// (expectedTile, expectedDirection) and then points the finger at the next hint (hintTile,
        /// hintDirection). A row's expected tile and direction equal the previous row's hint. Row 0
        /// expects its own hint, because PrepareFinger uses it to place the first hint. Other levels
        /// get the route back unchanged.
        /// </summary>
        public TileRoute ShowFinger(PlaygroundTile selectedTile, CandyDirection direction, TileRoute route)
        {
            string hintTile = null;
            string expectedTile = null;
            CandyDirection? expectedDirection = null;
            CandyDirection? hintDirection = null;

            var isTutorLevel = false;
            // The table is keyed by Grid.Level.LevelIndex, while PrepareFinger switches on
            // GamePrefs.Levels.SelectedLevel, so the two must name the same level.
            switch (Grid.Level.LevelIndex)
            {
                case 0:
                    isTutorLevel = true;
                    switch (_tutorialStep)
                    {
                        case 0:
                            {
                                hintTile = "0x4";
                                expectedTile = "0x4";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                        case 1:
                            {
                                hintTile = "1x4";
                                expectedTile = "0x4";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                        case 2:
                            {
                                hintTile = "2x4";
                                expectedTile = "1x4";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                        case 3:
                            {
                                hintTile = "3x1";
                                expectedTile = "2x4";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Left;
                            }
                            break;
                    }
                    break;
                case 5:
                    isTutorLevel = true;
                    switch (_tutorialStep)
                    {
                        case 0:
                            {
                                hintTile = "2x5";
                                expectedTile = "2x5";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                        case 1:
                            {
                                hintTile = "3x5";
                                expectedTile = "2x5";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                        case 2:
                            {
                                hintTile = "4x1";
                                expectedTile = "3x5";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Left;
                            }
                            break;
                        case 3:
                            {
                                hintTile = "4x2";
                                expectedTile = "4x1";
                                expectedDirection = CandyDirection.Left;
                                hintDirection = CandyDirection.Left;
                            }
                            break;
                    }
                    break;
                case 15:
                    isTutorLevel = true;
                    switch (_tutorialStep)
                    {
                        case 0:
                            {
                                hintTile = "3x3";
                                expectedTile = "3x3";
                                expectedDirection = CandyDirection.Left;
                                hintDirection = CandyDirection.Left;
                            }
                            break;
                        case 1:
                            {
                                hintTile = "2x1";
                                expectedTile = "3x3";
                                expectedDirection = CandyDirection.Left;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                        case 2:
                            {
                                hintTile = "1x0";
                                expectedTile = "2x1";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Bottom;
                            }
                            break;
                        case 3:
                            {
                                hintTile = "2x4";
                                expectedTile = "1x0";
                                expectedDirection = CandyDirection.Bottom;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                        case 4:
                            {
                                hintTile = "0x4";
                                expectedTile = "2x4";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                    }
                    break;
                case 30:
                    isTutorLevel = true;
                    switch (_tutorialStep)
                    {
                        case 0:
                            {
                                hintTile = "2x5";
                                expectedTile = "2x5";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Top;
                            }
                            break;
                        case 1:
                            {
                                hintTile = "0x3";
                                expectedTile = "2x5";
                                expectedDirection = CandyDirection.Top;
                                hintDirection = CandyDirection.Right;
                            }
                            break;
                        case 2:
                            {
                                hintTile = "0x0";
                                expectedTile = "0x3";
                                expectedDirection = CandyDirection.Right;
                                hintDirection = CandyDirection.Right;
                            }
                            break;
                        case 3:
                            {
                                hintTile = "3x0";
                                expectedTile = "0x0";
                                expectedDirection = CandyDirection.Right;
                                hintDirection = CandyDirection.Bottom;
                            }
                            break;
                        case 4:
                            {
                                hintTile = "0x1";
                                expectedTile = "3x0";
                                expectedDirection = CandyDirection.Bottom;
                                hintDirection = CandyDirection.Right;
                            }
                            break;
                        case 5:
                            {
                                hintTile = "0x2";
                                expectedTile = "0x1";
                                expectedDirection = CandyDirection.Right;
                                hintDirection = CandyDirection.Right;
                            }
                            break;
                    }
                    break;
            }

            // Once _tutorialStep passes the last row, all four values stay null. Any move is then
            // accepted and the finger is hidden. On level 0, for example, PrepareFinger moves the
            // step to 1, three matching moves bring it to 4, and every later move passes.
            if (isTutorLevel)
            {
                // A wrong tile or direction rejects the move and keeps _tutorialStep, so the same
                // hint stays shown. Tiles are matched by GameObject name, such as "0x4".
                if (hintDirection != null && (selectedTile.name != expectedTile || direction != expectedDirection))
                {
                    Debug.Log(selectedTile.name + " != " + expectedTile + " || " + direction + " != " + expectedDirection);
                    route = null;
                }
                else
                {
                    if (hintTile != null && hintDirection != null)
                    {
                        TutorialFinger.Set(hintTile, hintDirection.Value);
                        // The step only moves on when a hint is shown, so a rejected move or a
                        // finished table keeps it.
                        _tutorialStep++;
                    }
                    else
                    {
                        TutorialFinger.gameObject.SetActive(false);
                    }
                }
            }
            return route;
        }


        public void HideQuests()
        {
            // The quest icon is refreshed after QuestsFrame closes.
            Hide<QuestsFrame>();
            RefreshQuestIcon();
        }

        public void ShowQuests()
        {
            // If the end-of-tutorial menu is open, TutorEndHide closes it and fires PlayNext
            // before quests show.
            TutorEndHide();
            ShowFrame<QuestsFrame>();
        }

        private void RefreshLevelLabel()
        {
            if (Grid.Level != null)
            {
                // The level label is hidden on quest levels. It shows LevelIndex plus one, so
                // index 0 appears as 1 in the language's LevelIndexLabel format.
                Cache.FromText("BottomMenu/Level").enabled = !Grid.IsQuestLevel;
                Cache.FromText("BottomMenu/Level").text = string.Format(Language.Instance.LevelIndexLabel, Grid.Level.LevelIndex + 1);
            }
        }

        public void StartCustomLevel(LevelInfo levelInfo, bool isQuestLevel, bool showAds, SaveInfo savedGame = null)
        {
            // The grid object is activated first, and pending mouse-move state is cleared before
            // the grid builds the new board.
            Cache.FromCache<PlaygroundGrid>("Grid").gameObject.SetActive(true);

            FrameEventSystem.Instance.ClearMouseMove();
            Grid.OnStartGame(levelInfo, savedGame, isQuestLevel, showAds);
            RefreshLevelLabel();

            // With no hearts left, HeartsFrame opens over the level that has just started.
            if (GamePrefs.User.GetValue(RewardType.Hearts) == 0)
            {
                ShowFrame<HeartsFrame>();
            }
        }

        public void Replay()
        {
            // The saved state is removed first, so StartCustomLevel gets no saved game and starts
            // the level fresh. Replay always allows ads.
            GamePrefs.Levels.RemoveCurrentState(Grid.Level.Number);
            var info = Grid.Level;
            StartCustomLevel(info, Grid.IsQuestLevel, true);

            if (GamePrefs.Levels.IsTutorLevel(info.LevelIndex))
            {
                // PrepareFinger also resets the step and shows the first hint again.
                _tutorialStep = 0;
                PrepareFinger();
            }
        }

        public void StartSampleGame()
        {
            // Sample games are refused on tutorial levels.
            if (GamePrefs.Levels.IsTutorLevel(Grid.Level.LevelIndex))
            {
                return;
            }

            Cache.FromCache<PlaygroundGrid>("Grid").gameObject.SetActive(true);
            Grid.StartSampleGame();
        }



        //Сделан для запуска игры из главного меню (выбор по левелу из префс)
        public void OnStartGame(bool showAds = true)
        {
            var info = WorldHelper.GetLevel(GamePrefs.Levels.SelectedLevel);

            SaveInfo state = null;
            // A saved game is resumed only when its LevelSeed equals this level's Number. Any
            // other saved state is ignored here but left stored.
            if (GamePrefs.Levels.CurrentState != null && GamePrefs.Levels.CurrentState.LevelSeed == info.Number)
            {
                state = GamePrefs.Levels.CurrentState;
            }

            try
            {
                StartCustomLevel(info, false, showAds, state);
            }
            catch (Exception e)
            {
                // If a start throws, for example on a saved state that does not fit, the level is
                // reloaded and started again without any saved state.
                Debug.Log(e.Message);
                info = WorldHelper.GetLevel(GamePrefs.Levels.SelectedLevel);
                StartCustomLevel(info, false, showAds, null);
            }

            // PrepareFinger finds tiles by GameObject name, so it has to run after
            // StartCustomLevel has built the board.
            if (GamePrefs.Levels.IsTutorLevel(info.LevelIndex))
            {
                PrepareFinger();
            }
        }

        /// <summary>
        /// Places the first tutorial hint by feeding row 0 of ShowFinger with its own tile and
        /// direction, which moves _tutorialStep to 1. These names and directions must match row 0
        /// of the table for each level. Levels without a tutorial hide the finger.
        /// </summary>
        public void PrepareFinger()
        {
            string hintTile = null;
            CandyDirection? hintDirection = null;

            _tutorialStep = 0;

            // Every case listed sets hintDirection, and default returns early with the finger
            // hidden.
            switch (GamePrefs.Levels.SelectedLevel)
            {
                case 0:
                    {
                        hintTile = "0x4";
                        hintDirection = CandyDirection.Top;
                    }
                    break;
                case 5:
                    {
                        hintTile = "2x5";
                        hintDirection = CandyDirection.Top;
                    }
                    break;
                case 15:
                    {
                        hintTile = "3x3";
                        hintDirection = CandyDirection.Left;
                    }
                    break;
                case 30:
                    {
                        hintTile = "2x5";
                        hintDirection = CandyDirection.Top;
                    }
                    break;

                default:
                    {
                        if (TutorialFinger != null)
                        {
                            TutorialFinger.gameObject.SetActive(false);
                        }
                        return;
                    }
            }

            if (hintDirection != null)
            {
                // The finger is activated before ShowFinger calls Set on it. The null route makes
                // ShowFinger return null, and that result is not used.
                TutorialFinger.gameObject.SetActive(true);
                // GameObject.Find needs an active object named hintTile; without one,
                // GetComponent is called on null and throws.
                ShowFinger(UnityEngine.GameObject.Find(hintTile).GetComponent<PlaygroundTile>(), hintDirection.Value, null);
            }
            else
            {
                if (TutorialFinger != null)
                {
                    TutorialFinger.gameObject.SetActive(false);
                }
            }
        }

        private void OnGameEnd()
        {
            // A finished sample game restarts after the delay without ads and saves no result. In
            // autotest it moves to the next level and plays its sample; otherwise the same level
            // starts again.
            if (Grid.IsSampleGame)
            {
                StartCoroutine(DelayCourotine(EndGameDelayMs, () =>
                    {
                        if (_isAutotest)
                        {
                            GamePrefs.Levels.SelectedLevel++;
                            StartCustomLevel(WorldHelper.GetLevel(GamePrefs.Levels.SelectedLevel), false, false);
                            StartSampleGame();
                        }
                        else
                        {
                            StartCustomLevel(Grid.Level, Grid.IsQuestLevel, false);
                        }
                    }));
                return;
            }

            // The star count and level are copied into locals before the saved state is removed,
            // and the delayed callbacks use these copies.
            var starsCount = Grid.GetStarsCount;
            var levelInfo = Grid.Level;
            GamePrefs.Levels.RemoveCurrentState(Grid.Level.Number);

            if (Grid.IsQuestLevel)
            {
                // A quest level with 0 stars is a loss. Any stars count as a bonus-level
                // completion and fire QuestEnd, which restarts the selected level and opens
                // quests.
                if (starsCount == 0)
                {
                    StartCoroutine(DelayCourotine(EndGameDelayMs, SetGameLose));
                }
                else
                {
                    GamePrefs.Quest.OnBonusLevelCompleted();
                    StartCoroutine(DelayCourotine(EndGameDelayMs, () =>
                        {
                            FireEvent("QuestEnd");
                        }));
                }
            }
            else
            {

                if (starsCount == 0)
                {
                    // Only regular levels report a loss to analytics.
                    GooglePlayAnalitics.Loss(levelInfo.LevelIndex);
                    StartCoroutine(DelayCourotine(EndGameDelayMs, SetGameLose));
                }
                else
                {
                    StartCoroutine(DelayCourotine(EndGameDelayMs, () =>
                        {
                            SetGameWin(levelInfo.LevelIndex, starsCount);
                        }));
                }
            }
        }



        private void SetGameLose()
        {
            // A heart is taken only after level index 15. For example, failing index 15 costs
            // nothing and failing 16 costs one heart.
            if (Grid.Level.LevelIndex > 15)
            {
                GamePrefs.User.AppendValue(RewardType.Hearts, -1, true);
            }

            ShowFrame<LevelFailFrame>().SetLevelInfo(Grid.Level, Grid.IsQuestLevel);
        }

        private void TutorEndHide()
        {
            // Looked up by name each time, and PlayNext fires only when the menu was actually
            // showing.
            if (Cache.FromTransform("EndTutorMenu").gameObject.activeSelf)
            {
                Cache.FromTransform("EndTutorMenu").gameObject.SetActive(false);
                FireEvent("PlayNext");
            }
        }

        private void SetGameWin(int levelIndex, byte starsCount)
        {
            // The first win on level 0 completes the tutorial quest, records 3 stars whatever was
            // earned, and shows the end-of-tutorial menu instead of WinFrame. The quest icon
            // refreshes after a 300 delay.
            if (levelIndex == 0 && !GamePrefs.Levels.IsTutorQuestCompleted())
            {
                GamePrefs.Quest.OnTutorQuestComplete();
                AudioHelper.PlayStar(2, 0);
                GamePrefs.Levels.SetLevelStars(0, 3);
                Cache.FromTransform("EndTutorMenu").gameObject.SetActive(true);
                StartCoroutine(DelayCourotine(300, () =>
                    {
                        RefreshQuestIcon();
                    }));
            }
            else
            {
                // Quest progress counts a level only on its first win, while it still has 0 stars.
                if (GamePrefs.Levels.GetStars(levelIndex) == 0)
                {
                    GamePrefs.Quest.OnLevelCompleted(starsCount);
                }

                try
                {
                    GamePrefs.Levels.SetLevelStars(levelIndex, starsCount);
                }
                catch (Exception e)
                {
                    // A failure to save the stars is only logged, and WinFrame still opens.
                    Debug.Log(e.Message);
                }

                ShowFrame<WinFrame>().SetStars(levelIndex, starsCount);
            }
        }

        public void RefreshQuestIcon()
        {

            var button = Cache.FromImage("BottomMenu/QuestsButton");

            if (GamePrefs.Quest.HasRewardedQuests)
            {
                // The has-quests animation starts only while the button still shows
                // DefaultQuestIcon. Without rewarded quests, PlayHasNotQuests runs on every
                // refresh.
                if (button.sprite == DefaultQuestIcon)
                {
                    Cache.FromCache<QuestButtonScript>("BottomMenu/QuestsButton").PlayHasQuests();
                }
            }
            else
            {
                Cache.FromCache<QuestButtonScript>("BottomMenu/QuestsButton").PlayHasNotQuests();
            }
        }
    }
}
