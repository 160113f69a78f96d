using System;
using UnityEngine;
using Assets.Game.Contracts;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play;
using Assets.Game.Tools;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Game.Scenes.Intro.SubFrames
{
    public class SettingsFrame : FrameBase
    {
        /// <summary>
        /// Copies the current sound and music volumes into the sliders, then updates the language
        /// button label.
        /// </summary>
        public override void Refresh()
        {
            Cache.FromCache<Slider>("SoundSlider").value = AudioHelper.SoundVolume;
            Cache.FromCache<Slider>("MusicSlider").value = AudioHelper.MusicVolume;

            OnLangChanged();
        }

        private void OnLangChanged()
        {
            // The label reads Russian text only when Russian is the current language; any other
            // language shows the English label.
            Cache.FromText("LangButton/Text").text = GamePrefs.User.GetCurrentLanguage() == SystemLanguage.Russian ? "ЯЗЫК: РУС" : "LANG: ENG";
        }

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "BackButton":
                    Hide();
                    break;
            }
        }

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "SaveButton":
                    GooglePlayHelper.ShowSavedGames();
                    break;
                case "LangButton":
                    // Toggles between the two languages: Russian switches to English, and anything
                    // else switches to Russian. Language data is then reloaded, other frames are
                    // refreshed and this frame's label is updated last.
                    if (GamePrefs.User.GetCurrentLanguage() == SystemLanguage.Russian)
                    {
                        GamePrefs.User.ChangeCurrentLanguage(SystemLanguage.English);
                    }
                    else
                    {
                        GamePrefs.User.ChangeCurrentLanguage(SystemLanguage.Russian);
                    }
                    Language.OnLanguageChanged();
                    FrameEventSystem.Instance.RefreshLanguage();
                    OnLangChanged();
                    break;
            }
        }

        /// <summary>
        /// Passes the cached slider's current value to AudioHelper; OnMusicSlide does the same for
        /// music.
        /// </summary>
        public void OnSoundSlide()
        {
            AudioHelper.ChangeSound(Cache.FromCache<Slider>("SoundSlider").value);

        }

        public void OnMusicSlide()
        {
            AudioHelper.ChangeMusic(Cache.FromCache<Slider>("MusicSlider").value);
        }
    }
}
