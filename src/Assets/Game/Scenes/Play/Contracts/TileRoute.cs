/*
 * Records a move as an ordered path of playground tiles plus a set of box tiles, each paired with
 * its candy type. The route converts to and from TileRouteInfo for saving, and loading looks up
 * saved column and row indices in the tile grid, so the grid must be built first. CreateUndo
 * builds a route with the path reversed and the same boxes. PopCollidedTiles removes the boxes hit
 * at a position and returns them with their types.
 */
using System;
using System.Collections.Generic;

using Assets.Game.Contracts;
using Assets.Game.Enums;

using Assets.Game.Scenes.Play.Controls;

using UnityEngine;

namespace Assets.Game.Scenes.Play.Contracts
{
	public class TileRoute
	{
		/// <summary>
		/// Kept in step with _boxTypeList: the type at index n belongs to the box at index n, so
		/// both lists are always added to and removed from together.
		/// </summary>
		List<PlaygroundTile> _boxList = new List<PlaygroundTile> ();
		List<CandyType> _boxTypeList = new List<CandyType>();
		public bool IsBox;
		public List<PlaygroundTile> PointList = new List<PlaygroundTile>();
		public bool IsEmpty = true;
		public bool IsUndo = false;
		
		public TileRoute()
		{
		}
		
		public void FromInfo(TileRouteInfo info, PlaygroundTile[,] tiles)
		{
			foreach(TileInfo tileInfo in info.BoxList)
			{
				_boxList.Add(tiles[tileInfo.ColumnIndex, tileInfo.RowIndex]);
			}

			if (info.BoxTypeList != null)
			{
				foreach(byte candyType in info.BoxTypeList)
				{
					_boxTypeList.Add((CandyType) candyType);
				}
			}
			
			foreach(TileInfo tileInfo in info.PointList)
			{
				PointList.Add(tiles[tileInfo.ColumnIndex, tileInfo.RowIndex]);
			}
			
			IsBox = info.IsBox;
			IsEmpty = info.IsEmpty;
			IsUndo = info.IsUndo;
		}
		
		public TileRouteInfo ToInfo()
		{
			TileRouteInfo info = new TileRouteInfo();
			
			foreach(PlaygroundTile tile in _boxList)
			{
				info.BoxList.Add(tile.Info);
			}

			// An empty array is written even when the route has no boxes.
			info.BoxTypeList = new byte[_boxTypeList.Count];
			for (var i = 0; i < _boxTypeList.Count; i++)
			{
				info.BoxTypeList[i] = (byte) _boxTypeList[i];
			}
			
			foreach(PlaygroundTile tile in PointList)
			{
				info.PointList.Add(tile.Info);
			}
			
			info.IsBox = IsBox;
			info.IsEmpty = IsEmpty;
			info.IsUndo = IsUndo;
			
			return info;
		}
		
		/// <summary>
		/// Reverses the path, so points A, B, C become C, B, A. Box types are read again from each
		/// tile's current candy through AppendBox rather than copied from the stored types.
		/// </summary>
		public TileRoute CreateUndo()
		{
			TileRoute undoRoute = new TileRoute();
			undoRoute.IsUndo = true;
			
			for(int n = 0;n < PointList.Count; n++)
				undoRoute.AppendPoint(PointList[PointList.Count - 1 - n]);
			
			foreach(var box in _boxList)
			{
				undoRoute.AppendBox(box);
			}
			
			return undoRoute;
		}
		
		public bool ContainsInPoints(PlaygroundTile tile)
		{
			return PointList.Contains(tile);
		}
		
		public List<KeyValuePair<PlaygroundTile, CandyType>> PopCollidedTiles(Vector2 position)
		{
			var tiles = new List<KeyValuePair<PlaygroundTile, CandyType>>();
			for(int n = 0;n < _boxList.Count; n++)
			{
				if(_boxList[n].IsBoxCollide(position))
				{
					var tile = _boxList[n];
					var type = _boxTypeList[n];
					tiles.Add(new KeyValuePair<PlaygroundTile, CandyType>(tile, type));
					_boxList.RemoveAt(n);
					_boxTypeList.RemoveAt(n);
					// Stepping back after a removal makes the next pass check the element that
					// shifted into index n.
					n--;
				}
			}
			
			return tiles;
		}
		
		public bool IsCollide(Vector2 position)
		{
			for(int n = 0;n < _boxList.Count; n++)
				if(_boxList[n].IsBoxCollide(position))
					return true;
				
			return false;
		}
		
		public void AppendBox(PlaygroundTile tile)
		{
			IsBox = true;
			_boxList.Add(tile);
			_boxTypeList.Add(tile.Candy.Type);
		}
		
		public void AppendPoint(PlaygroundTile tile)
		{
			IsEmpty = false;
			PointList.Add(tile);
		}

		public void AppendRoute(TileRoute route)
		{
			foreach(var item in route.PointList)
			{
				AppendPoint(item);
			}

			foreach(var item in route._boxList)
			{
				AppendBox(item);
			}
		}
	}
}
