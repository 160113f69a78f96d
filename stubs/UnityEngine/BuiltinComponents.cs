// Stand-in for the Unity engine (UnityEngine): the built-in components Camera, Animator and
// AudioSource.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private static Camera _default;

        public float orthographicSize { get; set; } = 5f;

        // The first active, enabled camera of the scene, or an off-scene default one.
        public static Camera main
        {
            get
            {
                // Unity's Camera.main only considers enabled cameras tagged MainCamera and gives
                // null when there is none; this stub takes any enabled camera and falls back to a
                // camera it makes off-scene.
                foreach (var camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera.enabled)
                    {
                        return camera;
                    }
                }
                if (_default == null)
                {
                    var go = new GameObject("Main Camera", false, false);
                    _default = go.AddComponent<Camera>();
                }
                return _default;
            }
        }

        internal static void ResetDefault()
        {
            _default = null;
        }
    }

    public sealed class Animator : Behaviour
    {
        // Host extra: the state last played.
        public string CurrentState { get; private set; }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // The stub only records the name and ignores layer and normalizedTime; Unity's
            // Animator would move its state machine into that state.
            CurrentState = stateName;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private float _volume = 1f;
        private bool _playing;
        private float _start;
        private float _end;
        private float _oneShotEnd;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        // Playing from Play until the clip's length has passed on the host's clock (looping
        // sources until Stop), or while a one-shot lasts.
        public bool isPlaying
        {
            get
            {
                float now = Time.realtimeSinceStartup;
                return (_playing && now >= _start && (loop || now < _end)) || now < _oneShotEnd;
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            if (clip == null)
            {
                return;
            }
            _playing = true;
            _start = Time.realtimeSinceStartup + Math.Max(0f, delay);
            _end = _start + clip.length;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                _oneShotEnd = Math.Max(_oneShotEnd, Time.realtimeSinceStartup + clip.length);
            }
        }

        public void Stop()
        {
            _playing = false;
            _oneShotEnd = 0f;
        }
    }
}
