/*
 * Sends game analytics events through the singleton AndroidGoogleAnalytics instance, with one
 * static wrapper for each kind of event. Each wrapper makes a single SDK call inside a catch-all
 * block, so an analytics failure only writes a debug log and is never passed back to the caller.
 * Begin calls StartTracking on the same instance the other wrappers send through. Level-based
 * events take their category from GetLabelFromLevelIndex, which gives the exact level for early
 * levels and a range for later ones.
 */
using Assets.Game.Enums;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play;
using System;
using UnityEngine;

namespace Assets.Game.Tools
{
    public static class GooglePlayAnalitics
    {
        public static void Begin()
        {
            try
            {
                SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking(); // Start SDK
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void ShowView(ViewType view)
        {
            try
            {
                // The enum member name becomes the screen name, so renaming a ViewType member
                // changes the name that is reported.
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendView(view.ToString());
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void OpenFromNotification()
        {
            try
            {
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Notification", "Open", string.Empty);
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void WinResources(RewardType type, int count)
        {
            try
            {
                // The count goes into the numeric value argument of SendEvent, and the label is
                // empty; for example, winning 3 coins sends action "Win_Coins" with value 3.
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Monetisation", "Win_" + type.ToString(), string.Empty, count);
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void BuyResources(RewardType type, int count)
        {
            try
            {
                // Unlike WinResources, the count is sent as label text and no numeric value is
                // passed; for example, buying 3 coins sends action "Buy_Coins" with label "3".
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Monetisation", "Buy_" + type.ToString(), count.ToString());
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void TurnRoulet()
        {
            try
            {
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Monetisation", "TurnRoulet", string.Empty);
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void EndQuests(QuestType type)
        {
            try
            {
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Quests", "End", type.ToString());
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void RegistrateFacebook()
        {
            try
            {
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("FB", "Registrate", string.Empty);
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void PostToFacebook()
        {
            try
            {
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("FB", "Post", string.Empty);
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void LogException(string message, string stackTrace)
        {
            try
            {
                string levelInfo = string.Empty;
                // Each link of the chain is checked, so an exception raised before a level is
                // loaded is still reported, just without the level line.
                if (GameFrame.Instanse != null && GameFrame.Instanse.Grid != null && GameFrame.Instanse.Grid.Level != null)
                {
                    levelInfo = "Level: " + GameFrame.Instanse.Grid.Level.LevelIndex + "\r\n";
                }

                // A null message or stack trace becomes an empty string. On level 12 with message
                // "X", the label is "Level: 12", CRLF, "X", CRLF, then the trace.
                // GooglePlayHelper's save and load error handlers also call this method.
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("System", "Exception", levelInfo + (message ?? string.Empty) + "\r\n" + (stackTrace ?? string.Empty));
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void InviteFacebookFriends(int inviteCount)
        {
            try
            {
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("FB", "Invite", string.Empty, inviteCount);
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void Loss(int levelIndex)
        {
            try
            {
                // The category is the level label, so losses on early levels are counted per level
                // and later ones per range.
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent(GetLabelFromLevelIndex(levelIndex), "Loss", string.Empty);
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        public static void Using(RewardType rewardType, int levelIndex)
        {
            try
            {
                // The reward type name is the action, grouped under the same level label that Loss
                // uses.
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent(GetLabelFromLevelIndex(levelIndex), rewardType.ToString(), string.Empty);
            }
            catch
            {
                Debug.Log("Analitic error");
            }
        }

        /// <summary>
        /// Each band includes its lower bound and excludes its upper one: 37 gives "37", 60 gives
        /// "60-80", and 149 gives "120-150". Negative indices take the first branch, so -1 gives
        /// "-1". Every index of 400 or more, including ones past 450, gives "400-450".
        /// </summary>
        private static string GetLabelFromLevelIndex(int levelIndex)
        {
            string label = string.Empty;
            if (levelIndex < 40)
            {
                return levelIndex.ToString();
            }
            else if (levelIndex < 60)
            {
                label += "40-60";
            }
            else if (levelIndex < 80)
            {
                label += "60-80";
            }
            else if (levelIndex < 100)
            {
                label += "80-100";
            }
            else if (levelIndex < 120)
            {
                label += "100-120";
            }
            else if (levelIndex < 150)
            {
                label += "120-150";
            }
            else if (levelIndex < 210)
            {
                label += "150-210";
            }
            else if (levelIndex < 300)
            {
                label += "210-300";
            }
            else if (levelIndex < 400)
            {
                label += "300-400";
            }
            else
            {
                label += "400-450";
            }

            return label;
        }
    }
}
