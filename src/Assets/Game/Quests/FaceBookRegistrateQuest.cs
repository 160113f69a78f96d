/*
 * Quest completed by logging in to Facebook. Execute authorises through FbHelper.ExecAuth; if a
 * session exists afterwards, the registration is recorded in GamePrefs, the quests frame is
 * refreshed and analytics is told. Completion and availability both read
 * GamePrefs.Quest.IsFacebookRegistrated, so the quest stops being offered once registered.
 */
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
    public class FaceBookRegistrateQuest : QuestBase
    {
        /// <summary>
        /// ObscuredPrefs key that FaceBookWriteResultToWallQuest.IsCreatable also reads.
        /// </summary>
        public const string FacebookRegistratedLabel = "FacebookRegistrated";

        public override bool IsExecutable
        {
            get
            {
                return true;
            }
        }

        public override void Execute()
        {
            FbHelper.ExecAuth(OnLoggedIn);
        }

        private void OnLoggedIn()
        {
            // Registration is recorded only when a logged-in session exists after the auth step.
            if (SPFacebook.instance.IsLoggedIn)
            {
                GamePrefs.Quest.OnFacebookRegistrated();
                FrameBase.FireEvent(QuestsFrame.QuestRefreshLabel);
                GooglePlayAnalitics.RegistrateFacebook();
            }
        }

        public override string GetExecuteLabel()
        {
            return Language.Instance.LogIn;
        }

        public void OnRegistrationStateChanged()
        {
            // Sets the flag under FacebookRegistratedLabel and saves at once; this ObscuredPrefs
            // flag, not GamePrefs, gates the wall-post quest.
            ObscuredPrefs.SetBool(FaceBookRegistrateQuest.FacebookRegistratedLabel, true);
            ObscuredPrefs.Save();
        }

        public override bool IsCompleted()
        {
            return GamePrefs.Quest.IsFacebookRegistrated();
        }

        public override bool IsCreatable()
        {
            if (GamePrefs.Quest.IsFacebookRegistrated())
            {
                return false;
            }
            return true;
        }

        public override void Initialize()
        {
            Rewards.Clear();
            Rewards.Add(new Reward(RewardType.Hearts, 1));
        }
    }
}
