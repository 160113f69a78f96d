/*
 * Static cache of the field sprites loaded from one resource path, filled on first use.
 * LoadSprites sorts sprites whose names start with "Env" into two tree lists and adds a mirrored
 * copy of each. It stores the remaining sprites by name and registers left-side names that point
 * at right-side sprites. GetSprite resolves a name and returns a rotation of 180 for those
 * aliases. Both tree properties and GetSprite trigger loading.
 */
using System.Collections.Generic;
using Assets.Game.Contracts;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Tools
{
    public static class GridTextureHelper
    {
        /// <summary>
        /// Keyed by sprite name; Add throws if two loaded sprites share a name.
        /// </summary>
        private static Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();
        /// <summary>
        /// Maps left-side names to the matching right-side sprite; a hit in GetSprite returns a
        /// rotation of 180.
        /// </summary>
        private static Dictionary<string, Sprite> _rotatedSprites = new Dictionary<string, Sprite>();

        public static SpriteRotate[] EnviromentsTree2x2
        {
            get
            {
                // Checks only its own array, yet the call reloads everything, including both
                // dictionaries.
                if (_enviromentTree2x2 == null)
                {
                    LoadSprites();
                }
                return _enviromentTree2x2;
            }
        }

        public static SpriteRotate[] EnviromentsTree
        {
            get
            {
                if (_enviroments == null)
                {
                    LoadSprites();
                }
                return _enviroments;
            }
        }
        private static SpriteRotate[] _enviromentTree2x2;
        private static SpriteRotate[] _enviroments;

        private static void LoadSprites()
        {
            // Clearing first lets LoadSprites run again without Add throwing on keys that already
            // exist.
            _sprites.Clear();
            _rotatedSprites.Clear();
            var sprites = Resources.LoadAll<Sprite>("Scenes/Play/Grid/Field/Field");
            var trees = new List<SpriteRotate>();
            var trees2x2 = new List<SpriteRotate>();
            foreach (var sprite in sprites)
            {
                // Env sprites are never stored in _sprites, so GetSprite cannot return them.
                if (sprite.name.StartsWith("Env"))
                {
                    switch (sprite.name)
                    {
                        case "Env12":
                        case "Env13":
                        case "Env14":
                        case "Env15":
                            trees2x2.Add(new SpriteRotate() { Sprite = sprite });
                            break;

                        default:
                            trees.Add(new SpriteRotate() { Sprite = sprite });
                            break;
                    }

                    continue;
                }
                _sprites.Add(sprite.name, sprite);
            }
            // The count is taken before the loop, so the appended copies are not copied again.
            // Example: 4 trees become 8 entries, each sprite once with RotateY 0 and once with
            // RotateY 180.
            var count = trees2x2.Count;
            for (var i = 0; i < count; i++)
            {
                trees2x2.Add(new SpriteRotate() { Sprite = trees2x2[i].Sprite, RotateY = 180 });
            }
            count = trees.Count;
            for (var i = 0; i < count; i++)
            {
                trees.Add(new SpriteRotate() { Sprite = trees[i].Sprite, RotateY = 180 });
            }
            // EnviromentsTree2x2 gets Env12–Env15, and EnviromentsTree gets the other Env sprites.
            _enviroments = trees.ToArray();
            _enviromentTree2x2 = trees2x2.ToArray();

            // Each right-side name must exist among the loaded sprites, or the indexer throws
            // KeyNotFoundException.
            _rotatedSprites.Add("LeftCell", _sprites["RightEmptyCell"]);
            _rotatedSprites.Add("LeftBorder", _sprites["RightBorderCell"]);
            _rotatedSprites.Add("TopLeftCell", _sprites["TopRightEmptyCell"]);
            _rotatedSprites.Add("BottomLeftCell", _sprites["BottomRight"]);
            _rotatedSprites.Add("TopLeftBottomCell", _sprites["TopRightBottomCell"]);

            _rotatedSprites.Add("LeftGrass", _sprites["RightEmptyGrass"]);
            _rotatedSprites.Add("LeftBorderGrass", _sprites["RightBorderGrass"]);
            _rotatedSprites.Add("TopLeftGrass", _sprites["TopRightEmptyGrass"]);
            _rotatedSprites.Add("BottomLeftGrass", _sprites["BottomRightGrass"]);
            _rotatedSprites.Add("TopLeftBottomGrass", _sprites["TopRightBottomGrass"]);
        }

        public static Sprite GetSprite(string name, out int rotate)
        {
            // Loading runs while _sprites is empty.
            if (_sprites.Count == 0)
            {
                LoadSprites();
            }
            // Aliases are checked first; a name found in neither dictionary makes the indexer
            // below throw KeyNotFoundException.
            if (_rotatedSprites.ContainsKey(name))
            {
                rotate = 180;
                return _rotatedSprites[name];
            }
            rotate = 0;
            return _sprites[name];
        }
    }
}
