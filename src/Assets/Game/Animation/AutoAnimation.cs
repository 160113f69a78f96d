/*
 * Drives a preview of bone animations. On start it can swap the bone animation's first material
 * and tint its "Fade" bone by the candy type named by that material. Each ChangeAnimation call
 * advances through animation clips loaded from Resources and plays the selected clip on every
 * child that has both an AutoAnimation and a BoneAnimation. The current clip's name is shown on a
 * child Text object, and the children and clips are gathered lazily on the first call.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Enums;
using Assets.Game.Tools;
using SmoothMoves;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Game.Animation
{
    public class AutoAnimation : MonoBehaviour
    {
        private List<AnimationClip> _animations = new List<AnimationClip>();
        private int _currentAnimation;
        private List<AutoAnimation> _childAnimations = new List<AutoAnimation>();

        public Material Material;

        /// <summary>
        /// Maps each candy type to a fixed tint; any other value falls back to red.
        /// </summary>
        private Color GetColor(CandyType type)
        {
            switch (type)
            {
                case CandyType.Type1:
                    return ColorHelper.FromRGB(24, 66, 175);

                case CandyType.Type2:
                    return ColorHelper.FromRGB(146, 58, 0);
                case CandyType.Type3:
                    return ColorHelper.FromRGB(77, 145, 51);
                case CandyType.Type4:
                    return ColorHelper.FromRGB(58, 0, 108);
                case CandyType.Type5:
                    return ColorHelper.FromRGB(1, 59, 0);
                case CandyType.Type6:
                    return ColorHelper.FromRGB(114, 20, 20);
                case CandyType.Type7:
                    return ColorHelper.FromRGB(168, 124, 33);
                default:
                    return Color.red;
            }
        }

        public void Start()
        {
            if (Material != null)
            {
                var mat = GetComponent<BoneAnimation>().mMaterials[0];
                var anim = GetComponent<BoneAnimation>();
                anim.SwapMaterial(mat, Material);
                // The material's name must match a CandyType member name exactly, or Enum.Parse
                // throws.
                anim.SetBoneColor("Fade", GetColor((CandyType) Enum.Parse(typeof (CandyType), Material.name)), 1);
            }
        }

        public void ChangeAnimation()
        {
            // An empty child list means nothing is gathered yet, so the children and the clip list
            // are collected here together.
            if (_childAnimations.Count == 0)
            {
                foreach (var child in gameObject.transform)
                {
                    var component = ((Transform) child).GetComponent<AutoAnimation>();
                    if (component == null)
                    {
                        Debug.Log("null");
                    }

                    // Children without an AutoAnimation are still added as null and are skipped
                    // during playback.
                    _childAnimations.Add(component);
                }

                _animations.AddRange(Resources.LoadAll<AnimationClip>("Scenes/Play/Grid/Animation/AnimationAsset_Resources"));
                Debug.Log(_animations.Count);

            }

            // The index starts at 0 and is incremented before use, so with three clips successive
            // calls show clip 1, 2, 0, 1 and so on.
            _currentAnimation++;
            if (_currentAnimation >= _animations.Count)
            {
                _currentAnimation = 0;
            }
            transform.FindChild("Text").GetComponent<Text>().text = _animations[_currentAnimation].name;

            foreach (var childAnimation in _childAnimations)
            {
                if (childAnimation != null)
                {
                    BoneAnimation animation = childAnimation.GetComponent<BoneAnimation>();
                    if (animation != null)
                    {
                        animation.Play(_animations[_currentAnimation].name);
                    }
                }
            }
        
        }
	}
}
