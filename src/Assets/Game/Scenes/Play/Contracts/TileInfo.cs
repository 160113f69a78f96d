using Assets.Game.Contracts;

namespace Assets.Game.Scenes.Play.Contracts
{
    /// <summary>
    /// A cell's place on the grid: Tiles[ColumnIndex, RowIndex], row 0 at the bottom.
    /// </summary>
    public class TileInfo : ISaveProperties<TileInfo>
    {
        public int ColumnIndex;
        public int RowIndex;

        public void Serialize(SaveProperties properties)
        {
            properties.SetValue("ColumnIndex", ColumnIndex);
            properties.SetValue("RowIndex", RowIndex);
        }

        public TileInfo Deserialize(SaveProperties properties)
        {
            ColumnIndex = properties.GetValue<int>("ColumnIndex");
            RowIndex = properties.GetValue<int>("RowIndex");
            return this;
        }
    }
}
