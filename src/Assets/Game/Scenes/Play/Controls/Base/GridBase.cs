using System.Collections.Generic;
using Assets.Game.Behaviours;
using Assets.Game.Contracts;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Tools;
using SmoothMoves;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Controls.Base
{
    /// <summary>
    /// The board of one level: builds a tile object per cell over the grid's rectangle and keeps
    /// each cell's candy, its look and the list of candies on the board in step.
    /// </summary>
    public class GridBase : CachedBehaviour
    {
        /// <summary>
        /// The candies on the board by their tile.
        /// </summary>
        protected readonly Dictionary<PlaygroundTile, CandyInfo> _candies = new Dictionary<PlaygroundTile, CandyInfo>();

        public LevelInfo Level { get; private set; }

        /// <summary>
        /// Indexed [column, row], row 0 at the bottom.
        /// </summary>
        public PlaygroundTile[,] Tiles { get; private set; }

        /// <summary>
        /// Replaces the tiles with the level's board, or with the saved game's cells and moves.
        /// </summary>
        public void RefreshGrid(LevelInfo level, SaveInfo savedGame)
        {
            Level = level;
            if (Tiles != null)
            {
                foreach (var old in Tiles)
                {
                    // Hidden at once: Destroy waits for the end of the frame, and the tutorial
                    // finds the new tiles by name before that.
                    old.gameObject.SetActive(false);
                    Destroy(old.gameObject);
                }
            }
            _candies.Clear();

            var types = savedGame != null ? savedGame.CandyTypes : level.Board;
            int columns = types.GetLength(0);
            int rows = types.GetLength(1);
            Tiles = new PlaygroundTile[columns, rows];

            // Square cells as large as the rectangle allows, the board centred in it.
            var rect = Rectangle.rect;
            var size = Mathf.Min(rect.width / columns, rect.height / rows);
            var origin = rect.center - new Vector2(columns, rows) * size / 2;
            for (int column = 0; column < columns; column++)
            {
                for (int row = 0; row < rows; row++)
                {
                    var center = origin + new Vector2(column + 0.5f, row + 0.5f) * size;
                    Tiles[column, row] = CreateTile(column, row, center, size);
                    ChangeCandy(Tiles[column, row].Info, new CandyInfo { Type = types[column, row] });
                }
            }

            if (savedGame != null)
            {
                OnSavedGameLoad(savedGame);
            }
        }

        protected virtual void OnSavedGameLoad(SaveInfo savedGame)
        {
        }

        public PlaygroundTile GetTile(TileInfo info)
        {
            return Tiles[info.ColumnIndex, info.RowIndex];
        }

        /// <summary>
        /// The tile and its neighbour that way when the candy may step there, else an empty route.
        /// </summary>
        public TileRoute GetRoute(PlaygroundTile tile, CandyDirection direction)
        {
            var route = new TileRoute();
            var step = ToVector(direction);
            if (tile.CanBeMoved(step))
            {
                route.AppendPoint(tile);
                route.AppendPoint(Tiles[tile.Info.ColumnIndex + (int)step.x, tile.Info.RowIndex + (int)step.y]);
            }
            return route;
        }

        public void ChangeCandy(TileInfo info, CandyInfo candy)
        {
            var tile = GetTile(info);
            tile.Candy = candy;
            var candyScript = tile.Cache.FromCache<CandyScript>("Candy");
            var isCandy = CandyInfo.IsCandies(candy.Type);
            candyScript.gameObject.SetActive(isCandy);
            if (isCandy)
            {
                candyScript.ChangeType(candy.Type);
                _candies[tile] = candy;
            }
            else
            {
                _candies.Remove(tile);
            }
        }

        private static Vector2 ToVector(CandyDirection direction)
        {
            switch (direction)
            {
                case CandyDirection.Left:
                    return new Vector2(-1, 0);
                case CandyDirection.Right:
                    return new Vector2(1, 0);
                case CandyDirection.Top:
                    return new Vector2(0, 1);
                case CandyDirection.Bottom:
                    return new Vector2(0, -1);
            }
            return Vector2.zero;
        }

        /// <summary>
        /// A tile "{row}x{column}" with its "Candy" child, whose look starts from the Type6
        /// material that CandyScript swaps out.
        /// </summary>
        private PlaygroundTile CreateTile(int column, int row, Vector2 center, float size)
        {
            var tileTransform = new GameObject(row + "x" + column, typeof(RectTransform)).GetComponent<RectTransform>();
            tileTransform.SetParent(transform, false);
            tileTransform.localPosition = center;
            tileTransform.sizeDelta = new Vector2(size, size);
            var tile = tileTransform.gameObject.AddComponent<PlaygroundTile>();
            tile.RectTransform = tileTransform;
            tile.Playground = this;
            tile.Info = new TileInfo { ColumnIndex = column, RowIndex = row };
            tile.TileRect = new Rect(center.x - size / 2, center.y - size / 2, size, size);

            var candyTransform = new GameObject("Candy", typeof(RectTransform)).GetComponent<RectTransform>();
            candyTransform.SetParent(tileTransform, false);
            candyTransform.sizeDelta = new Vector2(size, size);
            candyTransform.gameObject.AddComponent<BoneAnimation>().mMaterials = new[] { WorldHelper.GetCandyMaterial(CandyType.Type6) };
            candyTransform.gameObject.AddComponent<CandyScript>();
            return tile;
        }
    }
}
