/*
 * Stores a level's state (bonus flag, seed, world, recorded moves and candy grid) in a
 * SaveProperties node and rebuilds it from one. Each move becomes a "Moves" child. The
 * two-dimensional grid is flattened into a single byte array stored with its width and height, so
 * Deserialize can size the array again.
 */
using System.Collections.Generic;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play.Contracts;

namespace Assets.Game.Contracts
{
    public class SaveInfo : ISaveProperties<SaveInfo>
    {
        public bool IsBonusLevel;
        public int LevelSeed;
        public WorldTypes WorldType;
        public List<MoveInfo> Moves;
        public CandyType[,] CandyTypes;

        public void Serialize(SaveProperties properties)
        {
            properties.SetValue("IsBonusLevel", IsBonusLevel);
            properties.SetValue("LevelSeed", LevelSeed);
            properties.SetValue("WorldType", (byte)WorldType);

            // Null moves write no children, and reading them back yields an empty list.
            if (Moves != null)
            {
                for (int i = 0; i < Moves.Count; i++)
                {
                    Moves[i].Serialize(properties.AppendChild("Moves"));
                }
            }

            // Serialize needs CandyTypes to be non-null, because its dimensions are read directly.
            properties.SetValue("CandyTypesWidth", CandyTypes.GetLength(0));
            properties.SetValue("CandyTypesHeight", CandyTypes.GetLength(1));
            // Cells are packed with x varying fastest: in a grid 9 wide, cell (2, 3) goes to byte
            // 2 + 3*9 = 29. Deserialize uses the same formula, so the two loops must stay in step.
            var bytes = new byte[CandyTypes.GetLength(0) * CandyTypes.GetLength(1)];
            for (int j = 0; j < CandyTypes.GetLength(1); j++)
            {
                for (int i = 0; i < CandyTypes.GetLength(0); i++)
                {
                    bytes[i + j * CandyTypes.GetLength(0)] = (byte) CandyTypes[i, j];
                }
            }
            properties.SetValue("CandyTypes", bytes);
        }

        public SaveInfo Deserialize(SaveProperties properties)
        {
            IsBonusLevel = properties.GetValue<bool>("IsBonusLevel");
            LevelSeed = properties.GetValue<int>("LevelSeed");
            WorldType = (WorldTypes)properties.GetValue<byte>("WorldType");

            var list = properties.GetChilds("Moves");
            Moves = new List<MoveInfo>();
            for (int i = 0; i < list.Count; i++)
            {
                Moves.Add(new MoveInfo().Deserialize(list[i]));
            }

            int width = properties.GetValue<int>("CandyTypesWidth");
            int height = properties.GetValue<int>("CandyTypesHeight");

            // The grid is rebuilt from the stored dimensions, and the byte array must hold
            // width*height entries.
            CandyTypes = new CandyType[width, height];
            var bytes = properties.GetValue<byte[]>("CandyTypes");

            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    CandyTypes[i, j] = (CandyType)bytes[i + j * width];
                }
            }
            return this;
        }
    }
}
