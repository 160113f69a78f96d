/*
 * Holds a tile route in save form, with tiles as TileInfo and candy types as bytes, and writes it
 * to or reads it from SaveProperties. Each box and each point becomes its own child node, so list
 * order follows child order.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Game.Contracts;
using Assets.Game.Enums;

namespace Assets.Game.Scenes.Play.Contracts
{
	public class TileRouteInfo : ISaveProperties<TileRouteInfo>
	{
		public List<TileInfo> BoxList = new List<TileInfo> ();
		public byte[] BoxTypeList;

		public bool IsBox;
		public List<TileInfo> PointList = new List<TileInfo>();
		public bool IsEmpty = true;
		public bool IsUndo = false;

		public TileRouteInfo ()
		{
		}

		public void Serialize(SaveProperties properties)
		{
			for (int i = 0; i < BoxList.Count; i++) {
				BoxList[i].Serialize(properties.AppendChild("BoxList"));
			}

			properties.SetValue("BoxTypeList", BoxTypeList);

			for (int i = 0; i < PointList.Count; i++) {
				PointList[i].Serialize(properties.AppendChild("PointList"));
			}

			properties.SetValue("IsBox", IsBox);
			properties.SetValue("IsEmpty", IsEmpty);
			properties.SetValue("IsUndo", IsUndo);
		}


		/// <summary>
		/// Adds to the current lists instead of clearing them, so the saved entries come back
		/// exactly only on a new instance.
		/// </summary>
		public TileRouteInfo Deserialize(SaveProperties properties)
		{
			foreach (var child in properties.GetChilds("BoxList")) {
				BoxList.Add(new TileInfo().Deserialize(child));
			}

			BoxTypeList = properties.GetValue<byte[]>("BoxTypeList");

			foreach (var child in properties.GetChilds("PointList")) {
				PointList.Add(new TileInfo().Deserialize(child));
			}

			IsBox = properties.GetValue<bool>("IsBox");
			IsEmpty = properties.GetValue<bool>("IsEmpty");
			IsUndo = properties.GetValue<bool>("IsUndo");

			return this;
		}
	}
}
