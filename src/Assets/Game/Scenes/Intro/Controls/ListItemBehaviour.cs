/*
 * Configures one row of a level-selection list as either a tothem entry or a level entry. Both
 * SetAsTothem and SetAsLevel first call CheckCaches, which looks up the row's child images and
 * text once per instance and loads the shared sprites once for all rows. They then toggle which
 * children are visible, stack the row vertically by its button index and fill in sprites or text
 * from GamePrefs. LevelIndex is -1 for a tothem row, and click handling elsewhere ignores such
 * rows.
 */
using System.Collections.Generic;
using Assets.Game.Behaviours;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Game.Scenes.Intro.Controls
{
    public class ListItemBehaviour : CachedBehaviour
    {
        /// <summary>
        /// Static, so all rows share these sprites; CheckCaches loads each from Resources only
        /// while it is still null.
        /// </summary>
        private static Sprite _activeStar;
        private static Sprite _notActiveStar;
        private static Sprite _locked;
        private static Sprite _activeChecked;
        private static Sprite _notActiveChecked;

        private RectTransform _rect;
        private List<Image> _stars;
        private Text _levelDescription;
        private Image _tothem;
        private Image _tothemStars;
        private Image _tothemCheck;
        private Image _selectedImage;

        public int LevelIndex { get; set; }

        public void SetAsTothem(int buttonIndex, TothemInfo tothemInfo)
        {
            // Children and sprites must be cached before ShowLevelParts and SetPosition touch them.
            CheckCaches();

            this.ShowLevelParts(false);

            SetPosition(buttonIndex);

            // -1 marks the row as a tothem rather than a level; IntroFrame's "Level" click handler
            // skips rows with this value.
            LevelIndex = -1;
            
            _selectedImage.enabled = false;
            
            _tothem.sprite = tothemInfo.Sprite;
            _tothem.SetNativeSize();
            
            // Shows the checked sprite when GamePrefs reports this tothem's type as completed,
            // otherwise the unchecked one.
            _tothemCheck.sprite = GamePrefs.Levels.IsTothemCompleted(tothemInfo.TothemType) ? _activeChecked : _notActiveChecked;
            _tothemCheck.SetNativeSize();
        }

        public void SetAsLevel(int buttonIndex, int levelIndex, int firstNotCompletedLevel)
        {
            CheckCaches();

            this.ShowLevelParts(true);

            SetPosition(buttonIndex);

            LevelIndex = levelIndex;

            // Labels are 1-based: levelIndex 0 shows the level label followed by two spaces and
            // "1".
            _levelDescription.text = Language.Instance.LevelLabel + "  "+ (levelIndex + 1);

            // Only the row whose index equals the stored selected level shows its selection
            // highlight.
            _selectedImage.enabled = GamePrefs.Levels.SelectedLevel == levelIndex;

            // Levels past firstNotCompletedLevel show three lock icons instead of stars, whatever
            // stars are stored for them.
            if (levelIndex > firstNotCompletedLevel)
            {
                for (int i = 0; i < 3; i++)
                {
                    _stars[i].sprite = _locked;
                    _stars[i].SetNativeSize();
                }
            }
            else
            {
                // A star slot i is active while starsCount > i; for 2 stored stars, slots 0 and 1
                // are active and slot 2 is not.
                byte starsCount = GamePrefs.Levels.GetStars(levelIndex);
                for (int i = 0; i < 3; i++)
                {
                    _stars[i].sprite = starsCount > i ? _activeStar : _notActiveStar;
                    _stars[i].SetNativeSize();
                }
            }
        }

        /// <summary>
        /// Each field is looked up only while it is null, so repeated SetAs calls reuse the same
        /// components; children are found by the names "Star_0".."Star_2", "LevelDescription",
        /// "Tothem", "TothemStars" and "TothemCheck".
        /// </summary>
        private void CheckCaches()
        {
            if (_rect == null)
            {
                _rect = gameObject.GetComponent<RectTransform>();
            }

            if (_selectedImage == null)
            {
                _selectedImage = gameObject.GetComponent<Image>();
            }

            if (_stars == null)
            {
                List<Image> stars = new List<Image>();
                for (int i = 0; i < 3; i++)
                {
                    var star = gameObject.transform.FindChild("Star_" + i).GetComponent<Image>();
                    stars.Add(star);
                }

                _stars = stars;
            }

            if (_levelDescription == null)
            {
                _levelDescription = gameObject.transform.FindChild("LevelDescription").GetComponent<Text>();
            }

            if (_tothem == null)
            {
                _tothem = gameObject.transform.FindChild("Tothem").GetComponent<Image>();
            }

            if (_tothemStars == null)
            {
                _tothemStars = gameObject.transform.FindChild("TothemStars").GetComponent<Image>();
            }

            if (_tothemCheck == null)
            {
                _tothemCheck = gameObject.transform.FindChild("TothemCheck").GetComponent<Image>();
            }

            if (_activeStar == null)
            {
                _activeStar = Resources.Load<Sprite>("Scenes/Play/UI/BigStar");
            }

            if (_notActiveStar == null)
            {
                _notActiveStar = Resources.Load<Sprite>("Scenes/Play/UI/BigStarNotActive");
            }

            if (_locked == null)
            {
                _locked = Resources.Load<Sprite>("Scenes/Play/UI/Locked");
            }

            if (_activeChecked == null)
            {
                _activeChecked = Resources.Load<Sprite>("Scenes/Play/UI/Checked");
            }

            if (_notActiveChecked == null)
            {
                _notActiveChecked = Resources.Load<Sprite>("Scenes/Play/UI/NotChecked");
            }
        }

        /// <summary>
        /// Level rows show the three stars and the label; tothem rows show the tothem image, its
        /// stars image and its check mark instead.
        /// </summary>
        private void ShowLevelParts(bool isLevel)
        {
            for (int i = 0; i < 3; i++)
            {
                _stars[i].enabled = isLevel;
            }

            _levelDescription.enabled = isLevel;
            _tothem.enabled = !isLevel;
            _tothemStars.enabled = !isLevel;
            _tothemCheck.enabled = !isLevel;
        }

        /// <summary>
        /// Stacks rows downward by their own height: with a height of 120, buttonIndex 3 is placed
        /// at y = -360.
        /// </summary>
        private void SetPosition(int buttonIndex)
        {
            _rect.anchoredPosition = new Vector2(0, _rect.sizeDelta.y*buttonIndex*-1);
        }
    }
}
