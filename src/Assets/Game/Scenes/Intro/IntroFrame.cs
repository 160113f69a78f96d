/*
 * Drives the intro screen: a vertical road of tothems and a level-selector panel that lists either
 * a tothem's levels or all tothems. Refresh builds a lookup of the road's TothemInfo children
 * keyed by type, and selects the first not completed level. It starts audio, analytics and
 * notifications, scrolls the road to the current tothem, and then either animates the road or
 * opens the selector directly. LastTothem is shared state: FindCurrentTothem and tothem clicks set
 * it, and the back button clears it. Deactivate records whether the selector was open in
 * NeedShowLevelSelector, and Activate reads that value to reopen the selector.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Game.Contracts;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;
using Assets.Game.Scenes.Intro.Controls;
using Assets.Game.Scenes.Intro.SubFrames;

namespace Assets.Game.Scenes.Intro
{
    public class IntroFrame : FrameBase
    {
        /// <summary>
        /// Built once in Refresh; every lookup by TothemType assumes each type appears among the
        /// road's "Tothems" children.
        /// </summary>
        private Dictionary<TothemType, TothemInfo> _tothems;

        private bool _isNotFirst = false;

        private ListBehaviour _list;
        private ScrollRect _scroll;

        /// <summary>
        /// Static one-shot flag: when set, Refresh plays the road animation instead of opening the
        /// selector directly, then clears it.
        /// </summary>
        public static bool ShowAnimation = false;

        public ScrollRect Road;

        public RectTransform LevelSelectorPanel;

        public RectTransform LevelItemPrefab;

        public GameObject FinalItemPrefab;

        public Sprite CheckedSprite;
        public Sprite NotCheckedSprite;

        public Sprite OpenChest;
        public Sprite ClosedChest;

        public Text LevelDescription;

        public bool NeedShowLevelSelector;

        public TothemInfo LastTothem = null;

        public Sprite ClosedTothemSprite;

        public Sprite LockSprite;

        public Sprite StarSprite;

        private static bool WelcomeShown = false;

        /// <summary>
        /// Lazily caches the tothem lookup, list and scroll on first call; the remaining steps run
        /// on every refresh.
        /// </summary>
        public override void Refresh()
        {

            if (this._tothems == null)
            {
                var tothems = new List<TothemInfo>();

                foreach (Transform child in this.Road.content.FindChild("Tothems"))
                {
                    var tothem = child.GetComponent<TothemInfo>();
                    tothems.Add(tothem);
                }
                // ToDictionary throws if two children share a TothemType.
                this._tothems = tothems.OrderBy(p => p.TothemType).ToDictionary(p => p.TothemType, p => p);
            }

            if (_list == null)
            {
                _list =
                    this.LevelSelectorPanel.FindChild("ScrollRect")
                        .FindChild("List")
                        .GetComponent<ListBehaviour>();
            }

            if (_scroll == null)
            {
                _scroll =
                    this.LevelSelectorPanel.FindChild("ScrollRect")
                        .GetComponent<ScrollRect>();
            }

            // Every refresh moves the selection to the first level not yet completed.
            GamePrefs.Levels.SelectedLevel = GamePrefs.Levels.GetFirstNotComplitedLevel();

            LevelSelectorPanel.gameObject.SetActive(false);

            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            GooglePlayAnalitics.Begin();
            GamePrefs.Levels.SetStartDate();

            NotificationHelper.SheduleNotification();

            AudioHelper.InitAudio();

            AudioHelper.PlayLevelsMusic();

            // The loading panel is hidden only on opens after the first; the flag is then set so
            // later refreshes take this branch.
            if (SceneSelector.IsNotFirstOpen)
            {
                FrameBase.ShowFrame<LoadingPanelFrame>().HidePannel();
            }

            SceneSelector.IsNotFirstOpen = true;

            foreach (var tothem in _tothems)
            {
                tothem.Value.RefreshState();
            }

            // FindCurrentTothem also sets LastTothem, so each call here leaves it pointing at the
            // tothem of the selected level.
            base.StartCoroutine(AlignTothemSelector(this.FindCurrentTothem()));
            if (ShowAnimation)
            {
                base.StartCoroutine(AnimateRoad(this.FindCurrentTothem()));
                ShowAnimation = false;
            }
            else
            {
                OpenLevelSelector(this.FindCurrentTothem());
            }

            // The Castle tothem's chest on the road is drawn open once GamePrefs reports the game
            // as ended.
            var image = _tothems[TothemType.Castle].transform.FindChild("Chest").GetComponent<Image>();

            image.sprite = GamePrefs.Levels.IsGameEnd() ? OpenChest : ClosedChest;
        }
        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "BackButton":
                    // With the selector open, back closes it, lets the road scroll again and
                    // forgets the chosen tothem; with it closed, back quits the application.
                    if (this.LevelSelectorPanel.gameObject.activeSelf)
                    {
                        Deactivate();
                        this.Road.vertical = true;
                        this.LastTothem = null;
                    }
                    else
                    {
                        Application.Quit();
                    }
                    break;
            }
        }

        /// <summary>
        /// While the road animation is pending the selector stays hidden, because AnimateRoad opens
        /// it when it finishes; otherwise the selector is reopened only if Deactivate saw it open.
        /// </summary>
        public override void Activate()
        {
            this.Road.vertical = true;
            if (ShowAnimation)
            {
                this.LevelSelectorPanel.gameObject.SetActive(false);
            }
            else if (this.NeedShowLevelSelector)
            {
                var tothem = LastTothem ?? this.FindCurrentTothem();
                this.OpenLevelSelector(tothem);
            }
        }

        public override void Deactivate()
        {
            // Records the selector's visibility before child frames are hidden, so Activate can
            // restore it.
            this.NeedShowLevelSelector = this.LevelSelectorPanel.gameObject.activeSelf;

            this.Road.vertical = false;
            
            // Hides every direct child whose name ends with "Frame"; other children keep their
            // state.
            foreach (Transform child in this.transform)
            {
                if (child.name.EndsWith("Frame"))
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "Tothem":
                    var tothem = buttonObject.GetComponent<TothemInfo>();
                    // Only tothems up to the one holding the first not completed level can be
                    // opened. The comparison relies on the TothemType enum order. The
                    // FindCurrentTothem call also overwrites LastTothem even when this check
                    // fails.
                    if (tothem != null && tothem.TothemType <= this.FindCurrentTothem(GamePrefs.Levels.GetFirstNotComplitedLevel()).TothemType)
                    {
                        LastTothem = tothem;
                        OpenLevelSelector(tothem);
                    }
                    break;
                case "Level":
                    int levelIndex = buttonObject.GetComponent<ListItemBehaviour>().LevelIndex;
                    // Ignores tothem rows (-1) and levels past the first not completed one; a
                    // valid pick redraws the list with the new highlight.
                    if (levelIndex != -1 && levelIndex <= GamePrefs.Levels.GetFirstNotComplitedLevel())
                    {
                        GamePrefs.Levels.SelectedLevel = levelIndex;
                        this._list.RefreshLevels(this.LastTothem);
                    }
                    break;

                case "StartPlayButton":
                    var panel = this.transform.FindChild("WelcomePanel");
                    if (panel != null)
                    {
                        panel.gameObject.SetActive(false);
                    }
                    break;
                case "PlayButton":
                    if (LastTothem != null)
                    {
                        var currentRange = LevelRange.FromTothem(LastTothem.TothemType);

                        // A tothem is closed when its first level lies beyond the first not
                        // completed level; for a closed tothem, Play acts like the back button.
                        bool isClosed = currentRange.LevelFrom > GamePrefs.Levels.GetFirstNotComplitedLevel();
                        
                        if (!isClosed)
                        {
                            // The play scene is loaded from the loading panel's callback rather
                            // than immediately.
                            ShowFrame<LoadingPanelFrame>().ShowPannel(() => Application.LoadLevel(SceneSelector.PlayScene));
                        }
                        else
                        {
                            OnEvent("BackButton");
                        }
                    }
                    break;

                case "StartButton":
                    buttonObject.transform.parent.gameObject.SetActive(false);
                    break;

                case "StoreButton":
                    ShowFrame<ShopFrame>();
                    break;
                case "SettingsButton":
                    ShowFrame<SettingsFrame>();
                    break;
                case "TutorButton":
                    Debug.Log("Here");
                    ShowFrame<HelpFrame>();
                    break;
                case "AchivmentsButton":
                    GooglePlayHelper.ShowAchievements();
                    break;
                case "StarsButton":
                    GooglePlayHelper.ShowLeaderBoard(LeaderBoardType.Stars);
                    break;
                case "CoinsButton":
                    GooglePlayHelper.ShowLeaderBoard(LeaderBoardType.Coins);
                    break;
            }
        }

        /// <summary>
        /// Hides each road segment, waits 1.5 s, then reveals them in reverse child order every
        /// 0.15 s and opens the selector after 0.2 s more; ten segments take 1.5 + 10 × 0.15 + 0.2
        /// = 3.2 s.
        /// </summary>
        private IEnumerator AnimateRoad(TothemInfo tothem)
        {
            List<GameObject> objects = new List<GameObject>();
            foreach (Transform t in tothem.Road.transform)
            {
                t.gameObject.SetActive(false);
                objects.Add(t.gameObject);
            }

            yield return new WaitForSeconds(1.5f);

            objects.Reverse();

            foreach (GameObject p in objects)
            {
                p.SetActive(true);
                yield return new WaitForSeconds(0.15f);
            }

            yield return new WaitForSeconds(0.2f);

            this.OpenLevelSelector(tothem);
        }

        /// <summary>
        /// A negative level means "use the stored selected level"; the level's range names its
        /// tothem, which is stored in LastTothem as well as returned.
        /// </summary>
        private TothemInfo FindCurrentTothem(int level = -1)
        {
            if (level < 0)
            {
                level = GamePrefs.Levels.SelectedLevel;
            }
            LevelRange range = LevelRange.FromLevelIndex(level);
            LastTothem = _tothems[range.Tothem];
            return LastTothem;
        }

        private void OpenLevelSelector(TothemInfo tothem, bool align = true)
        {
            // Deactivate runs first, so the road stops scrolling vertically and the other "Frame"
            // children are hidden before the panel is shown.
            this.Deactivate();

            this.LevelSelectorPanel.gameObject.SetActive(true);

            Cache.FromImage("SelectLevelFrame/SelectedTothem").sprite = tothem.Sprite;
            Cache.FromImage("SelectLevelFrame/SelectedTothem").SetNativeSize();

            var image = Cache.FromImage("SelectLevelFrame/SelectedTothem/Chest");
            // Only the Castle shows a chest in the selector, opened or closed by the same game-end
            // check as on the road.
            if (tothem.TothemType == TothemType.Castle)
            {
                image.enabled = true;

                image.sprite = GamePrefs.Levels.IsGameEnd() ? OpenChest : ClosedChest;
            }
            else
            {
                image.enabled = false;
            }

            _scroll.verticalScrollbar.gameObject.SetActive(true);
            _scroll.enabled = true;

            var currentRange = LevelRange.FromTothem(tothem.TothemType);

            bool isClosed = currentRange.LevelFrom > GamePrefs.Levels.GetFirstNotComplitedLevel();
            // A closed tothem lists all tothems and its button reads the close label. An open one
            // lists its own levels, reads the play label and, when align is true, scrolls to the
            // selected row after layout.
            if (isClosed)
            {
                this._list.RefreshTothems(this._tothems);
                Cache.FromText("SelectLevelFrame/PlayButton/Text").text = Language.Instance.CloseLabel;
            }
            else
            {
                this._list.RefreshLevels(tothem);
                if (align)
                {
                    this.StartCoroutine(AlignLevelSelector(tothem));
                }

                Cache.FromText("SelectLevelFrame/PlayButton/Text").text = Language.Instance.PlayLabel;
            }

            Cache.FromTransform("SelectLevelFrame/SelectLevelLabel").gameObject.SetActive(!isClosed);
            Cache.FromTransform("SelectLevelFrame/ThreeStarsLabel").gameObject.SetActive(isClosed);

            // Sets the scroll position from the tothem's level range and the selected level.
            _scroll.verticalNormalizedPosition = currentRange.GetNormalizedPosition(GamePrefs.Levels.SelectedLevel);

            // Called after the list is rebuilt, presumably so the new rows' buttons reach
            // ButtonClick.
            this.SubscribeButtons();
        }

        private IEnumerator AlignLevelSelector(TothemInfo tothem)
        {
            // Waits until the end of the frame so the rows built by RefreshLevels exist before
            // positioning.
            yield return new WaitForEndOfFrame();

            var range = LevelRange.FromTothem(tothem.TothemType);
            var row = GamePrefs.Levels.SelectedLevel - range.LevelFrom;

            // Offsets the list by the selected row: selected level 7 in a range starting at 5 with
            // 80-high items gives y = 2 × 80 + 100 = 260.
            this._list.Rectangle.anchoredPosition = new Vector2(this._list.Rectangle.anchoredPosition.x, row*this.LevelItemPrefab.sizeDelta.y + 100);
        }

        private IEnumerator AlignTothemSelector(TothemInfo tothem)
        {
            yield return new WaitForEndOfFrame();

            // Moves the road down 139 units per TothemType ordinal, relative to its current
            // position; for ordinal 3 that is 417 units.
            this.Road.content.anchoredPosition = new Vector2(this.Road.content.anchoredPosition.x, this.Road.content.anchoredPosition.y - ((byte)tothem.TothemType)*139);
            Debug.Log(this.Road.content.anchoredPosition);
        }
    }
}
