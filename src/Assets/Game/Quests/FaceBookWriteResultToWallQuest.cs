/*
 * Quest asking the player to post a result to their Facebook wall. Execute authorises through
 * FbHelper.ExecAuth, and Post sends a post whose text includes the passed-level count. It then
 * records the post in GamePrefs, refreshes the quests frame and reports to analytics. Completion
 * is the _isPosted flag, which OnPostWrited sets and Serialize saves. The quest is offered only
 * when the registration flag in ObscuredPrefs is set and 120 hours have passed since the previous
 * completion.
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
    public class FaceBookWriteResultToWallQuest : QuestBase
    {
        /// <summary>
        /// Completion flag, saved under "_isPosted" and reset by Initialize.
        /// </summary>
        private ObscuredBool _isPosted;

        public void OnPostWrited()
        {
            _isPosted = true;
        }

        public override bool IsExecutable
        {
            get
            {
                return true;
            }
        }

        public override string GetExecuteLabel()
        {
            return Language.Instance.PostLabel;
        }

        public override void Execute()
        {
            FbHelper.ExecAuth(Post);
        }

        private void Post()
        {
            try
            {
                // Arguments are positional; the fourth is the localized install text formatted
                // with the number of passed levels.
                SPFacebook.instance.PostWithAuthCheck(
                    null,
                    "https://play.google.com/store/apps/details?id=com.weltelin.juicyblast",
                    "Juicy blast: fruit saga",
                    string.Format(Language.Instance.InstallLabel, GamePrefs.Levels.GetPassedLevelsCount()),
                    Language.Instance.WritePostLabel,
                    "http://i.imgur.com/2H1kiLV.png",
                    null,
                    null,
                    null);

                // These steps run as soon as PostWithAuthCheck returns without throwing; an
                // exception skips them and is logged locally and to analytics.
                GamePrefs.Quest.OnFacebookWallWrited();
                FrameBase.FireEvent(QuestsFrame.QuestRefreshLabel);
                GooglePlayAnalitics.PostToFacebook();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                GooglePlayAnalitics.LogException(e.Message, e.StackTrace);
            }
        }

        public override void Serialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Serialize(properties);

            properties.SetValue("_isPosted", (bool)_isPosted);
        }

        public override QuestBase Deserialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Deserialize(properties);

            _isPosted = properties.GetValue<bool>("_isPosted");

            return this;
        }

        public override bool IsCreatable()
        {
            // Reads the flag written by FaceBookRegistrateQuest.OnRegistrationStateChanged, which
            // defaults to false when never set.
            if(!ObscuredPrefs.GetBool(FaceBookRegistrateQuest.FacebookRegistratedLabel, false))
            {
                return false;
            }
            // Cooldown of 120 hours (five days) since PrevCompletedDate.
            if ((DateTime.Now - PrevCompletedDate).TotalHours < 120)
            {
                return false;
            }
            return true;
        }

        public override bool IsCompleted()
        {
            return _isPosted;
        }

        public override void Initialize()
        {
            _isPosted = false;
            Rewards.Clear();
            Rewards.Add(new Reward(RewardType.Hint, 1));
            Rewards.Add(new Reward(RewardType.Coins, 5));
        }
    }
}
