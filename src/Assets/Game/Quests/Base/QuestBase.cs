using System;
using System.Collections.Generic;
using Assets.Game.Contracts;
using Assets.Game.Controls;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Quests.Base
{
    /// <summary>
    /// A quest: its type, its state in the quest cycle, how many times it has been taken (Index)
    /// and the rewards it hands out. Saved through GamePrefs.Quest and the cloud save.
    /// </summary>
    public abstract class QuestBase : ISaveProperties<QuestBase>
    {
        public QuestType Type;
        public QuestState State;
        public ObscuredInt Index;
        public DateTime PrevCompletedDate;
        public List<Reward> Rewards = new List<Reward>();

        public virtual bool IsExecutable
        {
            get
            {
                return false;
            }
        }

        public virtual string GetDescription()
        {
            return Language.Instance.GetQuestDescription(Type);
        }

        public virtual string GetObjectives()
        {
            return string.Empty;
        }

        public virtual string GetExecuteLabel()
        {
            return string.Empty;
        }

        public virtual void Execute()
        {
        }

        public abstract bool IsCreatable();

        public abstract bool IsCompleted();

        /// <summary>
        /// Sets the quest up for its current Index; GamePrefs.Quest then marks it Accepted.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Grants and reports the rewards, then empties the quest with Index moved on, so that
        /// LoadOrCreateQuests brings the next one once IsCreatable allows.
        /// </summary>
        public void TakeReward()
        {
            foreach (var reward in Rewards)
            {
                GamePrefs.User.AppendValue(reward.Type, reward.Count);
                GooglePlayAnalitics.WinResources(reward.Type, reward.Count);
            }
            GooglePlayAnalitics.EndQuests(Type);

            Index = (int)Index + 1;
            PrevCompletedDate = DateTime.Now;
            State = QuestState.Empty;
            GamePrefs.Quest.Save(this);

            // Counted before the reload, so a completed meta quest does not count its own reward.
            GamePrefs.Quest.OnQuestCompleted();
            GamePrefs.Quest.LoadOrCreateQuests();
            FrameBase.FireEvent(QuestsFrame.QuestRefreshLabel);
        }

        public virtual void Serialize(SaveProperties properties)
        {
            // CloudSaveInfo reads "Type" first to create the matching quest class.
            properties.SetValue("Type", (byte)Type);
            properties.SetValue("State", (byte)State);
            properties.SetValue("Index", (int)Index);
            properties.SetValue("PrevCompletedDate", PrevCompletedDate);

            foreach (var reward in Rewards)
            {
                reward.Serialize(properties.AppendChild("Rewards"));
            }
        }

        public virtual QuestBase Deserialize(SaveProperties properties)
        {
            Type = (QuestType)properties.GetValue<byte>("Type");
            State = (QuestState)properties.GetValue<byte>("State");
            Index = properties.GetValue<int>("Index");
            PrevCompletedDate = properties.GetValue<DateTime>("PrevCompletedDate");

            foreach (var reward in properties.GetChilds("Rewards"))
            {
                Rewards.Add(new Reward().Deserialize(reward));
            }

            return this;
        }
    }
}
