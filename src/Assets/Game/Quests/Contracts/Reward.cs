using Assets.Game.Contracts;
using Assets.Game.Quests.Enums;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets.Game.Quests.Contracts
{
    /// <summary>
    /// A count of one kind of reward, as quests hand it out and the cloud save keeps the user's
    /// stock.
    /// </summary>
    public class Reward : ISaveProperties<Reward>
    {
        public RewardType Type;
        public ObscuredInt Count;

        public Reward()
        {
        }

        public Reward(RewardType type, int count)
        {
            Type = type;
            Count = count;
        }

        /// <summary>
        /// The reward's icon, "Scenes/Play/UI/Rewards/{Type}" in Resources.
        /// </summary>
        public Sprite ToSprite()
        {
            return Resources.Load<Sprite>("Scenes/Play/UI/Rewards/" + Type);
        }

        public void Serialize(SaveProperties properties)
        {
            properties.SetValue("Type", (byte)Type);
            properties.SetValue("Count", (int)Count);
        }

        public Reward Deserialize(SaveProperties properties)
        {
            Type = (RewardType)properties.GetValue<byte>("Type");
            Count = properties.GetValue<int>("Count");
            return this;
        }
    }
}
