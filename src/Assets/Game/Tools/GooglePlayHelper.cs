/*
 * Connects the game to Google Play services for cloud saves, achievements and leaderboards. Each
 * public entry point passes its work to AuthExecute. If the player is connected, AuthExecute runs
 * the work at once; otherwise it stores the work, starts a connection, and runs it from
 * OnConnected once connected. ShowSavedGames subscribes the save callbacks and loads the list of
 * saves. The manager's events then call either LoadGameRequest, which decodes a snapshot into user
 * and level data, or SaveGameRequest, whose result arrives in ActionGameSaveResult. Outcomes reach
 * the rest of the game through FrameBase events, and SaveEx holds the error behind the last
 * failure.
 */
using System;
using UnityEngine;
using Assets.Game.Controls;
using Assets.Game.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Enums;

namespace Assets.Game.Tools
{
public static class GooglePlayHelper
{
    /// <summary>
    /// Achievement ids that ShowAchievements passes to UnlockAchievementById, one for each
    /// condition it checks.
    /// </summary>
    private const string LoginToFacebookAchivment = "YOUR_LOGIN_TO_FACEBOOK_ACHIEVEMENT_ID";
    private const string Tothem1Achivment = "YOUR_TOTHEM1_ACHIEVEMENT_ID";
    private const string Tothem2Achivment = "YOUR_TOTHEM2_ACHIEVEMENT_ID";
    private const string Tothem3Achivment = "YOUR_TOTHEM3_ACHIEVEMENT_ID";
    private const string Tothem4Achivment = "YOUR_TOTHEM4_ACHIEVEMENT_ID";
    private const string RichAchivment = "YOUR_RICH_ACHIEVEMENT_ID";
    private const string InviteAchivment = "YOUR_INVITE_ACHIEVEMENT_ID";
    /// <summary>
    /// Holds only the most recent action queued by AuthExecute while not connected; a later call
    /// replaces an earlier action that had not yet run.
    /// </summary>
    private static System.Action _executeOnConnected;
    /// <summary>
    /// Loaded from Resources on the first save and reused as the image of every later snapshot.
    /// </summary>
    private static Sprite SaveGameSprite;
    /// <summary>
    /// Error from the last failed save or load. ActionGameSaveResult sets it to null after a
    /// successful save, so listeners of the FrameBase events can read it to tell the outcome.
    /// </summary>
    public static System.Exception SaveEx;

        private static void OnConnected()
        {
            // The handler removes itself, so it runs once per connect attempt; AuthExecute adds it
            // again for the next attempt.
            GooglePlayConnection.ActionPlayerConnected -= OnConnected;
            // The queued action runs only if the state is connected when the event arrives.
            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && _executeOnConnected != null)
            {
                _executeOnConnected();
            }
        }

        private static void AuthExecute(System.Action execute)
        {
            if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
            {
                _executeOnConnected = execute;
                // Removing before adding keeps exactly one subscription, even when AuthExecute is
                // called again before the connection completes.
                GooglePlayConnection.ActionPlayerConnected -= OnConnected;
                GooglePlayConnection.ActionPlayerConnected += OnConnected;
                SA_Singleton<GooglePlayConnection>.instance.connect();
            }
            else
            {
                // Clearing the slot keeps an action queued by an earlier unfinished attempt from
                // running later when that connection event arrives.
                _executeOnConnected = null;
                execute();
            }
        }

        public static void ShowSavedGames()
        {
            AuthExecute(delegate ()
            {
                // Each handler is removed before it is added, so opening the saves list repeatedly
                // does not register duplicates that would load or save more than once.
                GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= SaveGameRequest;
                GooglePlaySavedGamesManager.ActionNewGameSaveRequest += SaveGameRequest;

                GooglePlaySavedGamesManager.ActionGameSaveLoaded -= LoadGameRequest;
                GooglePlaySavedGamesManager.ActionGameSaveLoaded += LoadGameRequest;

                GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
                GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;

                GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
                GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;

                // Completion arrives in ActionAvailableGameSavesLoaded, which either opens the
                // saves UI or fires "LoadError".
                SA_Singleton<GooglePlaySavedGamesManager>.instance.LoadAvailableSavedGames();
            });
        }

        private static void ActionAvailableGameSavesLoaded(GooglePlayResult res)
        {
            if (res.isSuccess)
            {
                SA_Singleton<GooglePlaySavedGamesManager>.instance.ShowSavedGamesUI(Language.Instance.SeeSaves, 5);
            }
            else
            {
                FrameBase.FireEvent("LoadError");
            }
        }

        private static void LoadGameRequest(GP_SpanshotLoadResult result)
        {
            try
            {
                // "LoadBegin" fires before the result is checked, so listeners see it for both
                // successful and failed loads.
                FrameBase.FireEvent("LoadBegin");

                if (result.isSuccess)
                {
                    CloudSaveInfo saveData = new CloudSaveInfo();
                    // Decode string to save props
                    SaveProperties props = SaveProperties.ReadValuesFromString(new System.IO.StringReader(CodeStage.AntiCheat.ObscuredTypes.ObscuredString.EncryptDecrypt(result.Snapshot.stringData)));
                    // Load Cloud save props from save file
                    saveData.Deserialize(props);
                    // Apply to user & levels data
                    saveData.Apply();
                    // Fired only after Apply has written the data; any exception before this point
                    // goes to the catch block, and "LoadComplete" is not fired.
                    FrameBase.FireEvent("LoadComplete");
                }
                else
                {
                    FrameBase.FireEvent("LoadError");
                }
            }
            catch (Exception ex)
            {
                SaveEx = ex;
                GooglePlayAnalitics.LogException(ex.Message, ex.StackTrace);
                FrameBase.FireEvent("SaveError");
            }
        }

