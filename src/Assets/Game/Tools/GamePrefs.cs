/*
 * Keeps the player's progress and inventory in ObscuredPrefs, grouped into three static classes.
 * Levels stores one star count per level, the selected level and a serialized game in progress,
 * and the first use of Levels refills hearts through User once more than 12 hours have passed
 * since the previous recorded session. Quest holds the live quest list in a shared static field,
 * sends game events to the first quest of a matching type, and stores each quest as serialized
 * text under its own key. User keeps counters such as coins, hearts, potions, hints and undos,
 * with the caps and the no-negative rule applied in AppendValue. All three classes have FillInfo
 * and SetInfo, which copy their data to and from a CloudSaveInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Assets.Game.Contracts;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Quests;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play;
using Assets.Game.Scenes.Play.Controls;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets.Game.Tools
{
	public static class GamePrefs
	{
		public static class Levels
		{
			public const ushort LevelCount = 445;
			/// <summary>
			/// Mirrors the stored selected level, so reads need no prefs access.
			/// </summary>
			static ObscuredInt _selectedLevel;
			/// <summary>
			/// Cached copy of the saved game in progress; it stays null until CurrentState loads it
			/// or when nothing is stored.
			/// </summary>
			static Assets.Game.Contracts.SaveInfo _currentState;

			/// <summary>
			/// Runs on the first access to Levels. If the stored selection already has 3 stars, it
			/// moves to the first level without stars. It also stamps the session time. Because the
			/// default is DateTime.MinValue, a first run always counts as more than 12 hours and
			/// refills hearts.
			/// </summary>
			static Levels()
			{
				// The value is capped at 444, the last valid index for 445 levels, so GetStars
				// below cannot index past the array.
				_selectedLevel = Math.Min(ObscuredPrefs.GetInt(GameConstants.Prefs.GetSelectedLevelName()), 444);									
				if(GetStars(SelectedLevel) == 3)
				{
					_selectedLevel = GetFirstNotComplitedLevel();
				}


				var prevDate = new DateTime(ObscuredPrefs.GetLong("PrevGameDate", DateTime.MinValue.Ticks));
				if((DateTime.Now - prevDate).TotalHours > 12.0)
				{
					User.SetMaxHearts();                    
				}
				ObscuredPrefs.SetLong("PrevGameDate", DateTime.Now.Ticks);
				ObscuredPrefs.Save();
			}

			public static int SelectedLevel
			{
				get { return _selectedLevel; }
				set { _selectedLevel = value; }
			}

			/// <summary>
			/// Lazily deserializes the stored save on the first read and caches it. While no key
			/// exists, every read returns null and checks storage again.
			/// </summary>
			public static Assets.Game.Contracts.SaveInfo CurrentState
			{
				get
				{
					if(_currentState == null && ObscuredPrefs.HasKey(GetCurrentStateLabel()))
					{
						string saveData = ObscuredPrefs.GetString(GetCurrentStateLabel());						
						_currentState = new Assets.Game.Contracts.SaveInfo().Deserialize(SaveProperties.ReadValuesFromString(new StringReader(saveData)));
					}			
					return _currentState;
				}
			}

			/// <summary>
			/// A negative index means the currently selected level. The four fixed indices are the
			/// tutorial levels.
			/// </summary>
			public static bool IsTutorLevel(int index = -1)
			{
				if(index < 0)
				{
					index = SelectedLevel;
				}

				return index == 0 || index == 5 || index == 15 || index == 30;
			}

			public static void SetTutorQuestCompleted()
			{
				ObscuredPrefs.SetBool("TutorQuest", true);
			}			
			
			public static bool IsTutorQuestCompleted()
			{
				return ObscuredPrefs.GetBool("TutorQuest", false);
			}

			/// <summary>
			/// Scans the range's levels from LevelFrom up to, but not including, LevelTo. It is
			/// true only when every level in that range has exactly 3 stars.
			/// </summary>
			public static bool IsTothemCompleted(TothemType tothem)
			{
				var range = LevelRange.FromTothem(tothem);
				var levels = GetLevels();
				for(int i = range.LevelFrom; i < range.LevelTo; i++)
				{
					if(levels[i] != 3)
					{
						return false;
					}
				}

				return true;
			}

			/// <summary>
			/// GetFirstNotComplitedLevel returns the index of the first level with zero stars, or
			/// the last index (444) when every level has stars. That index is returned as the
			/// count.
			/// </summary>
			public static int GetPassedLevelsCount()
			{
				var startLevel = GetFirstNotComplitedLevel();
				if(startLevel == -1)
				{
					startLevel = 444;
				}
				return startLevel;
			}

			public static void SetStartDate()
			{
				if(ObscuredPrefs.HasKey("StartDate"))
				{
					return;
				}

				ObscuredPrefs.SetLong("StartDate", DateTime.Now.Ticks);
				ObscuredPrefs.Save();
			}

			/// <summary>
			/// Reads 0 ticks, which is DateTime.MinValue, until SetStartDate has stored a value.
			/// </summary>
			public static DateTime StartGameDate
			{
				get { return new DateTime(ObscuredPrefs.GetLong("StartDate")); }
			}
					
			static string GetCurrentStateLabel()
			{
				return "CurrentState";
			}

			/// <summary>
			/// With force set, the seed is ignored and the save is always deleted. Clearing
			/// _currentState makes the next CurrentState read check storage again.
			/// </summary>
			public static void RemoveCurrentState(int levelSeed, bool force = false)
			{
				// Without force the save is only dropped when it belongs to the given seed, so a
				// finished level cannot erase another level's game in progress.
				if(!force)
				{
					if(CurrentState == null)
					{
						return;
					}
					if(CurrentState.LevelSeed != levelSeed)
					{
						return;
					}
				}

				_currentState = null;
				ObscuredPrefs.DeleteKey(GetCurrentStateLabel());
				ObscuredPrefs.Save();
			}

			/// <summary>
			/// The cached _currentState is left as it is here. A value written after a removal is
			/// picked up by the next CurrentState read.
			/// </summary>
			public static void SaveCurrentState(Assets.Game.Contracts.SaveInfo info)
			{
				var properties = new SaveProperties();
				info.Serialize(properties);
				var builder = new StringBuilder();
				properties.WriteValuesToString(builder);
				ObscuredPrefs.SetString(GetCurrentStateLabel(), builder.ToString());
				ObscuredPrefs.Save();
			}

			/// <summary>
			/// Order matters here. The forced removal clears the cached save, so the saves written
			/// afterwards become visible through CurrentState. All saves share one key, so with
			/// several selections or saves the last one wins.
			/// </summary>
			public static void SetInfo(Assets.Game.Contracts.CloudSaveInfo info)
			{
				SetLevels(info.Candies);				
				ObscuredPrefs.SetBool("IsPaid_" + WorldTypes.Candies.ToString(), info.Paids.Contains((byte)WorldTypes.Candies));
				RemoveCurrentState(0, true);
				ObscuredPrefs.Save();

				foreach(var item in info.Selected)
				{
					SetSelectedLevel(item.SelectedLevel);
				}

				foreach(var save in info.Saves)
				{
					SaveCurrentState(save);
				}
			}

			/// <summary>
			/// Only the Candies world is written, so Selected gets one entry, plus the current save
			/// if one exists.
			/// </summary>
			public static void FillInfo(Assets.Game.Contracts.CloudSaveInfo info)
			{
				info.Candies = GetLevels();

				var worlds = new List<WorldTypes>();
				worlds.Add(WorldTypes.Candies);                

				info.Saves.Clear();
				info.Selected.Clear();
				var paids = new List<byte>();

				foreach(var item in worlds)
				{
					paids.Add((byte) item);
					
					info.Selected.Add(new Assets.Game.Contracts.SelectedInfo()
					{
						SelectedWorld = (byte) WorldTypes.Candies,
						SelectedLevel = (ushort) SelectedLevel
					});

					if(CurrentState != null)
					{
						info.Saves.Add(CurrentState);
					}
				}
				info.Paids = paids.ToArray();
			}

			public static bool AllStarsComplete(TothemType tothem)
			{
				var range = LevelRange.FromTothem(tothem);
				var levels = GetLevels();
				for(int i = range.LevelFrom; i < range.LevelTo; i++)
				{
					if(levels[i] != 3)
					{
						return false;
					}
				}

				return true;
			}

			public static byte GetStars(int levelIndex)
			{
				return GetLevels()[levelIndex];
			}

			public static int GetAllStarsCount()
			{
				int result = 0;
				var stars = GetLevels();
				foreach(var star in stars)
				{
					result += star;
				}
				
				return result;
			}

			/// <summary>
			/// The extra arguments give the fill value and the length used when nothing is stored.
			/// A stored array of any other length is padded with zeros or truncated to LevelCount
			/// and written back. Callers therefore always get 445 entries.
			/// </summary>
			public static byte[] GetLevels()
			{
				var stars = ObscuredPrefs.GetByteArray(GameConstants.Prefs.GetLevelsName(), 0, LevelCount);

				if(stars.Length != LevelCount)
				{
					byte[] resized = new byte[LevelCount];
					Array.Copy(stars, resized, Math.Min(stars.Length, resized.Length));
					stars = resized;
					SetLevels(stars);
				}
				
				return stars;
			}

			public static void SetLevels(byte[] bytes)
			{				
				ObscuredPrefs.SetByteArray(GameConstants.Prefs.GetLevelsName(), bytes);
				ObscuredPrefs.Save();
			}

			/// <summary>
			/// Read-modify-write of the whole array. The index must be in the range 0 to 444.
			/// </summary>
			public static void SetLevelStars(int levelIndex, byte stars)
			{
				var bytes = GetLevels();
				bytes[levelIndex] = stars;
				ObscuredPrefs.SetByteArray(GameConstants.Prefs.GetLevelsName(), bytes);
				ObscuredPrefs.Save();			
			}

			public static bool IsGameEnd()
			{
				int index;
				return !TryGetNotComplitedLevel(out index);
			}

			/// <summary>
			/// Same scan as GetFirstNotComplitedLevel. When every level has stars, it reports the
			/// last index and returns false, which IsGameEnd treats as the end of the game.
			/// </summary>
			public static bool TryGetNotComplitedLevel(out int levelIndex)
			{
				var levels = GetLevels();
				for(int i = 0; i < levels.Length; i++)
				{
					if(levels[i] == 0)
					{
						levelIndex = i;
						return true;
					}
				}

				levelIndex = levels.Length - 1;
				return false;
			}

			public static int GetFirstNotComplitedLevel()
			{
				var levels = GetLevels();
				for(int i = 0; i < levels.Length; i++)
				{
					if(levels[i] == 0)
					{
						return i;
					}
				}
				
				return levels.Length - 1;
			}

			/// <summary>
			/// levelNumber is 1-based here. For example, with stars on indices 0 to 2, the first
			/// level without stars is index 3. Level 2 is then complete (3 − 2 &gt; 0), but level 3
			/// is not (3 − 3 = 0).
			/// </summary>
			public static bool IsLevelComplete(int levelNumber)
			{
				return GetLevels()[levelNumber - 1] > 0 && GetFirstNotComplitedLevel() - levelNumber > 0;
			}

			/// <summary>
			/// With the first level without stars at index 3, level numbers 1 to 3 count as opened
			/// and level 4 does not. Level 1 is always open.
			/// </summary>
			public static bool IsLevelOpened(int levelNumber)
			{
				return levelNumber == 1 || GetFirstNotComplitedLevel() - levelNumber >= 0;
			}

			public static bool SetSelectedLevel(int selectedLevel)
			{				
				_selectedLevel = selectedLevel;
				ObscuredPrefs.SetInt(GameConstants.Prefs.GetSelectedLevelName(), _selectedLevel);
				ObscuredPrefs.Save();
				return true;
			}
		}

		public static class Quest
		{
			public const string OnQuestChangedEventLabel = "OnQuestChangedEvent";
			/// <summary>
			/// Shared live quest list. It is filled by LoadOrCreateQuests, and CheckEvent walks it.
			/// </summary>
			public static List<QuestBase> Quests = new List<QuestBase>();

			public static void OnTutorQuestComplete()
			{				
				CheckEvent<TutorQuest>(p =>
				{
					p.SetTutorQuestComplete();
				});
			}

			public static void OnFacebookInvited(int invitedCount)
			{
				CheckEvent<FaceBookInviteFriendQuest>(p =>
				{
					p.OnFriendInvited(invitedCount);
				});
			}

			public static void OnFacebookWallWrited()
			{
				CheckEvent<FaceBookWriteResultToWallQuest>(p =>
				{
					p.OnPostWrited();
				});
			}

			public static void OnFacebookRegistrated()
			{
				CheckEvent<FaceBookRegistrateQuest>(p =>
				{
					p.OnRegistrationStateChanged();
				});
			}

			public static void OnPurposeChanged(QuestPurposeType type, int count)
			{
				CheckEvent<PurposeQuestOfTheDay>(p =>
				{
					p.OnPurposeChanged(type, count);
				});
			}

			public static void OnBonusLevelCompleted()
			{
				CheckEvent<LevelOfTheDayQuest>(p =>
				{
					p.OnBonusLevelCompleted();
				});
			}

			/// <summary>
			/// One level end feeds three handlers: the range quest, and the daily purpose quest
			/// twice, once with a level count of 1 and once with the stars earned.
			/// </summary>
			public static void OnLevelCompleted(int starsCount)
			{
				CheckEvent<RangeLevelCompleteQuest>(p =>
				{
					p.OnLevelEnded();
				});
				CheckEvent<PurposeQuestOfTheDay>(p =>
				{
					p.OnPurposeChanged(QuestPurposeType.Levels, 1);
				});
				CheckEvent<PurposeQuestOfTheDay>(p =>
				{
					p.OnPurposeChanged(QuestPurposeType.Stars, starsCount);
				});
			}

			/// <summary>
			/// The quest icon is refreshed only when a GameFrame instance exists.
			/// </summary>
			public static void OnQuestCompleted()
			{
				CheckEvent<QuestCompleteQuest>(p =>
				{
					p.OnQuestCompleted(1);
				});

				if(GameFrame.Instanse != null)
				{
					GameFrame.Instanse.RefreshQuestIcon();
				}
			}

			public static void OnRouletWin(RewardType type)
			{
				CheckEvent<RouletQuest>(p =>
				{
					p.OnRouletRewarded(type);
				});
			}

			public static bool HasRewardedQuests
			{
				get
				{
					return Quests.Exists(p => p.IsCompleted());
				}
			}

			public static bool IsFacebookRegistrated()
			{
				return ObscuredPrefs.GetBool("FacebookRegistrated", false);
			}

			/// <summary>
			/// Init runs when no SPFacebook instance exists yet or the existing one has not been
			/// initialized.
			/// </summary>
			public static void FacebookInit()
			{				
				if(!SPFacebook.HasInstance || !SPFacebook.instance.IsInited)
				{
					SPFacebook.instance.Init();
				}			
			}

			/// <summary>
			/// Any QuestType without a case here throws. LoadOrCreateQuests asks for every type
			/// below QuestType.Max, so each of those types needs a case.
			/// </summary>
			public static QuestBase CreateFromType(QuestType type)
			{
				QuestBase result;
				switch(type)
				{
					case QuestType.FaceBookInviteFriend:
						result = new FaceBookInviteFriendQuest();
						break;
					case QuestType.FaceBookRegistrate:
						result = new FaceBookRegistrateQuest();
						break;
					case QuestType.FaceBookWriteResultToWall:
						result = new FaceBookWriteResultToWallQuest();
						break;
					case QuestType.LevelOfTheDay:
						result = new LevelOfTheDayQuest();
						break;
					case QuestType.PurposeQuestOfTheDay:
						result = new PurposeQuestOfTheDay();
						break;
					case QuestType.QuestCompleted:
						result = new QuestCompleteQuest();
						break;
					case QuestType.RangeLevelComplete:
						result = new RangeLevelCompleteQuest();
						break;
					case QuestType.Tutor:
						result = new TutorQuest();
						break;
					case QuestType.RateUs:
						result = new RateUsQuest();
						break;
					default:
						throw new NotSupportedException();
				}
				result.Type = type;
				return result;
			}

			/// <summary>
			/// When nothing is stored under "quest_" plus the type name, the freshly created quest
			/// is returned without deserializing.
			/// </summary>
			public static QuestBase Read(QuestType type)
			{
				var result = CreateFromType(type);
				string data = ObscuredPrefs.GetString("quest_" + type);
				if(string.IsNullOrEmpty(data))
				{
					return result;
				}
				var properties = SaveProperties.ReadValuesFromString(new StringReader(data));
				result.Deserialize(properties);
				return result;
			}

			public static void Save(QuestBase quest)
			{
				var properties = new SaveProperties();
				quest.Serialize(properties);
				var builder = new StringBuilder();
				properties.WriteValuesToString(builder);
				ObscuredPrefs.SetString("quest_" + quest.Type, builder.ToString());
				ObscuredPrefs.Save();
			}

			/// <summary>
			/// Replaces the live list, and announces the change only when at least one quest was
			/// newly created.
			/// </summary>
			public static void LoadOrCreateQuests()
			{
				bool hasNewQuest;
				var quests = LoadOrCreateQuests(out hasNewQuest);
				Quests.Clear();
				Quests.AddRange(quests);
				if(hasNewQuest)
				{
					FrameBase.FireEvent(OnQuestChangedEventLabel);
				}
			}

			/// <summary>
			/// Clears the live list, writes the cloud quests to prefs, then rebuilds the list from
			/// storage, so the stored values are what get loaded.
			/// </summary>
			public static void SetInfo(Assets.Game.Contracts.CloudSaveInfo info)
			{
				Quests.Clear();
				
				foreach(var item in info.Quests)
				{
					Save(item);
				}
				LoadOrCreateQuests();
			}

			public static void FillInfo(Assets.Game.Contracts.CloudSaveInfo info)
			{
				info.Quests.Clear();
				bool hasNew;
				info.Quests.AddRange(LoadOrCreateQuests(out hasNew));
			}

			/// <summary>
			/// A quest still in the Empty state is started only if IsCreatable allows it. It is
			/// then initialized, marked Accepted and saved at once, so it is not created again next
			/// time. RateUsQuest is moved to the front of the list.
			/// </summary>
			public static List<QuestBase> LoadOrCreateQuests(out bool hasNewQuest)
			{
				hasNewQuest = false;
				var resultQuests = new List<QuestBase>();
				// Tries every quest type below QuestType.Max, one per case in CreateFromType.
				for(int i = 0; i < (int)QuestType.Max; i++)
				{
					var type = (QuestType)i;
					var quest = Read(type);
					if(quest.State == QuestState.Empty)
					{
						if(!quest.IsCreatable())
						{
							continue;
						}

						quest.Initialize();						
						quest.State = QuestState.Accepted;
						Save(quest);
						hasNewQuest = true;
					}
					
					if(quest is RateUsQuest)
					{						
						resultQuests.Insert(0, quest);						
					}
					else
					{
						resultQuests.Add(quest);
					}						
				}
				
				return resultQuests;
			}

			/// <summary>
			/// Only the first quest of type T in the list is considered. The loop breaks even if
			/// that quest is already completed, so later quests of the same type never receive the
			/// event. The change event fires only when this call completes the quest.
			/// </summary>
			static void CheckEvent<T>(Action<T> action) where T : QuestBase
			{
				foreach(var item in Quests)
				{
					if(item is T)
					{
						if(!item.IsCompleted())
						{
							action(item as T);
							Save(item);

							if(item.IsCompleted())
							{
								FrameBase.FireEvent(OnQuestChangedEventLabel);
							}
						}
						break;
					}					
				}
			}
		}

		public static class User
		{
			public const string MaxHeartsLabel = "MaxHearts";
			const string HeartDecreaseTimeLabel = "HeartDecreaseTime";						


			public static void UpdatePrevAdsShowTime()
			{
				ObscuredPrefs.SetLong("PrevAdsShowTime", DateTime.Now.Ticks);
			}

			/// <summary>
			/// If no time has been stored yet, the current time is stored and returned.
			/// </summary>
			public static DateTime GetPrevAdsShowTime()
			{
				var result = ObscuredPrefs.GetLong("PrevAdsShowTime", -1);
				
				if(result == -1)
				{
					UpdatePrevAdsShowTime();
					result = ObscuredPrefs.GetLong("PrevAdsShowTime", -1);
				}

				return new DateTime(result);
			}
			
			public static int GetFbInviteCount()
			{
				return ObscuredPrefs.GetInt("InviteCount", 0);
			}

			public static void AppendFbInviteCount(int inviteCount)
			{
				ObscuredPrefs.SetInt("InviteCount", GetFbInviteCount() + inviteCount);
				ObscuredPrefs.Save();
			}

			public static void ChangeCurrentLanguage(SystemLanguage lang)
			{
				ObscuredPrefs.SetString("Language", lang.ToString());
				ObscuredPrefs.Save();
			}

			/// <summary>
			/// Without a stored choice, Russian is used when the system language is Russian, and
			/// English otherwise.
			/// </summary>
			public static SystemLanguage GetCurrentLanguage()
			{
				var result = ObscuredPrefs.GetString("Language");
				if(string.IsNullOrEmpty(result))
				{
					if(Application.systemLanguage == SystemLanguage.Russian)
					{
						result = SystemLanguage.Russian.ToString();
					}
					else
					{
						result = SystemLanguage.English.ToString();
					}
				}
				return (SystemLanguage) Enum.Parse(typeof(SystemLanguage), result);
			}

			public static DateTime GetLastHeartDecreaseTime()
			{
				return new DateTime(ObscuredPrefs.GetLong(HeartDecreaseTimeLabel));
			}

			public static bool IsDisabledAds
			{
				get { return ObscuredPrefs.GetBool("DisableAds", false); }
			}

			/// <summary>
			/// Each purchase is applied at most once, tracked by its own flag. Five hearts raise
			/// the stored maximum by 5 and then fill hearts to the new maximum. For example, a
			/// maximum of 3 becomes 8 and hearts are set to 8. Reads of the maximum are still
			/// capped at 20.
			/// </summary>
			public static void CheckPurchase(PurchaseType purchase)
			{
				var label = "Purchase_" + purchase.ToString();
				if(ObscuredPrefs.GetBool(label))
				{
					return;
				}

				if(purchase == PurchaseType.buy100coins)
				{
					AppendValue(RewardType.Coins, 100, false);
					ObscuredPrefs.SetBool(label, true);
					ObscuredPrefs.Save();
				}
				else if(purchase == PurchaseType.buyfivehearts)
				{
					ObscuredPrefs.SetInt(MaxHeartsLabel, GetMaxHearts() + 5);
					SetReward(RewardType.Hearts, GetMaxHearts(), false);
					ObscuredPrefs.SetBool(label, true);
					ObscuredPrefs.Save();
				}
				else if(purchase == PurchaseType.disableads)
				{					
					ObscuredPrefs.SetBool("DisableAds", true);
					ObscuredPrefs.SetBool(label, true);
					ObscuredPrefs.Save();
				}
			}

			public static void FillInfo(Assets.Game.Contracts.CloudSaveInfo info)
			{
				info.MaxHearts = GetMaxHearts();
				info.Hearts = (byte)GetValue(RewardType.Hearts);
				info.Rewards.Clear();
				info.Rewards.Add(new Reward(RewardType.Coins, GetValue(RewardType.Coins)));
				info.Rewards.Add(new Reward(RewardType.HealthPotion, GetValue(RewardType.HealthPotion)));
				info.Rewards.Add(new Reward(RewardType.Hint, GetValue(RewardType.Hint)));
				info.Rewards.Add(new Reward(RewardType.Undo, GetValue(RewardType.Undo)));
			}

			public static void SetInfo(Assets.Game.Contracts.CloudSaveInfo info)
			{
				ObscuredPrefs.SetInt(MaxHeartsLabel, info.MaxHearts);
				SetReward(RewardType.Hearts, info.Hearts, false);
				foreach(var item in info.Rewards)
				{
					SetReward(item.Type, item.Count, false);
				}
				ObscuredPrefs.Save();
			}

			/// <summary>
			/// Adds the maximum and lets AppendValue clamp the result, which fills hearts to full.
			/// When hearts are already full, nothing is written.
			/// </summary>
			public static void SetMaxHearts()
			{
				AppendValue(RewardType.Hearts, GetMaxHearts(), true);
			}

			/// <summary>
			/// Defaults to 3 when nothing is stored. Stored values above 20 read back as 20.
			/// </summary>
			public static byte GetMaxHearts()
			{
				var value = ObscuredPrefs.GetInt(MaxHeartsLabel, 3);
				return (byte) Math.Min(value, 20);
			}

			public static bool IsCoinsEnough(int amount)
			{
				return GetValue(RewardType.Coins) >= amount;
			}

			/// <summary>
			/// Hearts that were never stored read as full, not as zero.
			/// </summary>
			public static int GetValue(RewardType type)
			{
				if(type == RewardType.Hearts)
				{
					return ObscuredPrefs.GetInt(type.ToString(), GetMaxHearts());
				}
				
				return ObscuredPrefs.GetInt(type.ToString(), 0);				
			}

			public static void SetReward(RewardType type, int count, bool savePrefs = true)
			{			
				ObscuredPrefs.SetInt(type.ToString(), count);
				if(savePrefs)
				{
					ObscuredPrefs.Save();
				}
				// Refreshes every counter display after any write.
				CountScript.RefreshAll();
			}

			/// <summary>
			/// Returns true once a potion is spent, even when hearts were already full and the 3
			/// extra were clamped away.
			/// </summary>
			public static bool UseHealthPotion()
			{
				int count = GetValue(RewardType.HealthPotion);
				if(count <= 0)
				{
					return false;
				}

				AppendValue(RewardType.HealthPotion, -1, false);
				AppendValue(RewardType.Hearts, 3, true);
				return true;
			}

			/// <summary>
			/// Coins are deducted first, and the call fails if that would go below zero. If adding
			/// the item changes nothing, for example because it is already at its cap, the price is
			/// refunded and the call reports failure.
			/// </summary>
			public static bool BuyValue(RewardType type, int count, int price, bool savePrefs = true)
			{
				if(!AppendValue(RewardType.Coins, Math.Abs(price) * -1, false))
				{					
					return false;
				}
				
				if(!AppendValue(type, count, false))				
				{
					AppendValue(RewardType.Coins, Math.Abs(price), false);
					return false;
				}

				if(savePrefs)
				{
					ObscuredPrefs.Save();
				}
				GooglePlayAnalitics.BuyResources(type, count);

				return true;
			}

			/// <summary>
			/// A result below zero is rejected without any write. Otherwise the value is clamped:
			/// potions, hints and undos to 999, hearts to the maximum, and everything to at least
			/// 0. A return of false also means the value did not change. For example, 998 hints
			/// plus 5 becomes 999 and returns true, while 999 plus 1 returns false.
			/// </summary>
			public static bool AppendValue(RewardType type, int count, bool savePrefs = true)
			{
				int old = GetValue(type);
				int newValue = old + count;

				if(newValue < 0)
				{
					return false;
				}

				if(type == RewardType.Coins && count > 0)
				{
					// Coin gains are reported to the daily purpose quest before the clamp. Coins
					// have no upper cap, so the gain is always stored.
					GamePrefs.Quest.OnPurposeChanged(QuestPurposeType.Coins, count);
				}
				switch(type)
				{
					case RewardType.Coins:
						if(count > 0)
						{
							AudioHelper.PlayMoney();
						}
						break;
					case RewardType.HealthPotion:
						newValue = Math.Min(999, newValue);
						break;
					case RewardType.Hint:
						newValue = Math.Min(999, newValue);
						break;
					case RewardType.Undo:
						newValue = Math.Min(999, newValue);
						break;
					case RewardType.Hearts:
						newValue = Math.Min(GetMaxHearts(), newValue);
						if(count < 0)
						{
							// Any loss of hearts records the time of the decrease, which
							// GetLastHeartDecreaseTime reads back.
							ObscuredPrefs.SetLong(HeartDecreaseTimeLabel, DateTime.Now.Ticks);
						}
						break;
				}
				
				newValue = Math.Max(0, newValue);
				if(old == newValue)
				{
					return false;
				}

				SetReward(type, newValue);
				return true;
			}            
		}
	}
}
