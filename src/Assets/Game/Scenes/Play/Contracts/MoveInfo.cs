/*
 * Writes one move into a SaveProperties tree and reads it back. The candy is stored as its type's
 * byte value, each tile as a named child, every extra popped tile as its own "AlsoPopped" child,
 * and the route under "UndoRoute". Saving prefers the live UndoRoute, converted by ToInfo, and
 * otherwise writes the stored UndoRouteInfo, so a loaded move can be saved again before its route
 * is rebuilt. Deserialize fills this object and returns it, so it chains after construction.
 */
using Assets.Game.Contracts;
using Assets.Game.Enums;

namespace Assets.Game.Scenes.Play.Contracts
{
    /// <summary>
    /// One move made on the grid, kept for undo and for the saved game. A loaded move has only
    /// UndoRouteInfo until the grid rebuilds UndoRoute from it.
    /// </summary>
    public class MoveInfo : ISaveProperties<MoveInfo>
    {
        public CandyInfo Candy;
        public TileInfo TileFrom;
        public TileInfo TileTo;
        public TileInfo[] AlsoPopped;
        public TileRoute UndoRoute;
        public TileRouteInfo UndoRouteInfo;

        public void Serialize(SaveProperties properties)
        {
            properties.SetValue("Candy", (byte)Candy.Type);
            TileFrom.Serialize(properties.AppendChild("TileFrom"));
            TileTo.Serialize(properties.AppendChild("TileTo"));
            foreach (var tile in AlsoPopped)
            {
                tile.Serialize(properties.AppendChild("AlsoPopped"));
            }
            (UndoRoute != null ? UndoRoute.ToInfo() : UndoRouteInfo).Serialize(properties.AppendChild("UndoRoute"));
        }

        public MoveInfo Deserialize(SaveProperties properties)
        {
            // Only the candy's type goes through the save, so the loaded CandyInfo carries that
            // type alone.
            Candy = new CandyInfo { Type = (CandyType)properties.GetValue<byte>("Candy") };
            TileFrom = new TileInfo().Deserialize(properties.GetChild("TileFrom"));
            TileTo = new TileInfo().Deserialize(properties.GetChild("TileTo"));
            var popped = properties.GetChilds("AlsoPopped");
            // The array is sized from the children found, so a move with no extra popped tiles
            // loads as an empty array.
            AlsoPopped = new TileInfo[popped.Count];
            for (int i = 0; i < popped.Count; i++)
            {
                AlsoPopped[i] = new TileInfo().Deserialize(popped[i]);
            }
            UndoRouteInfo = new TileRouteInfo().Deserialize(properties.GetChild("UndoRoute"));
            return this;
        }
    }
}
