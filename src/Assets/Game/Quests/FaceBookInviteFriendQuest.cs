/*
 * Quest that asks the player to invite a number of Facebook friends, with a target that grows with
 * the quest's Index. Execute goes through FbHelper.ExecAuth into Invite, which sends an app
 * request. On success, the completion callback records the recipient count in GamePrefs, passes it
 * to the quest progress, refreshes the quests frame and reports to analytics. OnFriendInvited adds
 * to _currentCount, and both counters are saved and restored through Serialize and Deserialize.
 * The quest is offered only once Facebook registration is recorded and 72 hours have passed since
 * the previous completion.
 */
using System;
using Assets.Game.Controls;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Quests
{
    public class FaceBookInviteFriendQuest : QuestBase
    {
        /// <summary>
        /// Target number of invites, set in Initialize and held as ObscuredInt so the value stays
        /// encoded in memory.
        /// </summary>
        private ObscuredInt _inviteCount; 
        private ObscuredInt _currentCount;

        public override bool IsExecutable
        {
            get
            {
                return true;
            }
        }

        public void OnFriendInvited(int inviteFriendCount)
        {
            // Adds rather than replaces, so several app requests build up toward the target.
            _currentCount = (int)_currentCount + inviteFriendCount;
        }

        public override string GetDescription()
        {
            // The base description is used as a format string whose {0} receives the invites still
            // needed, e.g. a target of 10 with 3 sent shows 7.
            return string.Format(base.GetDescription(), (int)_inviteCount - (int)_currentCount);
        }

        public override string GetExecuteLabel()
        {
            return Language.Instance.InviteButtonLabel;
        }

        public override void Execute()
        {
            FbHelper.ExecAuth(Invite);
        }

        private void Invite()
        {
            try
            {
                // Unsubscribing first keeps the handler attached once, so repeated presses do not
                // record the same result several times.
                SPFacebook.instance.OnAppRequestCompleteAction -= OnAppRequestCompleteAction;
                SPFacebook.instance.OnAppRequestCompleteAction += OnAppRequestCompleteAction;
                SPFacebook.instance.SendInvite(Language.Instance.InviteTitle, Language.Instance.InviteMessage, string.Empty, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                GooglePlayAnalitics.LogException(e.Message, e.StackTrace);
            }
        }

        private void OnAppRequestCompleteAction(FBAppRequestResult result)
        {
            if(result.IsSucceeded)
            {
                // Only a successful request is recorded, counted by its recipients; a failed
                // request changes nothing.
                GamePrefs.User.AppendFbInviteCount(result.Recipients.Count);
                GamePrefs.Quest.OnFacebookInvited(result.Recipients.Count);
                FrameBase.FireEvent(QuestsFrame.QuestRefreshLabel);
                GooglePlayAnalitics.InviteFacebookFriends(result.Recipients.Count);
            }
        }

        public override bool IsCreatable()
        {
            if (!GamePrefs.Quest.IsFacebookRegistrated())
            {
                return false;
            }

            // Cooldown: at least 72 hours must pass since PrevCompletedDate.
            if ((DateTime.Now - PrevCompletedDate).TotalHours < 72)
            {
                return false;
            }
            return true;
        }

        public override void Serialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Serialize(properties);

            properties.SetValue("_inviteCount", (int)_inviteCount);
            properties.SetValue("_currentCount", (int)_currentCount);
        }

        public override QuestBase Deserialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Deserialize(properties);

            _inviteCount = properties.GetValue<int>("_inviteCount");
            _currentCount = properties.GetValue<int>("_currentCount");

            return this;
        }

        public override bool IsCompleted()
        {
            return (int)_currentCount >= (int)_inviteCount;
        }

        public override void Initialize()
        {
            // Target grows by 3 per Index: Index 0 needs 4 invites and Index 2 needs 10.
            _inviteCount = ((int)Index + 1) * 3 + 1;
            _currentCount = 0;

            Rewards.Clear();
            Rewards.Add(new Reward(RewardType.Coins, 10));
            Rewards.Add(new Reward(RewardType.Hint, 2));
            Rewards.Add(new Reward(RewardType.HealthPotion, 1));
        }
    }
}
