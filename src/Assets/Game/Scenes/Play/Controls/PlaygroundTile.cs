/*
 * Represents one grid cell: its position, rectangle and candy, with neighbour lookups into the
 * owning grid's Tiles array and rules for moving and matching. Columns grow to the right and rows
 * grow upward, since Top reads RowIndex + 1. TilesToPop and IsPopWithSprite test for lines of
 * three of one candy type. CanBeMoved tests one-step slides into inactive cells, and FromColor
 * sets the candy from a colour.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Game.Behaviours;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Scenes.Play.Controls.Base;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Controls
{
public class PlaygroundTile : CachedBehaviour
{
    /// <summary>
    /// Cached transform, filled on first use of localPosition.
    /// </summary>
    private Transform _tf;
    [System.NonSerialized, HideInInspector]
    public RectTransform RectTransform;
    public Rect TileRect;
    public bool IsEmpty;
    public TileInfo Info;
    public CandyInfo Candy;
    
    [System.NonSerialized, HideInInspector]
    public GridBase Playground;
    public CandyType Type;// in editor only

    /// <summary>
    /// System types count as inactive; CanBeMoved lets only an active tile slide into an inactive
    /// one.
    /// </summary>
    public bool IsActive { get { return !CandyInfo.IsSystem(Candy.Type); } }

    public Vector3 localPosition
    {
        get 
        {
            if (_tf == null)
                _tf = this.transform;
            return _tf.localPosition;
        }
        set 
        {
            if (_tf == null)
                _tf = this.transform;
            _tf.localPosition = value;
        }
    }

    /// <summary>
    /// Each neighbour property returns null at the grid edge.
    /// </summary>
    public PlaygroundTile Left
    {
        get { return Info.ColumnIndex > 0 ? Playground.Tiles[Info.ColumnIndex - 1, Info.RowIndex] : null; }
    }

    public PlaygroundTile Right
    {
        get { return Info.ColumnIndex < Playground.Tiles.GetUpperBound(0) ? Playground.Tiles[Info.ColumnIndex + 1, Info.RowIndex] : null; }
    }

    public PlaygroundTile Top
    {
        get { return Info.RowIndex < Playground.Tiles.GetUpperBound(1) ? Playground.Tiles[Info.ColumnIndex, Info.RowIndex + 1] : null; }
    }

    public PlaygroundTile Bottom
    {
        get { return Info.RowIndex > 0 ? Playground.Tiles[Info.ColumnIndex, Info.RowIndex - 1] : null; }
    }

    /// <summary>
    /// Walks out from this cell in each direction while cells hold candy of this cell's type. A
    /// horizontal run of two or more other cells makes a line of three and adds them, and a
    /// vertical run is tested the same way. The result holds this cell plus those runs, or is
    /// empty. With the same type at columns 0, 1 and 3 beside this cell at column 2, count is 3 and
    /// four tiles return; two more above as well gives six.
    /// </summary>
    public TileInfo[] TilesToPop
    {
        get
        {
            PlaygroundTile curTile = this;
            PlaygroundTile[,] playground = Playground.Tiles;
            var groupPoppedTiles = new List<PlaygroundTile>();            
            var poppedTiles = new List<PlaygroundTile>();
            poppedTiles.Add(this);
            int count = 0;
            bool isPopped = false;
            for (int i = -1; i <= 1; i = i + 2) //Left and Right
            {
                int columnIndex = curTile.Info.ColumnIndex + i;
                while (columnIndex < playground.GetLength(0) && columnIndex >= 0)
                {
                    if (!CandyInfo.IsCandies(playground[columnIndex, curTile.Info.RowIndex].Candy.Type)
                        || playground[columnIndex, curTile.Info.RowIndex].Candy.Type != curTile.Candy.Type)
                        break;
                    else
                    {
                        groupPoppedTiles.Add(playground[columnIndex, curTile.Info.RowIndex]);
                        count++; columnIndex = columnIndex + i;
                    }
                }
            }
            if (count >= 2)
            {
                isPopped = true;
                foreach (var tile in groupPoppedTiles) poppedTiles.Add(tile);
            }
            // The count and run are reset so the vertical test is independent of the horizontal
            // one.
            count = 0; groupPoppedTiles.Clear();
            for (int i = -1; i <= 1; i = i + 2) //Top and Bottom
            {
                int rowIndex = curTile.Info.RowIndex + i;
                while (rowIndex < playground.GetLength(1) && rowIndex >= 0)
                {
                    if (!CandyInfo.IsCandies(playground[curTile.Info.ColumnIndex, rowIndex].Candy.Type)
                        || playground[curTile.Info.ColumnIndex, rowIndex].Candy.Type != curTile.Candy.Type)
                        break;
                    else
                    {
                        groupPoppedTiles.Add(playground[curTile.Info.ColumnIndex, rowIndex]);
                        count++; rowIndex = rowIndex + i;
                    }
                }
            }
            if (count >= 2)
            {
                isPopped = true;
                foreach (var tile in groupPoppedTiles) poppedTiles.Add(tile);            
            }
            if (isPopped)
                return poppedTiles.Select(r => r.Info).ToArray();               
            return new TileInfo[0];
        }
    }

    public bool IsCandy { get { return CandyInfo.IsCandies(Candy.Type); } }
    
    public bool IsBoxCollide(Vector2 position)
    {
        return TileRect.Contains(position);
    }

    /// <summary>
    /// Direction is rounded to a neighbour: (1, 0) from column 3, row 2 targets column 4, row 2.
    /// Diagonal steps and cells off the grid return false.
    /// </summary>
    public bool CanBeMoved(Vector2 direction) //direction = [-1 .. 1]; [-1 .. 1]
    {
        var grid = Playground.Tiles;
        var current = this;
        var column = Mathf.RoundToInt(current.Info.ColumnIndex + direction.x);
        var row = Mathf.RoundToInt(current.Info.RowIndex + direction.y);
        if (column != current.Info.ColumnIndex && current.Info.RowIndex != row) return false;
        if (column < 0 || row < 0) return false;
        if (column > grid.GetUpperBound(0) || row > grid.GetUpperBound(1)) return false;
        var target = Playground.Tiles[column, row];
        return current.IsActive && !target.IsActive;
    }

    /// <summary>
    /// Checks whether candyType would complete a line of three with this cell at either end or in
    /// the middle; only the neighbours' types are read, not this cell's own.
    /// </summary>
    public bool IsPopWithSprite(CandyType candyType)
    {
        //Horizontal Left
        if (this.Left != null && this.Left.Left != null
            && candyType == Left.Candy.Type && candyType == Left.Left.Candy.Type) 
            return true;
        //Horizontal Right
        if (this.Right != null && this.Right.Right != null
            && candyType == Right.Candy.Type && candyType == Right.Right.Candy.Type) 
                return true;
        //Horizontal Middle
        if (this.Left != null && this.Right != null
            && candyType == Left.Candy.Type && candyType == Right.Candy.Type)
                return true;
        //Vertical Top
        if (this.Top != null && this.Top.Top != null
            && candyType == Top.Candy.Type && candyType == Top.Top.Candy.Type)
                return true;
        //Vertical Bottom
        if (this.Bottom != null && this.Bottom.Bottom != null
            && candyType == Bottom.Candy.Type && candyType == Bottom.Bottom.Candy.Type) 
                return true;
        //Vertical Middle
        if (this.Top != null && this.Bottom != null
            && candyType == Top.Candy.Type && candyType == Bottom.Candy.Type)
                return true;
        return false;
    }

    /// <summary>
    /// White gives the empty candy. Otherwise each channel above zero sets one bit, red bit 0,
    /// green bit 1 and blue bit 2, since BitArray.CopyTo puts index 0 in the lowest bit: pure red
    /// gives 1, red plus blue gives 5, black gives 0.
    /// </summary>
    public void FromColor(Color color)
    {
        if (color == Color.white) 
            this.Candy = CandyInfo.Empty;
        else
        {
            Candy = new CandyInfo();
            var bits = new BitArray(new[] { color.r > 0, color.g > 0, color.b > 0, false, false, false, false, false});
            var bytes = new byte[1];
            bits.CopyTo(bytes, 0);
            Candy.Type = (CandyType)bytes[0];
        }
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", Candy.Type, name);
    }
}
}
