/*
 * Level-complete dialog that reveals its stars one at a time. Refresh hides all three stars and
 * scales them once per instance. SetStars writes the text and starts the reveal. Update then shows
 * the next star and plays its sound every 750 ms until the requested count is reached. The buttons
 * fire PlayNext or Replay to the play scene or open the level map.
 */
using System;
using Assets.Game.Controls;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Scenes.Play.SubFrames
{
    public class WinFrame : FrameBase
    {
        private const int StarIntervalMs = 750;
        private DateTime _prevTime = DateTime.Now;
        private bool _isRevealing;
        private int _starsCount;
        private int _currentStarsCount;
        /// <summary>
        /// Set after the first Refresh so ScaleHelper is applied to the star objects only once.
        /// </summary>
        private bool _isScaled;

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "BackButton":
                    SceneSelector.OpenMenuScene();
                    break;
            }
        }

        public override void Refresh()
        {
            // Stops any reveal in progress, so the stars stay hidden until SetStars is called.
            _isRevealing = false;
            Cache.FromTransform("ParticleTop/Star_0").gameObject.SetActive(false);
            Cache.FromTransform("ParticleTop/Star_1").gameObject.SetActive(false);
            Cache.FromTransform("ParticleTop/Star_2").gameObject.SetActive(false);

            if (!_isScaled)
            {
                ScaleHelper.Scale(Cache.FromTransform("ParticleTop/Star_0").gameObject);
                ScaleHelper.Scale(Cache.FromTransform("ParticleTop/Star_1").gameObject);
                ScaleHelper.Scale(Cache.FromTransform("ParticleTop/Star_2").gameObject);
                _isScaled = true;
            }
        }

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "LevelsButton":
                    SceneSelector.OpenLevelMapScene();
                    break;

                case "PlayNextButton":
                    FireEvent("PlayNext");
                    Hide();
                    break;

                case "ReplayButton":
                    FireEvent("Replay");
                    Hide();
                    break;
            }
        }

        public void SetStars(int levelIndex, int count)
        {
            // The index is zero-based and shown plus one.
            Cache.FromText("Frame/Description").text = string.Format(Language.Instance.LevelWin, levelIndex + 1);
            _currentStarsCount = 0;
            _starsCount = count;
            // Moving the timestamp back by one interval makes the first star appear on the next
            // Update without waiting.
            _prevTime = DateTime.Now.AddMilliseconds(-StarIntervalMs);
            _isRevealing = true;
        }

        private void Update()
        {
            if (!_isRevealing)
            {
                return;
            }
            if ((DateTime.Now - _prevTime).TotalMilliseconds < StarIntervalMs)
            {
                return;
            }
            // The stop check comes after this step, so a count of 0 still shows Star_0 and plays
            // one sound. Example: count 2 shows Star_0 at once and Star_1 about 750 ms later, then
            // stops.
            if (_currentStarsCount == 0)
            {
                Cache.FromTransform("ParticleTop/Star_0").gameObject.SetActive(true);
            }
            else if (_currentStarsCount == 1)
            {
                Cache.FromTransform("ParticleTop/Star_1").gameObject.SetActive(true);
            }
            else if (_currentStarsCount == 2)
            {
                Cache.FromTransform("ParticleTop/Star_2").gameObject.SetActive(true);
            }
            // PlayStar receives the zero-based index of the star that was just shown.
            AudioHelper.PlayStar(_currentStarsCount);
            _currentStarsCount++;
            if (_currentStarsCount >= _starsCount)
            {
                _isRevealing = false;
            }
            // The next interval is measured from this tick.
            _prevTime = DateTime.Now;
        }
    }
}
