// Stand-in for the SmoothMoves bone animation plug-in: BoneAnimation plays a named clip for one
// second, the length of every blank clip here (advanced by UnityEngine.Time), swaps materials and
// tints bones.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public class BoneAnimation : MonoBehaviour
    {
        private const float ClipLength = 1f;

        public string mDefaultAnimationName;
        public Material[] mMaterials = new Material[0];

        private readonly Dictionary<Material, Material> _swaps = new Dictionary<Material, Material>();
        private readonly Dictionary<string, Color> _boneColors = new Dictionary<string, Color>();
        private string _clip;
        private float _time;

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

            _clip = animationName;
            _time = 0f;
        }

        public void Update()
        {
            if (_clip == null)
            {
                return;
            }

            _time += Time.deltaTime;
            if (_time >= ClipLength)
            {
                _clip = null;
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
