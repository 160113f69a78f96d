/*
 * Pairs a sprite with a Y rotation value and holds no behaviour.
 */
using UnityEngine;

namespace Assets.Game.Contracts
{
    public class SpriteRotate
    {
        public Sprite Sprite;
        public int RotateY;
    }
}
