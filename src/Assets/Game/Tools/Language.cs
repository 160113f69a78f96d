/*
 * Supplies the game's interface text in English or Russian through one shared Language object
 * picked from the player's stored language setting. The static constructor calls
 * OnLanguageChanged, which puts a new RussianLanguage or EnglishLanguage into Instance, and each
 * new instance copies 80 of its string properties into a dictionary keyed by property name. UI
 * code either reads a property directly, filling any {0} placeholders itself, or calls
 * TranslateFrame. TranslateFrame walks the Text components of a frame and of its widgets and
 * replaces a Text's content whenever its GameObject name is a dictionary key. After the stored
 * setting changes, OnLanguageChanged has to run again before TranslateFrame can show the new
 * language.
 */
using System.Collections.Generic;
using Assets.Game.Controls;
using Assets.Game.Quests.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Game.Tools
{
    /// <summary>
    /// Base of the per-language string tables. Each nested subclass overrides every abstract member
    /// with fixed literals. The base holds the name-to-text dictionary and the static routines that
    /// push that text into Unity UI hierarchies.
    /// </summary>
    public abstract class Language
    {
        /// <summary>
        /// The active table, replaced as a whole by OnLanguageChanged. The static constructor
        /// assigns it before any static member of Language is first used, so readers get a non-null
        /// object unless that first selection throws, in which case the type fails to initialize.
        /// </summary>
        public static Language Instance;

        /// <summary>
        /// Tells which language an instance holds. TranslateFrame stores this value on a frame and
        /// compares it later to decide whether the frame needs translating again. It is not a
        /// dictionary key.
        /// </summary>
        public abstract SystemLanguage Lang
        {
            get;
        }
        /// <summary>
        /// Label_Level is not copied into the lookup dictionary. A Text object named Label_Level is
        /// therefore left untouched by TranslateFrame, and only direct reads of this property see
        /// its text.
        /// </summary>
        public abstract string Label_Level
        {
            get;
        }
        public abstract string Label_Time
        {
            get;
        }
        public abstract string Label_Moves
        {
            get;
        }
        public abstract string Menu_Unlock
        {
            get;
        }
        public abstract string Menu_Back
        {
            get;
        }
        /// <summary>
        /// The text contains a {0} composite-format placeholder for a coin amount. Because it is
        /// also a dictionary key, a Text object with this name receives the braces unfilled when
        /// TranslateFrame runs.
        /// </summary>
        public abstract string Menu_Coins
        {
            get;
        }
        public abstract string Menu_Nomoney
        {
            get;
        }
        public abstract string Menu_Worlds
        {
            get;
        }
        public abstract string Menu_Levels
        {
            get;
        }
        /// <summary>
        /// The five world names, one property per world number. Each one is also a dictionary key
        /// under the same name.
        /// </summary>
        public abstract string Menu_World_1
        {
            get;
        }
        public abstract string Menu_World_2
        {
            get;
        }
        public abstract string Menu_World_3
        {
            get;
        }
        public abstract string Menu_World_4
        {
            get;
        }
        public abstract string Menu_World_5
        {
            get;
        }
        /// <summary>
        /// From, Friends, GetExtraHeart and Quests are left out of the lookup dictionary and can be
        /// reached only as properties.
        /// </summary>
        public abstract string From
        {
            get;
        }
        public abstract string Friends
        {
            get;
        }
        /// <summary>
        /// QuestsLabel is a dictionary key and Quests is not. The two also return different word
        /// forms in Russian, so they cannot stand in for one another.
        /// </summary>
        public abstract string QuestsLabel
        {
            get;
        }
        public abstract string Quests
        {
            get;
        }
        public abstract string GetExtraHeart
        {
            get;
        }
        /// <summary>
        /// The three methods below map an enum value to text with a switch in each subclass. Any
        /// value without a case logs a warning and returns an empty string, so callers get blank
        /// text instead of an exception.
        /// </summary>
        public abstract string GetQuestDescription(QuestType type);
        public abstract string GetObjectives(QuestPurposeType type);
        public abstract string WinInTheWheel(RewardType type);
        /// <summary>
        /// Play and PlayLabel return the same text in both subclasses, but only PlayLabel is a
        /// dictionary key.
        /// </summary>
        public abstract string Play
        {
            get;
        }
        public abstract string LogIn
        {
            get;
        }
        public abstract string View
        {
            get;
        }
        public abstract string GetRewardLabel
        {
            get;
        }
        /// <summary>
        /// Title, body and button caption for a friend invitation. None of the three is a
        /// dictionary key.
        /// </summary>
        public abstract string InviteTitle
        {
            get;
        }
        public abstract string InviteMessage
        {
            get;
        }
        public abstract string InviteButtonLabel
        {
            get;
        }
        public abstract string SeeSaves
        {
            get;
        }
        /// <summary>
        /// Takes two placeholders, {0} for the first level of a range and {1} for the last, so a
        /// format call must supply both arguments.
        /// </summary>
        public abstract string LevelsRangeObjectives
        {
            get;
        }
        /// <summary>
        /// LevelWin, LevelLose and LevelIndexLabel each take the level number as {0}, and none of
        /// them is a dictionary key. LevelWin contains a CR LF pair, so its text spans two lines.
        /// </summary>
        public abstract string LevelWin
        {
            get;
        }
        public abstract string LevelLose
        {
            get;
        }
        public abstract string BonusLevelLose
        {
            get;
        }
        public abstract string LevelIndexLabel
        {
            get;
        }
        public abstract string RestartLabel
        {
            get;
        }
        public abstract string HintLabel
        {
            get;
        }
        public abstract string MenuLabel
        {
            get;
        }
        public abstract string BackLabel
        {
            get;
        }
        /// <summary>
        /// HealtUpLabel is a dictionary key under exactly this spelling, so a Text object has to be
        /// named the same way to be translated.
        /// </summary>
        public abstract string HealtUpLabel
        {
            get;
        }
        public abstract string ReplayLabel
        {
            get;
        }
        public abstract string LevelsLabel
        {
            get;
        }
        public abstract string NextLabel
        {
            get;
        }
        public abstract string BuyCoinsLabel
        {
            get;
        }
        public abstract string DisableAdsLabel
        {
            get;
        }
        /// <summary>
        /// The amounts 100 and 5 are written into the text itself, not formatted in, so changing a
        /// store amount also means editing both subclasses.
        /// </summary>
        public abstract string Buy100CoinsLabel
        {
            get;
        }
        public abstract string Buy5HeartsLabel
        {
            get;
        }
        public abstract string BonusLevelLabel
        {
            get;
        }
        /// <summary>
        /// Sixteen names, four tothem numbers times four tiers. These property names are exactly
        /// what TranslateTothemType builds from a TothemType name plus the suffix Label, so the
        /// enum names and these names must stay in step.
        /// </summary>
        public abstract string Tothem1BronzeLabel
        {
            get;
        }
        public abstract string Tothem1SilverLabel
        {
            get;
        }
        public abstract string Tothem1GoldLabel
        {
            get;
        }
        public abstract string Tothem1EmeraldLabel
        {
            get;
        }
        public abstract string Tothem2BronzeLabel
        {
            get;
        }
        public abstract string Tothem2SilverLabel
        {
            get;
        }
        public abstract string Tothem2GoldLabel
        {
            get;
        }
        public abstract string Tothem2EmeraldLabel
        {
            get;
        }
        public abstract string Tothem3BronzeLabel
        {
            get;
        }
        public abstract string Tothem3SilverLabel
        {
            get;
        }
        public abstract string Tothem3GoldLabel
        {
            get;
        }
        public abstract string Tothem3EmeraldLabel
        {
            get;
        }
        public abstract string Tothem4BronzeLabel
        {
            get;
        }
        public abstract string Tothem4SilverLabel
        {
            get;
        }
        public abstract string Tothem4GoldLabel
        {
            get;
        }
        public abstract string Tothem4EmeraldLabel
        {
            get;
        }
        public abstract string CastleLabel
        {
            get;
        }
        public abstract string QuestCompleteLabel
        {
            get;
        }
        public abstract string TakeQuestReward
        {
            get;
        }
        /// <summary>
        /// Five reward names whose keys follow the pattern Reward + RewardType name + Label, which
        /// is what TranslateReward builds. A RewardType value with no matching property here gets
        /// an empty string from TranslateReward.
        /// </summary>
        public abstract string RewardCoinsLabel
        {
            get;
        }
        public abstract string RewardHealthPotionLabel
        {
            get;
        }
        public abstract string RewardUndoLabel
        {
            get;
        }
        public abstract string RewardHintLabel
        {
            get;
        }
        public abstract string RewardHeartsLabel
        {
            get;
        }
        public abstract string WritePostLabel
        {
            get;
        }
        /// <summary>
        /// {0} stands for a count of finished steps or stages. This entry is a dictionary key, so
        /// TranslateFrame writes it with the placeholder unfilled.
        /// </summary>
        public abstract string InstallLabel
        {
            get;
        }
        public abstract string PostLabel
        {
            get;
        }
        public abstract string SelectLevelLabel
        {
            get;
        }
        public abstract string LevelLabel
        {
            get;
        }
        public abstract string PlayLabel
        {
            get;
        }
        public abstract string CloudSaveLabel
        {
            get;
        }
        public abstract string CloseLabel
        {
            get;
        }
        public abstract string LoadingLabel
        {
            get;
        }
        public abstract string TutorCompleteLabel
        {
            get;
        }
        public abstract string EndGameLabel
        {
            get;
        }
        public abstract string EndGameCongLabel
        {
            get;
        }
        public abstract string NextChapterLabel
        {
            get;
        }
        /// <summary>
        /// Returns the same text as Menu_Coins in both subclasses, but each is a separate key and a
        /// separate override.
        /// </summary>
        public abstract string BuyCoinsFormatLabel
        {
            get;
        }
        public abstract string ThreeStarsLabel
        {
            get;
        }
        public abstract string SettingsLabel
        {
            get;
        }
        /// <summary>
        /// Seven tutorial lines, each starting with its own step number inside the text. The order
        /// on screen therefore comes from which Text object carries which key, not from any sorting
        /// in this class.
        /// </summary>
        public abstract string TutorFirstStepLabel
        {
            get;
        }
        public abstract string TutorSecondStepLabel
        {
            get;
        }
        public abstract string TutorThreeStepLabel
        {
            get;
        }
        public abstract string TutorFourStepLabel
        {
            get;
        }
        public abstract string TutorFiveStepLabel
        {
            get;
        }
        public abstract string TutorSixStepLabel
        {
            get;
        }
        public abstract string TutorSevenStepLabel
        {
            get;
        }
        public abstract string HelpFrameHeader
        {
            get;
        }
        public abstract string RateUsLabel
        {
            get;
        }
        public abstract string WriteReviewLabel
        {
            get;
        }
        public abstract string HelpLabel
        {
            get;
        }
        public abstract string StoreLabel
        {
            get;
        }
        public abstract string ConnectingLabel
        {
            get;
        }

        /// <summary>
        /// Runs once, before the first access to any static member of Language. It reads the stored
        /// preference, so the first access already finds Instance set to a language object.
        /// </summary>
        static Language()
        {
            OnLanguageChanged();
        }

        /// <summary>
        /// Maps a key, which is the property's name written as a literal, to the text of this
        /// language. It is filled only in the constructor and only read by Translate afterwards.
        /// </summary>
        private Dictionary<string, string> _items = new Dictionary<string, string>();
        /// <summary>
        /// Copies the overridden values into _items. This runs while a subclass is being built and
        /// before that subclass's own constructor body, so the overrides must return text without
        /// relying on subclass fields; the shown overrides return literals. Dictionary.Add throws
        /// ArgumentException on a repeated key, and because the first instance is built inside the
        /// static constructor, a duplicate would make Language fail to initialize.
        /// </summary>
        public Language()
        {
            // Keys are string literals equal to the property names. Renaming a property does not
            // rename its key, and scene Text objects are matched against these literals.
            _items.Add("Label_Time", Label_Time);
            _items.Add("Label_Moves", Label_Moves);
            _items.Add("Menu_Unlock", Menu_Unlock);
            _items.Add("Menu_Back", Menu_Back);
            _items.Add("Menu_Coins", Menu_Coins);
            _items.Add("Menu_Nomoney", Menu_Nomoney);
            _items.Add("Menu_Worlds", Menu_Worlds);
            _items.Add("Menu_Levels", Menu_Levels);
            _items.Add("Menu_World_1", Menu_World_1);
            _items.Add("Menu_World_2", Menu_World_2);
            _items.Add("Menu_World_3", Menu_World_3);
            _items.Add("Menu_World_4", Menu_World_4);
            _items.Add("Menu_World_5", Menu_World_5);
            _items.Add("QuestsLabel", QuestsLabel);
            _items.Add("RestartLabel", RestartLabel);
            _items.Add("HintLabel", HintLabel);
            _items.Add("MenuLabel", MenuLabel);
            _items.Add("BackLabel", BackLabel);
            _items.Add("HealtUpLabel", HealtUpLabel);
            _items.Add("ReplayLabel", ReplayLabel);
            _items.Add("LevelsLabel", LevelsLabel);
            _items.Add("NextLabel", NextLabel);
            _items.Add("BuyCoinsLabel", BuyCoinsLabel);
            _items.Add("DisableAdsLabel", DisableAdsLabel);
            _items.Add("Buy100CoinsLabel", Buy100CoinsLabel);
            _items.Add("Buy5HeartsLabel", Buy5HeartsLabel);
            _items.Add("BonusLevelLabel", BonusLevelLabel);
            _items.Add("Tothem1BronzeLabel", Tothem1BronzeLabel);
            _items.Add("Tothem1SilverLabel", Tothem1SilverLabel);
            _items.Add("Tothem1GoldLabel", Tothem1GoldLabel);
            _items.Add("Tothem1EmeraldLabel", Tothem1EmeraldLabel);
            _items.Add("Tothem2BronzeLabel", Tothem2BronzeLabel);
            _items.Add("Tothem2SilverLabel", Tothem2SilverLabel);
            _items.Add("Tothem2GoldLabel", Tothem2GoldLabel);
            _items.Add("Tothem2EmeraldLabel", Tothem2EmeraldLabel);
            _items.Add("Tothem3BronzeLabel", Tothem3BronzeLabel);
            _items.Add("Tothem3SilverLabel", Tothem3SilverLabel);
            _items.Add("Tothem3GoldLabel", Tothem3GoldLabel);
            _items.Add("Tothem3EmeraldLabel", Tothem3EmeraldLabel);
            _items.Add("Tothem4BronzeLabel", Tothem4BronzeLabel);
            _items.Add("Tothem4SilverLabel", Tothem4SilverLabel);
            _items.Add("Tothem4GoldLabel", Tothem4GoldLabel);
            _items.Add("Tothem4EmeraldLabel", Tothem4EmeraldLabel);
            _items.Add("CastleLabel", CastleLabel);
            _items.Add("QuestCompleteLabel", QuestCompleteLabel);
            _items.Add("TakeQuestReward", TakeQuestReward);
            _items.Add("RewardCoinsLabel", RewardCoinsLabel);
            _items.Add("RewardHealthPotionLabel", RewardHealthPotionLabel);
            _items.Add("RewardUndoLabel", RewardUndoLabel);
            _items.Add("RewardHintLabel", RewardHintLabel);
            _items.Add("RewardHeartsLabel", RewardHeartsLabel);
            _items.Add("WritePostLabel", WritePostLabel);
            _items.Add("InstallLabel", InstallLabel);
            _items.Add("PostLabel", PostLabel);
            _items.Add("SelectLevelLabel", SelectLevelLabel);
            _items.Add("LevelLabel", LevelLabel);
            _items.Add("PlayLabel", PlayLabel);
            _items.Add("CloudSaveLabel", CloudSaveLabel);
            _items.Add("CloseLabel", CloseLabel);
            _items.Add("LoadingLabel", LoadingLabel);
            _items.Add("TutorCompleteLabel", TutorCompleteLabel);
            _items.Add("EndGameLabel", EndGameLabel);
            _items.Add("EndGameCongLabel", EndGameCongLabel);
            _items.Add("NextChapterLabel", NextChapterLabel);
            _items.Add("BuyCoinsFormatLabel", BuyCoinsFormatLabel);
            _items.Add("ThreeStarsLabel", ThreeStarsLabel);
            _items.Add("SettingsLabel", SettingsLabel);
            _items.Add("TutorFirstStepLabel", TutorFirstStepLabel);
            _items.Add("TutorSecondStepLabel", TutorSecondStepLabel);
            _items.Add("TutorThreeStepLabel", TutorThreeStepLabel);
            _items.Add("TutorFourStepLabel", TutorFourStepLabel);
            _items.Add("TutorFiveStepLabel", TutorFiveStepLabel);
            _items.Add("TutorSixStepLabel", TutorSixStepLabel);
            _items.Add("TutorSevenStepLabel", TutorSevenStepLabel);
            _items.Add("HelpFrameHeader", HelpFrameHeader);
            _items.Add("RateUsLabel", RateUsLabel);
            _items.Add("WriteReviewLabel", WriteReviewLabel);
            _items.Add("HelpLabel", HelpLabel);
            _items.Add("StoreLabel", StoreLabel);
            // After this line the dictionary holds 80 entries. Lang, LevelWin, LevelLose,
            // LevelIndexLabel, LevelsRangeObjectives and the invite texts are among the members
            // not in it.
            _items.Add("ConnectingLabel", ConnectingLabel);
        }

        /// <summary>
        /// Rebuilds Instance from the stored language, creating a new object and a new dictionary
        /// on each call and dropping the old instance. It does not touch any frame. Frames show the
        /// new text when TranslateFrame next runs for them, and it will redo them if the new Lang
        /// differs from the language each frame recorded.
        /// </summary>
        public static void OnLanguageChanged()
        {
            // GamePrefs.User must be readable the first time Language is touched, because the
            // static constructor reaches this call.
            switch (GamePrefs.User.GetCurrentLanguage())
            {
                case SystemLanguage.Russian:
                    Instance = new RussianLanguage();
                    break;
                // Every value other than Russian falls back to English. For example, a stored
                // SystemLanguage.German produces an EnglishLanguage whose Lang reports English.
                default:
                    Instance = new EnglishLanguage();
                    break;
            }
        }

        /// <summary>
        /// Sets the text of each Text component found under obj from the active table, using the
        /// Text's GameObject name as the key. It is static and reads Instance, not any particular
        /// object.
        /// </summary>
        private static void TranslateGameObject(GameObject obj)
        {
            // Passing true includes Text components on inactive children, so hidden panels are
            // translated too and show the right language once enabled. The search also covers obj
            // itself.
            foreach (Text txt in obj.transform.GetComponentsInChildren<Text>(true))
            {
                // The key is the Text object's name, not its current content. For example, a Text
                // on an object named RestartLabel becomes RESTART under English.
                string translation = Instance.Translate(txt.name);
                // An unknown name returns an empty string, and the Text then keeps what it already
                // shows. Texts whose names are not keys, such as counters, are left as they are.
                if (!string.IsNullOrEmpty(translation))
                {
                    txt.text = translation;
                }
            }
        }

        /// <summary>
        /// Looks up an exact, case-sensitive match with the dictionary's default string comparer.
        /// An unknown key returns string.Empty, never null, and TranslateGameObject relies on that
        /// to skip the Text.
        /// </summary>
        public string Translate(string name)
        {
            string value;
            if (_items.TryGetValue(name, out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the key from the enum name. For example, a TothemType value named Tothem3Gold
        /// gives Tothem3GoldLabel, which reads GOLD EARTH TOTHEM in English. An enum name with no
        /// such key, including the digits an undefined value prints, returns empty.
        /// </summary>
        public string TranslateTothemType(Game.Enums.TothemType tothem)
        {
            return Translate(tothem.ToString() + "Label");
        }

        /// <summary>
        /// Builds the key as Reward + enum name + Label. For example, RewardType.HealthPotion gives
        /// RewardHealthPotionLabel, which reads HEALTH UP in English.
        /// </summary>
        public string TranslateReward(RewardType reward)
        {
            return Translate("Reward" + reward.ToString() + "Label");
        }

        /// <summary>
        /// Translates the frame's own hierarchy and then each of its widgets, and records the
        /// language on the frame so that a later call in the same language returns at once. Setting
        /// force to true translates even when the recorded language matches.
        /// </summary>
        public static void TranslateFrame(FrameBase frame, bool force = false)
        {
            // Returns early only when all three hold: the recorded language equals Instance.Lang,
            // a recorded value is present, and force is false. Any mismatch goes on to
            // translation.
            if (frame.CurrentLanguage == Instance.Lang && frame.CurrentLanguage != null && !force)
            {
                return;
            }
            // All the work sits in one try block. An exception anywhere stops the remaining
            // widgets, while Texts already changed keep their new content.
            try
            {
                // Widgets are translated separately from the frame's own hierarchy, so a widget is
                // covered even when it is not a child of the frame object. A widget that is a
                // child gets its Texts set twice, to the same values.
                TranslateGameObject(frame.gameObject);
                if (frame.Widgets != null)
                {
                    foreach (WidgetBase wdt in frame.Widgets)
                    {
                        // Null entries are skipped one by one, so a destroyed or unassigned widget
                        // slot does not end the loop. Unity's overloaded equality makes destroyed
                        // objects compare equal to null here.
                        if (wdt != null)
                        {
                            TranslateGameObject(wdt.gameObject);
                        }
                    }
                }
                // The language is recorded only after every Text has been processed. If anything
                // threw, the frame keeps its old value, and the next call tries again.
                frame.CurrentLanguage = Instance.Lang;
            }
            catch (System.Exception ex)
            {
                // Only the message is logged, without a stack trace, and the exception is not
                // rethrown, so the caller cannot tell that translation stopped partway.
                Debug.Log(ex.Message);
            }
        }

        /// <summary>
        /// English table, used as well for every stored language other than Russian, so each of its
        /// overrides is what most players see.
        /// </summary>
        private class EnglishLanguage : Language
        {
            public override SystemLanguage Lang
            {
                get
                {
                    return SystemLanguage.English;
                }
            }
            public override string Label_Level
            {
                get
                {
                    return "LEVEL";
                }
            }
            public override string Label_Time
            {
                get
                {
                    return "TIME";
                }
            }
            public override string Label_Moves
            {
                get
                {
                    return "MOVES";
                }
            }
            public override string Menu_Back
            {
                get
                {
                    return "BACK";
                }
            }
            public override string Menu_Unlock
            {
                get
                {
                    return "UNLOCK";
                }
            }
            /// <summary>
            /// The number comes before the noun. For example, formatting with 250 gives 250 COINS.
            /// </summary>
            public override string Menu_Coins
            {
                get
                {
                    return "{0} COINS";
                }
            }
            public override string Menu_Nomoney
            {
                get
                {
                    return "NO MONEY";
                }
            }
            public override string Menu_Worlds
            {
                get
                {
                    return "WORLDS";
                }
            }
            public override string Menu_Levels
            {
                get
                {
                    return "LEVELS";
                }
            }
            public override string Menu_World_1
            {
                get
                {
                    return "CANDIES";
                }
            }
            public override string Menu_World_2
            {
                get
                {
                    return "GATES";
                }
            }
            public override string Menu_World_3
            {
                get
                {
                    return "TURNS";
                }
            }
            public override string Menu_World_4
            {
                get
                {
                    return "FIELDS";
                }
            }
            public override string Menu_World_5
            {
                get
                {
                    return "WORDL 5";
                }
            }
            /// <summary>
            /// Quest captions by QuestType. Only FaceBookInviteFriend carries a placeholder, for a
            /// number: formatting with 3 gives INVITE 3 FRIENDS.
            /// </summary>
            public override string GetQuestDescription(QuestType type)
            {
                switch (type)
                {
                    case QuestType.FaceBookInviteFriend:
                        return "INVITE {0} FRIENDS";
                    case QuestType.FaceBookRegistrate:
                        return "LOG IN TO FACEBOOK";
                    case QuestType.FaceBookWriteResultToWall:
                        return "POST RESULT";
                    case QuestType.LevelOfTheDay:
                        return "LEVEL OF THE DAY";
                    case QuestType.PurposeQuestOfTheDay:
                        return "QUEST OF THE DAY";
                    case QuestType.QuestCompleted:
                        return "COMPLETE QUESTS";
                    case QuestType.RangeLevelComplete:
                        return "THREE STARS RESULT";
                    case QuestType.Tutor:
                        return "COMPLETE TUTOR";
                    // An unlisted quest type logs its name with a warning and returns empty. A new
                    // QuestType therefore shows blank until it gets a case here and in
                    // RussianLanguage.
                    default:
                        Debug.LogWarning(type.ToString() + " not supported");
                        return string.Empty;
                }
            }
            /// <summary>
            /// Noun for what a purpose quest counts. It returns plain text without placeholders.
            /// </summary>
            public override string GetObjectives(QuestPurposeType type)
            {
                switch (type)
                {
                    case QuestPurposeType.Coins:
                        return "COINS";
                    case QuestPurposeType.Levels:
                        return "LEVELS";
                    case QuestPurposeType.Stars:
                        return "STARS";
                    default:
                        Debug.LogWarning(type.ToString() + " not supported");
                        return string.Empty;
                }
            }
            /// <summary>
            /// Covers Coins, HealthPotion, Hint and Undo. Any other RewardType value logs a warning
            /// and returns empty.
            /// </summary>
            public override string WinInTheWheel(RewardType type)
            {
                switch (type)
                {
                    case RewardType.Coins:
                        return "WIN COIN";
                    case RewardType.HealthPotion:
                        return "WIN HEALTH POTION";
                    case RewardType.Hint:
                        return "WIN HINT";
                    case RewardType.Undo:
                        return "WIN UNDO";
                    default:
                        Debug.LogWarning(type.ToString() + " not supported");
                        return string.Empty;
                }
            }
            public override string From
            {
                get
                {
                    return "FROM";
                }
            }
            public override string Friends
            {
                get
                {
                    return "FRIENDS";
                }
            }
            public override string GetExtraHeart
            {
                get
                {
                    return "EXTRA HEART";
                }
            }
            public override string QuestsLabel
            {
                get
                {
                    return "QUESTS";
                }
            }
            /// <summary>
            /// In English this matches QuestsLabel word for word, but only QuestsLabel is a
            /// dictionary key.
            /// </summary>
            public override string Quests
            {
                get
                {
                    return "QUESTS";
                }
            }
            public override string Play
            {
                get
                {
                    return "PLAY";
                }
            }
            public override string LogIn
            {
                get
                {
                    return "LOG IN";
                }
            }
            public override string View
            {
                get
                {
                    return "VIEW";
                }
            }
            public override string GetRewardLabel
            {
                get
                {
                    return "GET REWARD";
                }
            }
            /// <summary>
            /// The invite title and message are mixed-case sentences, unlike the upper-case
            /// captions around them, and neither passes through the dictionary.
            /// </summary>
            public override string InviteTitle
            {
                get
                {
                    return "Hello :)";
                }
            }
            public override string InviteMessage
            {
                get
                {
                    return "Come play this great game!";
                }
            }
            public override string InviteButtonLabel
            {
                get
                {
                    return "INVITE";
                }
            }
            public override string SeeSaves
            {
                get
                {
                    return "SAVES";
                }
            }
            public override string LevelsRangeObjectives
            {
                get
                {
                    return "LEVELS FROM {0} TO {1}";
                }
            }
            public override string LevelWin
            {
                get
                {
                    // The CR LF splits the result into two lines. With 12 as the argument, LEVEL
                    // 12 appears on top and COMPLETED below it.
                    return "LEVEL {0}\r\nCOMPLETED";
                }
            }
            public override string LevelIndexLabel
            {
                get
                {
                    return "LEVEL: {0}";
                }
            }
            public override string LevelLose
            {
                get
                {
                    return "LEVEL {0} FAILED";
                }
            }
            public override string BonusLevelLose
            {
                get
                {
                    return "QUEST FAILED";
                }
            }
            public override string RestartLabel
            {
                get
                {
                    return "RESTART";
                }
            }
            public override string HintLabel
            {
                get
                {
                    return "HINT";
                }
            }
            public override string MenuLabel
            {
                get
                {
                    return "MENU";
                }
            }
            public override string BackLabel
            {
                get
                {
                    return "BACK";
                }
            }
            public override string HealtUpLabel
            {
                get
                {
                    return "HEALTH UP";
                }
            }
            public override string ReplayLabel
            {
                get
                {
                    return "REPLAY";
                }
            }
            public override string LevelsLabel
            {
                get
                {
                    return "LEVELS";
                }
            }
            public override string NextLabel
            {
                get
                {
                    return "NEXT";
                }
            }
            public override string BuyCoinsLabel
            {
                get
                {
                    return "BUY COINS";
                }
            }
            public override string DisableAdsLabel
            {
                get
                {
                    return "DISABLE ADS";
                }
            }
            public override string Buy100CoinsLabel
            {
                get
                {
                    return "100 COINS";
                }
            }
            public override string Buy5HeartsLabel
            {
                get
                {
                    return "5 HEARTS";
                }
            }
            public override string BonusLevelLabel
            {
                get
                {
                    return "BONUS LEVEL";
                }
            }
            /// <summary>
            /// Tothem numbers 1 to 4 read as WIND, WATER, EARTH and FIRE in the display text, each
            /// in bronze, silver, gold and emerald tiers.
            /// </summary>
            public override string Tothem1BronzeLabel
            {
                get
                {
                    return "BRONZE WIND TOTHEM";
                }
            }
            public override string Tothem1SilverLabel
            {
                get
                {
                    return "SILVER WIND TOTHEM";
                }
            }
            public override string Tothem1GoldLabel
            {
                get
                {
                    return "GOLD WIND TOTHEM";
                }
            }
            public override string Tothem1EmeraldLabel
            {
                get
                {
                    return "EMERALD WIND TOTHEM";
                }
            }
            public override string Tothem2BronzeLabel
            {
                get
                {
                    return "BRONZE WATER TOTHEM";
                }
            }
            public override string Tothem2SilverLabel
            {
                get
                {
                    return "SILVER WATER TOTHEM";
                }
            }
            public override string Tothem2GoldLabel
            {
                get
                {
                    return "GOLD WATER TOTHEM";
                }
            }
            public override string Tothem2EmeraldLabel
            {
                get
                {
                    return "EMERALD WATER TOTHEM";
                }
            }
            public override string Tothem3BronzeLabel
            {
                get
                {
                    return "BRONZE EARTH TOTHEM";
                }
            }
            public override string Tothem3SilverLabel
            {
                get
                {
                    return "SILVER EARTH TOTHEM";
                }
            }
            public override string Tothem3GoldLabel
            {
                get
                {
                    return "GOLD EARTH TOTHEM";
                }
            }
            public override string Tothem3EmeraldLabel
            {
                get
                {
                    return "EMERALD EARTH TOTHEM";
                }
            }
            public override string Tothem4BronzeLabel
            {
                get
                {
                    return "BRONZE FIRE TOTHEM";
                }
            }
            public override string Tothem4SilverLabel
            {
                get
                {
                    return "SILVER FIRE TOTHEM";
                }
            }
            public override string Tothem4GoldLabel
            {
                get
                {
                    return "GOLD FIRE TOTHEM";
                }
            }
            public override string Tothem4EmeraldLabel
            {
                get
                {
                    return "EMERALD FIRE TOTHEM";
                }
            }
            public override string CastleLabel
            {
                get
                {
                    return "CASTLE";
                }
            }
            public override string QuestCompleteLabel
            {
                get
                {
                    return "QUEST COMPLETE!";
                }
            }
            public override string TakeQuestReward
            {
                get
                {
                    return "TAKE";
                }
            }
            /// <summary>
            /// In English, RewardHealthPotionLabel shares its text with HealtUpLabel, but they are
            /// separate keys and can diverge in other languages, as they do in Russian.
            /// </summary>
            public override string RewardCoinsLabel
            {
                get
                {
                    return "COINS";
                }
            }
            public override string RewardHealthPotionLabel
            {
                get
                {
                    return "HEALTH UP";
                }
            }
            public override string RewardUndoLabel
            {
                get
                {
                    return "UNDO";
                }
            }
            public override string RewardHintLabel
            {
                get
                {
                    return "HINT";
                }
            }
            public override string RewardHeartsLabel
            {
                get
                {
                    return "HEARTS";
                }
            }
            /// <summary>
            /// Full-sentence texts like this one sit in the same dictionary as the short button
            /// captions, so TranslateGameObject handles them the same way.
            /// </summary>
            public override string WritePostLabel
            {
                get
                {
                    return "Play Juicy blast - an exciting mix match 3 and barley-break puzzle games.";
                }
            }
            public override string InstallLabel
            {
                get
                {
                    return "I finished {0} steps! :)";
                }
            }
            public override string PostLabel
            {
                get
                {
                    return "POST";
                }
            }
            public override string SelectLevelLabel
            {
                get
                {
                    return "SELECT LEVEL";
                }
            }
            public override string LevelLabel
            {
                get
                {
                    return "LEVEL";
                }
            }
            public override string PlayLabel
            {
                get
                {
                    return "PLAY";
                }
            }
            public override string CloudSaveLabel
            {
                get
                {
                    return "SAVE";
                }
            }
            public override string CloseLabel
            {
                get
                {
                    return "CLOSE";
                }
            }
            public override string LoadingLabel
            {
                get
                {
                    // Ends in the single ellipsis character rather than three periods, so the
                    // Text's font needs that glyph.
                    return "LOADING…";
                }
            }
            public override string TutorCompleteLabel
            {
                get
                {
                    // Three lines separated by CR LF, so the Text showing it needs room for all
                    // three.
                    return "TUTOR COMPLETED\r\nCLICK QUEST BOOK\r\nFOR GET REWARD";
                }
            }
            public override string EndGameLabel
            {
                get
                {
                    return "CHAPTER COMPLETE";
                }
            }
            public override string EndGameCongLabel
            {
                get
                {
                    return "CONGRATULATIONS!";
                }
            }
            public override string NextChapterLabel
            {
                get
                {
                    // Fixed text that names one specific next chapter; nothing is formatted into
                    // it.
                    return "CHAPTER II";
                }
            }
            public override string BuyCoinsFormatLabel
            {
                get
                {
                    return "{0} COINS";
                }
            }
            public override string ThreeStarsLabel
            {
                get
                {
                    return "THREE STARS";
                }
            }
            public override string SettingsLabel
            {
                get
                {
                    return "SETTINGS";
                }
            }
            public override string TutorFirstStepLabel
            {
                get
                {
                    return "1.  SWIPE OVER THE FRUIT TO MOVE IT";
                }
            }
            public override string TutorSecondStepLabel
            {
                get
                {
                    return "2.  USE UNDO BUTTON IF YOU MAKE A MISTAKE";
                }
            }
            public override string TutorThreeStepLabel
            {
                get
                {
                    return "3.  TRY TO STAY IN THE SPECIFIED NUMBER OF STEPS AND YOUR RESULT WILL BE MAXIMUM";
                }
            }
            public override string TutorFourStepLabel
            {
                get
                {
                    return "4.  TELEPORT INHERITS MOVE DIRECTION";
                }
            }
            public override string TutorFiveStepLabel
            {
                get
                {
                    return "5.  TURN CHANGE DIRECTION";
                }
            }
            public override string TutorSixStepLabel
            {
                get
                {
                    return "6.  USE HINT BUTTON IN PAUSE MENU IF YOU CAN'T PASS THE LEVEL";
                }
            }
            public override string TutorSevenStepLabel
            {
                get
                {
                    return "7. LEVEL CONSIDERED PASSED IF THE FIELD DOES NOT HAVE A SINGLE FRUIT";
                }
            }
            public override string HelpFrameHeader
            {
                get
                {
                    return "INSTRUCTION";
                }
            }
            public override string RateUsLabel
            {
                get
                {
                    return "RATE US";
                }
            }
            public override string WriteReviewLabel
            {
                get
                {
                    return "WRITE A REVIEW";
                }
            }
            public override string HelpLabel
            {
                get
                {
                    return "HELP";
                }
            }
            public override string StoreLabel
            {
                get
                {
                    return "STORE";
                }
            }
            public override string ConnectingLabel
            {
                get
                {
                    return "CONNECTING";
                }
            }
        }

        /// <summary>
        /// Russian table, chosen only when the stored language is Russian. It overrides the same
        /// members as EnglishLanguage, with placeholders in the same order, so the same format
        /// arguments work for both.
        /// </summary>
        private class RussianLanguage : Language
        {
            public override SystemLanguage Lang
            {
                get
                {
                    return SystemLanguage.Russian;
                }
            }
            /// <summary>
            /// Label_Level and BonusLevelLabel use ЭТАП here, while LevelLabel, LevelWin and
            /// LevelIndexLabel use УРОВЕНЬ. Swapping the keys therefore changes the wording seen in
            /// Russian.
            /// </summary>
            public override string Label_Level
            {
                get
                {
                    return "ЭТАП";
                }
            }
            public override string Label_Time
            {
                get
                {
                    return "ВРЕМЯ";
                }
            }
            public override string Label_Moves
            {
                get
                {
                    return "ХОД";
                }
            }
            public override string Menu_Back
            {
                get
                {
                    return "НАЗАД";
                }
            }
            public override string Menu_Unlock
            {
                get
                {
                    return "КУПИТЬ";
                }
            }
            /// <summary>
            /// The noun form after the number is fixed. Nothing in this class picks a plural form
            /// by count.
            /// </summary>
            public override string Menu_Coins
            {
                get
                {
                    return "{0} МОНЕТ";
                }
            }
            public override string Menu_Nomoney
            {
                get
                {
                    return "НЕТ ДЕНЕГ";
                }
            }
            public override string Menu_Worlds
            {
                get
                {
                    return "МИРЫ";
                }
            }
            public override string Menu_Levels
            {
                get
                {
                    return "УРОВНИ";
                }
            }
            public override string Menu_World_1
            {
                get
                {
                    return "КОНФЕТЫ";
                }
            }
            public override string Menu_World_2
            {
                get
                {
                    return "ПОРТАЛЫ";
                }
            }
            public override string Menu_World_3
            {
                get
                {
                    return "ПОВОРОТЫ";
                }
            }
            public override string Menu_World_4
            {
                get
                {
                    return "ПОЛЯ";
                }
            }
            public override string Menu_World_5
            {
                get
                {
                    return "МИР 5";
                }
            }
            /// <summary>
            /// Same cases as the English switch. Again only FaceBookInviteFriend carries a {0}
            /// placeholder.
            /// </summary>
            public override string GetQuestDescription(QuestType type)
            {
                switch (type)
                {
                    case QuestType.FaceBookInviteFriend:
                        return "ПРИГЛАСИТЕ {0} ДРУЗЕЙ";
                    case QuestType.FaceBookRegistrate:
                        return "ВОЙДИТЕ В FACEBOOK";
                    case QuestType.FaceBookWriteResultToWall:
                        return "РЕЗУЛЬТАТ НА СТЕНУ";
                    case QuestType.LevelOfTheDay:
                        return "УРОВЕНЬ ДНЯ";
                    case QuestType.PurposeQuestOfTheDay:
                        return "ИСПЫТАНИЕ ДНЯ";
                    case QuestType.QuestCompleted:
                        return "ЗАВЕРШЕНО КВЕСТОВ";
                    case QuestType.RangeLevelComplete:
                        return "ПРОЙДИ НА ТРИ ЗВЕЗДЫ";
                    case QuestType.Tutor:
                        return "ПРОЙДИТЕ ОБУЧЕНИЕ";
                    default:
                        Debug.LogWarning(type.ToString() + " not supported");
                        return string.Empty;
                }
            }
            /// <summary>
            /// Returns the counted plural forms of the nouns, the forms that follow a number in
            /// Russian.
            /// </summary>
            public override string GetObjectives(QuestPurposeType type)
            {
                switch (type)
                {
                    case QuestPurposeType.Coins:
                        return "МОНЕТ";
                    case QuestPurposeType.Levels:
                        return "УРОВНЕЙ";
                    case QuestPurposeType.Stars:
                        return "ЗВЁЗД";
                    default:
                        Debug.LogWarning(type.ToString() + " not supported");
                        return string.Empty;
                }
            }
            public override string WinInTheWheel(RewardType type)
            {
                switch (type)
                {
                    case RewardType.Coins:
                        return "ВЫИГРАЙ МОНЕТУ";
                    case RewardType.HealthPotion:
                        return "ВЫИГРАЙ ЭЛЕКСИР";
                    case RewardType.Hint:
                        return "ВЫИГРАЙ ПОДСКАЗКУ";
                    case RewardType.Undo:
                        return "ВЫИГРАЙ ОТМЕНУ ХОДА";
                    default:
                        Debug.LogWarning(type.ToString() + " not supported");
                        return string.Empty;
                }
            }
            public override string From
            {
                get
                {
                    return "ИЗ";
                }
            }
            public override string Friends
            {
                get
                {
                    return "ДРУЗЕЙ";
                }
            }
            public override string GetExtraHeart
            {
                get
                {
                    return "ДОПОЛНИТЕЛЬНОЕ СЕРДЦЕ";
                }
            }
            /// <summary>
            /// Here QuestsLabel and Quests differ in word form, unlike in English, so using one for
            /// the other changes the displayed text.
            /// </summary>
            public override string QuestsLabel
            {
                get
                {
                    return "ЗАДАНИЯ";
                }
            }
            public override string Quests
            {
                get
                {
                    return "ЗАДАНИЙ";
                }
            }
            public override string Play
            {
                get
                {
                    return "ИГРАТЬ";
                }
            }
            public override string LogIn
            {
                get
                {
                    return "ВОЙТИ";
                }
            }
            public override string View
            {
                get
                {
                    return "ПОСМОТРЕТЬ";
                }
            }
            public override string GetRewardLabel
            {
                get
                {
                    return "НАГРАДА";
                }
            }
            public override string InviteTitle
            {
                get
                {
                    return "Привет :)";
                }
            }
            public override string InviteMessage
            {
                get
                {
                    return "Я играю в Juicy blast, давай со мной :)";
                }
            }
            public override string InviteButtonLabel
            {
                get
                {
                    return "ПРИГЛАСИТЬ";
                }
            }
            public override string SeeSaves
            {
                get
                {
                    return "СОХРАНЕНИЯ";
                }
            }
            public override string LevelsRangeObjectives
            {
                get
                {
                    // Keeps {0} before {1} in the same order as the English text, so range
                    // arguments line up in both languages.
                    return "УРОВНИ С {0} ПО {1}";
                }
            }
            public override string LevelWin
            {
                get
                {
                    return "УРОВЕНЬ {0}\r\nПРОЙДЕН";
                }
            }
            public override string LevelIndexLabel
            {
                get
                {
                    return "УРОВЕНЬ: {0}";
                }
            }
            public override string LevelLose
            {
                get
                {
                    return "УРОВЕНЬ {0} ПРОВАЛЕН";
                }
            }
            public override string BonusLevelLose
            {
                get
                {
                    return "КВЕСТ ПРОВАЛЕН";
                }
            }
            /// <summary>
            /// Restart and Replay share one Russian text even though their English texts differ.
            /// They remain separate keys.
            /// </summary>
            public override string RestartLabel
            {
                get
                {
                    return "ПЕРЕИГРАТЬ";
                }
            }
            public override string HintLabel
            {
                get
                {
                    return "ПОДСКАЗКА";
                }
            }
            public override string MenuLabel
            {
                get
                {
                    return "В МЕНЮ";
                }
            }
            public override string BackLabel
            {
                get
                {
                    return "НАЗАД";
                }
            }
            public override string HealtUpLabel
            {
                get
                {
                    return "ЛЕЧИТЬ";
                }
            }
            public override string ReplayLabel
            {
                get
                {
                    return "ПЕРЕИГРАТЬ";
                }
            }
            public override string LevelsLabel
            {
                get
                {
                    return "УРОВНИ";
                }
            }
            public override string NextLabel
            {
                get
                {
                    return "СЛЕДУЮЩИЙ";
                }
            }
            public override string BuyCoinsLabel
            {
                get
                {
                    return "МАГАЗИН";
                }
            }
            public override string DisableAdsLabel
            {
                get
                {
                    return "БЕЗ РЕКЛАМЫ";
                }
            }
            public override string Buy100CoinsLabel
            {
                get
                {
                    return "100 МОНЕТ";
                }
            }
            public override string Buy5HeartsLabel
            {
                get
                {
                    return "5 СЕРДЕЦ";
                }
            }
            public override string BonusLevelLabel
            {
                get
                {
                    return "БОНУСНЫЙ ЭТАП";
                }
            }
            public override string Tothem1BronzeLabel
            {
                get
                {
                    return "БРОНЗОВЫЙ ТОТЕМ ВЕТРА";
                }
            }
            public override string Tothem1SilverLabel
            {
                get
                {
                    return "СЕРЕБРЯННЫЙ ТОТЕМ ВЕТРА";
                }
            }
            public override string Tothem1GoldLabel
            {
                get
                {
                    return "ЗОЛОТОЙ ТОТЕМ ВЕТРА";
                }
            }
            public override string Tothem1EmeraldLabel
            {
                get
                {
                    return "ИЗУМРУДНЫЙ ТОТЕМ ВЕТРА";
                }
            }
            public override string Tothem2BronzeLabel
            {
                get
                {
                    return "БРОНЗОВЫЙ ТОТЕМ ВОДЫ";
                }
            }
            public override string Tothem2SilverLabel
            {
                get
                {
                    return "СЕРЕБРЯННЫЙ ТОТЕМ ВОДЫ";
                }
            }
            public override string Tothem2GoldLabel
            {
                get
                {
                    return "ЗОЛОТОЙ ТОТЕМ ВОДЫ";
                }
            }
            public override string Tothem2EmeraldLabel
            {
                get
                {
                    return "ИЗУМРУДНЫЙ ТОТЕМ ВОДЫ";
                }
            }
            public override string Tothem3BronzeLabel
            {
                get
                {
                    return "БРОНЗОВЫЙ ТОТЕМ ЗЕМЛИ";
                }
            }
            public override string Tothem3SilverLabel
            {
                get
                {
                    return "СЕРЕБРЯННЫЙ ТОТЕМ ЗЕМЛИ";
                }
            }
            public override string Tothem3GoldLabel
            {
                get
                {
                    return "ЗОЛОТОЙ ТОТЕМ ЗЕМЛИ";
                }
            }
            public override string Tothem3EmeraldLabel
            {
                get
                {
                    return "ИЗУМРУДНЫЙ ТОТЕМ ЗЕМЛИ";
                }
            }
            public override string Tothem4BronzeLabel
            {
                get
                {
                    return "БРОНЗОВЫЙ ТОТЕМ ОГНЯ";
                }
            }
            public override string Tothem4SilverLabel
            {
                get
                {
                    return "СЕРЕБРЯННЫЙ ТОТЕМ ОГНЯ";
                }
            }
            public override string Tothem4GoldLabel
            {
                get
                {
                    return "ЗОЛОТОЙ ТОТЕМ ОГНЯ";
                }
            }
            public override string Tothem4EmeraldLabel
            {
                get
                {
                    return "ИЗУМРУДНЫЙ ТОТЕМ ОГНЯ";
                }
            }
            public override string CastleLabel
            {
                get
                {
                    return "Castle";
                }
            }
            public override string QuestCompleteLabel
            {
                get
                {
                    return "КВЕСТ ПРОЙДЕН!";
                }
            }
            public override string TakeQuestReward
            {
                get
                {
                    return "ЗАБРАТЬ";
                }
            }
            public override string RewardCoinsLabel
            {
                get
                {
                    return "МОНЕТЫ";
                }
            }
            public override string RewardHealthPotionLabel
            {
                get
                {
                    return "ЛЕЧЕНИЕ";
                }
            }
            public override string RewardUndoLabel
            {
                get
                {
                    return "ОТМЕНА ХОДА";
                }
            }
            public override string RewardHintLabel
            {
                get
                {
                    return "ПОДСКАЗКИ";
                }
            }
            public override string RewardHeartsLabel
            {
                get
                {
                    return "СЕРДЦА";
                }
            }
            public override string WritePostLabel
            {
                get
                {
                    return "Играй в Juicy blast - увлекательное сочетание пазлов собери три в линию и пятнашек.";
                }
            }
            public override string InstallLabel
            {
                get
                {
                    return "Я прошёл {0} этапов! :)";
                }
            }
            public override string PostLabel
            {
                get
                {
                    return "НАПИСАТЬ";
                }
            }
            public override string SelectLevelLabel
            {
                get
                {
                    return "ВЫБОР УРОВНЯ";
                }
            }
            public override string LevelLabel
            {
                get
                {
                    return "УРОВЕНЬ";
                }
            }
            public override string PlayLabel
            {
                get
                {
                    return "ИГРАТЬ";
                }
            }
            public override string CloudSaveLabel
            {
                get
                {
                    return "СОХРАНИТЬ";
                }
            }
            public override string CloseLabel
            {
                get
                {
                    return "ЗАКРЫТЬ";
                }
            }
            public override string LoadingLabel
            {
                get
                {
                    return "ЗАГРУЗКА…";
                }
            }
            public override string TutorCompleteLabel
            {
                get
                {
                    // Three lines separated by CR LF, like the English text. The Russian lines are
                    // longer, so the Text needs room for them.
                    return "ВЫ ЗАВЕРШИЛИ ОБУЧЕНИЕ\r\nОТКРОЙТЕ КНИЖКУ С КВЕСТАМИ\r\nДЛЯ ПОЛУЧЕНИЯ НАГРАДЫ";
                }
            }
            public override string EndGameLabel
            {
                get
                {
                    return "ГЛАВА ПРОЙДЕНА";
                }
            }
            public override string EndGameCongLabel
            {
                get
                {
                    return "ПОЗДРАВЛЯЕМ!";
                }
            }
            public override string NextChapterLabel
            {
                get
                {
                    return "ГЛАВА II";
                }
            }
            public override string BuyCoinsFormatLabel
            {
                get
                {
                    return "{0} МОНЕТ";
                }
            }
            public override string ThreeStarsLabel
            {
                get
                {
                    return "ТРИ ЗВЕЗДЫ";
                }
            }
            public override string SettingsLabel
            {
                get
                {
                    return "НАСТРОЙКИ";
                }
            }
            public override string TutorFirstStepLabel
            {
                get
                {
                    return "1.  СЛАЙД ДЛЯ ПЕРЕМЕЩЕНИЯ ФРУКТА";
                }
            }
            public override string TutorSecondStepLabel
            {
                get
                {
                    return "2.  ИСПОЛЬЗУЙТЕ ОТМЕНУ ХОДА, ЕСЛИ ВЫ ОШИБЛИСЬ";
                }
            }
            public override string TutorThreeStepLabel
            {
                get
                {
                    return "3.  ПОСТАРАЙТЕСЬ УЛОЖИТЬСЯ В УКАЗАННОЕ КОЛИЧЕСТВО ШАГОВ. ТОГДА ВАШ РЕЗУЛЬТАТ БУДЕТ МАКСИМАЛЬНЫМ";
                }
            }
            public override string TutorFourStepLabel
            {
                get
                {
                    return "4.  ТЕЛЕПОРТ ПЕРЕМЕЩАЕТ ФРУКТЫ";
                }
            }
            public override string TutorFiveStepLabel
            {
                get
                {
                    return "5.  ПОВОРОТЫ МЕНЯЮТ НАПРАВЛЕНИЕ";
                }
            }
            public override string TutorSixStepLabel
            {
                get
                {
                    // The pause-menu name is wrapped in escaped double quotes, which appear
                    // literally on screen.
                    return "6.  ИСПОЛЬЗУЙТЕ ПОДСКАЗКИ В МЕНЮ \"ПАУЗА\", ЕСЛИ НЕ МОЖЕТЕ ПРОЙТИ ЭТАП";
                }
            }
            public override string TutorSevenStepLabel
            {
                get
                {
                    return "7.  УРОВЕНЬ СЧИТАЕТСЯ ПРОЙДЕННЫМ, ЕСЛИ НА ПОЛЕ НЕ ОСТАЛОСЬ НИ ОДНОГО ФРУКТА";
                }
            }
            public override string HelpFrameHeader
            {
                get
                {
                    return "ИНСТРУКЦИЯ";
                }
            }
            public override string RateUsLabel
            {
                get
                {
                    return "ОЦЕНИ НАС";
                }
            }
            public override string WriteReviewLabel
            {
                get
                {
                    return "НАПИШИ ОТЗЫВ";
                }
            }
            public override string HelpLabel
            {
                get
                {
                    return "ПОМОЩЬ";
                }
            }
            /// <summary>
            /// In Russian, StoreLabel and BuyCoinsLabel return the same text, while their English
            /// texts differ.
            /// </summary>
            public override string StoreLabel
            {
                get
                {
                    return "МАГАЗИН";
                }
            }
            public override string ConnectingLabel
            {
                get
                {
                    return "ПОДКЛЮЧЕНИЕ";
                }
            }
        }
    }
}
