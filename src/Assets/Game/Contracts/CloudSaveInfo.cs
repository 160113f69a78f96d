/*
 * Gathers level, quest and user progress from GamePrefs into one snapshot that can be written to
 * and read from a SaveProperties tree. It can also push a loaded snapshot back into those same
 * GamePrefs parts. Scalar and byte-array fields are stored as named values, while each list
 * element becomes a child node under its list's name. Quests are rebuilt through a factory keyed
 * by a type read from each quest node.
 */
using System.Collections.Generic;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Tools;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Contracts
{
    /// <summary>
    /// The obscured fields hold the heart counts in memory; they are cast to plain bytes for
    /// storage and converted back when read.
    /// </summary>
    public class CloudSaveInfo : ISaveProperties<CloudSaveInfo>
    {
        public ObscuredByte MaxHearts;
        public ObscuredByte Hearts;
        public byte[] Candies;
        public byte[] Portals;
        public byte[] Turns;
        public byte[] Paids;

        public List<Reward> Rewards = new List<Reward>();
        public List<SelectedInfo> Selected = new List<SelectedInfo>();
        public List<SaveInfo> Saves = new List<SaveInfo>();
        public List<QuestBase> Quests = new List<QuestBase>();

        public static CloudSaveInfo CreateCloudSave()
        {
            var cloudSave = new CloudSaveInfo();

            // Each part fills the fields it owns on the new instance.
            GamePrefs.Levels.FillInfo(cloudSave);
            GamePrefs.Quest.FillInfo(cloudSave);
            GamePrefs.User.FillInfo(cloudSave);

            return cloudSave;
        }

        /// <summary>
        /// Uses the same three parts as CreateCloudSave, each reading back its own fields.
        /// </summary>
        public void Apply()
        {
            GamePrefs.Levels.SetInfo(this);
            GamePrefs.Quest.SetInfo(this);
            GamePrefs.User.SetInfo(this);
        }

        public void Serialize(SaveProperties properties)
        {
            properties.SetValue("MaxHearts", (byte)MaxHearts);
            properties.SetValue("Hearts", (byte)Hearts);
            properties.SetValue("Candies", Candies);
            properties.SetValue("Portals", Portals);
            properties.SetValue("Turns", Turns);
            properties.SetValue("Paids", Paids);
            
            foreach (var reward in Rewards)
            {
                reward.Serialize(properties.AppendChild("Rewards"));
            }

            foreach (var selected in Selected)
            {
                selected.Serialize(properties.AppendChild("Selected"));
            }

            foreach (var save in Saves)
            {
                save.Serialize(properties.AppendChild("Saves"));
            }

            foreach (var quest in Quests)
            {
                quest.Serialize(properties.AppendChild("Quests"));
            }
        }

        /// <summary>
        /// The lists are appended to, not cleared, so call this on a fresh instance to avoid
        /// doubled entries.
        /// </summary>
        public CloudSaveInfo Deserialize(SaveProperties properties)
        {
            MaxHearts = properties.GetValue<byte>("MaxHearts");
            Hearts = properties.GetValue<byte>("Hearts");
            Candies = properties.GetValue<byte[]>("Candies");
            Portals = properties.GetValue<byte[]>("Portals");
            Turns = properties.GetValue<byte[]>("Turns");
            Paids = properties.GetValue<byte[]>("Paids");

            foreach (var reward in properties.GetChilds("Rewards"))
            {
                Rewards.Add(new Reward().Deserialize(reward));
            }

            foreach (var selected in properties.GetChilds("Selected"))
            {
                Selected.Add(new SelectedInfo().Deserialize(selected));
            }

            foreach (var save in properties.GetChilds("Saves"))
            {
                Saves.Add(new SaveInfo().Deserialize(save));
            }

            foreach (var quest in properties.GetChilds("Quests"))
            {
                // The concrete quest class is unknown until this Type byte is read, so each quest
                // node must carry a Type value that CreateFromType can map.
                var type = (QuestType)quest.GetValue<byte>("Type");

                Quests.Add(GamePrefs.Quest.CreateFromType(type).Deserialize(quest));
            }

            return this;
        }
    }
}
