using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play.Contracts;
using UnityEngine;

namespace Assets.Game.Tools
{
    /// <summary>
    /// Levels and candy art of the world. The road's levels are the "Main" pack of Config's
    /// "Candies" world, the level of the day's levels its "Bonus" pack.
    /// </summary>
    public static class WorldHelper
    {
        /// <summary>
        /// The castle follows the 16 tothems of 15 levels and runs to the last level.
        /// </summary>
        public const int BonusLevelStart = 240;
        public const int BonusLevelCount = GamePrefs.Levels.LevelCount - BonusLevelStart;

        public static LevelInfo GetLevel(int index)
        {
            var pack = Config.GetWorld(WorldTypes.Candies.ToString()).GetPack("Main");
            if (index < 0 || index >= pack.Levels.Length)
            {
                throw new ArgumentOutOfRangeException("index", index, "There is no data for level " + index);
            }
            return LoadLevel(pack, pack.Levels[index], index);
        }

        /// <summary>
        /// Any index picks a level, going round the pack. Bonus levels are off the road, so their
        /// LevelIndex is their Number.
        /// </summary>
        public static LevelInfo GetBonusLevel(int index)
        {
            var pack = Config.GetWorld(WorldTypes.Candies.ToString()).GetPack("Bonus");
            var id = pack.Levels[index % pack.Levels.Length];
            return LoadLevel(pack, id, id);
        }

        /// <summary>
        /// Materials are named after the CandyType members, as AutoAnimation parses them. The
        /// name is built from the value, because Type1 and Type7 share theirs with Min and Max.
        /// </summary>
        public static Material GetCandyMaterial(CandyType type)
        {
            return Resources.Load<Material>("Scenes/Play/Grid/Materials/Type" + (type - CandyType.Min + 1));
        }

        /// <summary>
        /// The file holds the move allowance on its first line, then the board a row a line from
        /// the top row down ('.' a free field, '1' to '7' a candy of Type1 to Type7), then a line
        /// "{row}x{column} {CandyDirection}" per move of the solution.
        /// </summary>
        private static LevelInfo LoadLevel(Config.Pack pack, int id, int levelIndex)
        {
            var text = Resources.Load<TextAsset>(pack.World.Name + "/Levels/" + pack.Name + "/" + id).text;
            var lines = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            var rows = lines.Skip(1).TakeWhile(l => !l.Contains(' ')).ToList();
            var level = new LevelInfo
            {
                LevelIndex = levelIndex,
                Number = id,
                Moves = int.Parse(lines[0]),
                Board = new CandyType[rows[0].Length, rows.Count],
                Solution = new List<KeyValuePair<TileInfo, CandyDirection>>()
            };
            for (int row = 0; row < rows.Count; row++)
            {
                for (int column = 0; column < rows[0].Length; column++)
                {
                    var cell = rows[rows.Count - 1 - row][column];
                    level.Board[column, row] = cell == '.' ? CandyType.Field : (CandyType)((int)CandyType.Min + cell - '1');
                }
            }
            foreach (var line in lines.Skip(1 + rows.Count))
            {
                var parts = line.Split(' ', 'x');
                var tile = new TileInfo { RowIndex = int.Parse(parts[0]), ColumnIndex = int.Parse(parts[1]) };
                level.Solution.Add(new KeyValuePair<TileInfo, CandyDirection>(tile, (CandyDirection)Enum.Parse(typeof(CandyDirection), parts[2])));
            }
            return level;
        }
    }
}
