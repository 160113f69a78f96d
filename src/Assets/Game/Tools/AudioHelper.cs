using UnityEngine;

namespace Assets.Game.Tools
{
    /// <summary>
    /// Plays the music and sounds through two sources on one object that survives scene loads.
    /// Clips are read from Resources/Sounds; the volumes are kept in the prefs.
    /// </summary>
    public static class AudioHelper
    {
        private const string SoundVolumeLabel = "SoundVolume";
        private const string MusicVolumeLabel = "MusicVolume";

        private static GameObject _audio;
        private static AudioSource _music;
        private static AudioSource _sound;

        public static float SoundVolume
        {
            get { return PlayerPrefs.GetFloat(SoundVolumeLabel, 1f); }
        }

        public static float MusicVolume
        {
            get { return PlayerPrefs.GetFloat(MusicVolumeLabel, 1f); }
        }

        /// <summary>
        /// Creates the audio object once; it is made again only after it was destroyed.
        /// </summary>
        public static void InitAudio()
        {
            if (_audio != null)
            {
                return;
            }

            _audio = new GameObject("Audio");
            Object.DontDestroyOnLoad(_audio);
            _music = _audio.AddComponent<AudioSource>();
            _music.loop = true;
            _music.volume = MusicVolume;
            _sound = _audio.AddComponent<AudioSource>();
            _sound.volume = SoundVolume;
        }

        public static void ChangeSound(float volume)
        {
            PlayerPrefs.SetFloat(SoundVolumeLabel, volume);
            PlayerPrefs.Save();
            InitAudio();
            _sound.volume = volume;
        }

        public static void ChangeMusic(float volume)
        {
            PlayerPrefs.SetFloat(MusicVolumeLabel, volume);
            PlayerPrefs.Save();
            InitAudio();
            _music.volume = volume;
        }

        public static void PlayMusic()
        {
            PlayLoop("Music");
        }

        public static void PlayLevelsMusic()
        {
            PlayLoop("LevelsMusic");
        }

        public static void PlayMoney()
        {
            PlaySound("Money");
        }

        public static void PlayJump2()
        {
            PlaySound("Jump2");
        }

        /// <summary>
        /// Plays the sound of the star with the given index (0 to 2) after delay seconds.
        /// </summary>
        public static void PlayStar(int star, float delay = 0)
        {
            InitAudio();
            _sound.clip = Load("Star_" + star);
            _sound.PlayDelayed(delay);
        }

        /// <summary>
        /// A track already playing goes on, so reopening a scene does not restart its music.
        /// </summary>
        private static void PlayLoop(string name)
        {
            InitAudio();
            if (_music.isPlaying && _music.clip != null && _music.clip.name == name)
            {
                return;
            }

            _music.clip = Load(name);
            _music.Play();
        }

        private static void PlaySound(string name)
        {
            InitAudio();
            _sound.PlayOneShot(Load(name));
        }

        private static AudioClip Load(string name)
        {
            return Resources.Load<AudioClip>("Sounds/" + name);
        }
    }
}
