/*
 * Saves and restores the selected world and level. It casts the obscured in-memory values to plain
 * byte and ushort for storage and reads them back through the matching typed getters, so missing
 * values come back as zero.
 */
using Assets.Game.Tools;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Contracts
{
    public class SelectedInfo : ISaveProperties<SelectedInfo>
    {
        public ObscuredByte SelectedWorld;
        public ObscuredUShort SelectedLevel;

        public void Serialize(SaveProperties properties)
        {
            properties.SetValue("SelectedWorld", (byte)SelectedWorld);
            properties.SetValue("SelectedLevel", (ushort)SelectedLevel);
        }

        public SelectedInfo Deserialize(SaveProperties properties)
        {
            SelectedWorld = properties.GetValue<byte>("SelectedWorld");
            SelectedLevel = properties.GetValue<ushort>("SelectedLevel");
            return this;
        }
    }
}
