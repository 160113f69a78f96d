/*
 * Groups a tile's info, its candy info and a label transform.
 */
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Enums;
using UnityEngine;

namespace Assets.Game.Scenes.Play.Contracts
{
	class TileToAppend
	{
		public TileInfo Info;
		public CandyInfo Candy;
		public Transform Label;
	}
}
