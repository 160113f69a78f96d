// Stand-in for the SmoothMoves bone animation plug-in: BoneAnimation plays a named clip for the
// clip's length (advanced by UnityEngine.Time), swaps materials and tints bones.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public class BoneAnimation : MonoBehaviour
    {
        private const float UnknownClipLength = 0.5f;

        // Clip lengths in seconds and whether the clip loops; candy clips are named after
        // CandyAnimationType members.
        private static readonly Dictionary<string, (float Length, bool Loop)> Clips = new Dictionary<string, (float, bool)>
        {
            { "Stand", (1.0f, false) },
            { "Look", (1.2f, false) },
            { "Wink", (0.8f, false) },
            { "Reel", (1.0f, false) },
            { "Shake", (0.8f, false) },
            { "Jamp", (0.6f, false) },
            { "Blast", (0.5f, false) },
        };

        public string mDefaultAnimationName;
        public Material[] mMaterials = new Material[0];

        private readonly Dictionary<Material, Material> _swaps = new Dictionary<Material, Material>();
        private readonly Dictionary<string, Color> _boneColors = new Dictionary<string, Color>();
        private string _clip;
        private float _time;
        private float _length;
        private bool _loop;

        public bool isPlaying
        {
            get { return _clip != null; }
        }

        public string CurrentClip
        {
            get { return _clip; }
        }

        public void Play(string animationName)
        {
            Play(animationName, PlayMode.StopSameLayer);
        }

        public void Play(string animationName, PlayMode mode)
        {
            CrossFade(animationName, 0f, mode);
        }

        // There is a single layer, so both play modes stop the running clip, and the new clip
        // takes over at once rather than blending over fadeLength.
        public void CrossFade(string animationName, float fadeLength, PlayMode mode)
        {
            if (string.IsNullOrEmpty(animationName))
            {
                return;
            }

            (float Length, bool Loop) clip;
            if (!Clips.TryGetValue(animationName, out clip))
            {
                clip = (UnknownClipLength, false);
            }

            _clip = animationName;
            _time = 0f;
            _length = clip.Length;
            _loop = clip.Loop;
        }

        public void Update()
        {
            if (_clip == null)
            {
                return;
            }

            _time += Time.deltaTime;
            if (_time >= _length)
            {
                if (_loop)
                {
                    _time %= _length;
                }
                else
                {
                    _clip = null;
                }
            }
        }

        // The swap is kept from the original material, so swapping from the original again
        // replaces the earlier swap.
        public void SwapMaterial(Material fromMaterial, Material toMaterial)
        {
            if (fromMaterial == null)
            {
                return;
            }

            if (toMaterial == null || toMaterial == fromMaterial)
            {
                _swaps.Remove(fromMaterial);
            }
            else
            {
                _swaps[fromMaterial] = toMaterial;
            }
        }

        // The materials as drawn: mMaterials with the swaps applied.
        public Material[] CurrentMaterials
        {
            get
            {
                var result = new Material[mMaterials.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    Material swapped;
                    result[i] = mMaterials[i] != null && _swaps.TryGetValue(mMaterials[i], out swapped) ? swapped : mMaterials[i];
                }

                return result;
            }
        }

        public void SetBoneColor(string boneName, Color color, float blendingWeight)
        {
            var white = new Color(1f, 1f, 1f, color.a);
            _boneColors[boneName] = Color.Lerp(white, color, Mathf.Clamp01(blendingWeight));
        }

        public Color GetBoneColor(string boneName)
        {
            Color color;
            return _boneColors.TryGetValue(boneName, out color) ? color : Color.white;
        }
    }
}