        /// <summary>
        /// Builds the snapshot payload: current user and level data are serialized into
        /// SaveProperties, written as text, and passed through EncryptDecrypt. LoadGameRequest uses
        /// the same call to turn snapshot data back into readable text.
        /// </summary>
        private static string GetCloudData()
        {
            // Get user & levels data
            CloudSaveInfo data = CloudSaveInfo.CreateCloudSave();
            // Create empty save props
            SaveProperties props = new SaveProperties();
            // Serialize our data to save props
            data.Serialize(props);
            // Write props strings to builder
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            props.WriteValuesToString(builder);
            // Return encoded string
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredString.EncryptDecrypt(builder.ToString());
        }

        /// <summary>
        /// Runs when the saved games manager asks for a new save. Played time is the number of
        /// milliseconds since StartGameDate, and the snapshot name is the current tick count, so
        /// each save gets its own name. The description adds the next level; for example, with 14
        /// levels passed, LevelIndexLabel is formatted with 15.
        /// </summary>
        private static void SaveGameRequest()
        {
            try
            {
                if (SaveGameSprite == null)
                {
                    SaveGameSprite = Resources.Load<Sprite>("SaveGameImage");
                }

                // snapshot image
                Texture2D snapshotImage = SaveGameSprite.texture;
                // playing time
                long playedTime = (long)(DateTime.Now - GamePrefs.Levels.StartGameDate).TotalMilliseconds;
                // Unique snapshot name
                string snapshotName = DateTime.Now.Ticks.ToString();
                // Snapshot description
                string snapshotDescription = DateTime.Now.ToString("MM/dd/yyyy H:mm:ss") + " (" + string.Format(Language.Instance.LevelIndexLabel, GamePrefs.Levels.GetPassedLevelsCount() + 1) + ")";
                // Snapshot data (stats, progress etc)
                string stringData = GetCloudData();
                // Create and save new snapshot
                SA_Singleton<GooglePlaySavedGamesManager>.instance.CreateNewSnapshot(snapshotName, snapshotDescription, snapshotImage, stringData, playedTime);
            }
            catch (Exception ex)
            {
                SaveEx = ex;
                GooglePlayAnalitics.LogException(ex.Message, ex.StackTrace);
                FrameBase.FireEvent("SaveError");
            }
        }

        /// <summary>
        /// Both branches fire the same "SaveError" event. SaveEx is null on success; on failure it
        /// holds the result message, or "Error??" when that message is null.
        /// </summary>
        private static void ActionGameSaveResult(GP_SpanshotLoadResult result)
        {
            if (result.isSuccess)
            {
                SaveEx = null;
                FrameBase.FireEvent("SaveError");
            }
            else
            {
                SaveEx = new Exception(result.message ?? "Error??");
                FrameBase.FireEvent("SaveError");
            }
        }

        /// <summary>
        /// Before showing the achievements UI, it unlocks every achievement whose condition holds
        /// at that moment. The unlock calls are sent again on every visit, whether or not an
        /// achievement was already unlocked.
        /// </summary>
        public static void ShowAchievements()
        {
            AuthExecute(delegate ()
            {
                if (GamePrefs.Quest.IsFacebookRegistrated())
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(LoginToFacebookAchivment);
                }

                if (GamePrefs.Levels.IsTothemCompleted(TothemType.Tothem1Emerald))
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(Tothem1Achivment);
                }

                if (GamePrefs.Levels.IsTothemCompleted(TothemType.Tothem2Emerald))
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(Tothem2Achivment);
                }

                if (GamePrefs.Levels.IsTothemCompleted(TothemType.Tothem3Emerald))
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(Tothem3Achivment);
                }

                if (GamePrefs.Levels.IsTothemCompleted(TothemType.Tothem4Emerald))
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(Tothem4Achivment);
                }

                // Both thresholds are checked against current totals: at least 500 coins, and at
                // least 100 Facebook invites.
                if (GamePrefs.User.GetValue(RewardType.Coins) >= 500)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(RichAchivment);
                }

                if (GamePrefs.User.GetFbInviteCount() >= 100)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(InviteAchivment);
                }

                SA_Singleton<GooglePlayManager>.instance.showAchievementsUI();
            });
        }

        /// <summary>
        /// The board opens only after the score is submitted, when OnScoreSubmited shows the board
        /// whose id comes back in the result. A type with no case below submits nothing, so no
        /// board is shown.
        /// </summary>
        public static void ShowLeaderBoard(LeaderBoardType type)
        {
            AuthExecute(delegate ()
            {
                // Remove-then-add keeps a single handler, so each submission opens the board once.
                GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
                GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;

                switch (type)
                {
                    case LeaderBoardType.Stars:
                        SA_Singleton<GooglePlayManager>.instance.submitScoreById("YOUR_STARS_LEADERBOARD_ID", GamePrefs.Levels.GetAllStarsCount());
                        break;
                    case LeaderBoardType.Coins:
                        SA_Singleton<GooglePlayManager>.instance.submitScoreById("YOUR_COINS_LEADERBOARD_ID", GamePrefs.User.GetValue(RewardType.Coins));
                        break;
                }

            });
        }

        private static void OnScoreSubmited(GP_GamesResult result)
        {
            // Uses the id from the result rather than the requested type, so it shows whichever
            // board received the score.
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(result.leaderboardId);
        }
    }
}
