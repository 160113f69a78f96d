/*
 * Quest kinds 0 to 8; Max is RateUs + 1 = 9, one past the last, so it equals the number of kinds.
 */
namespace Assets.Game.Quests.Enums
{
    public enum QuestType : byte
    {
        Tutor = 0,
        FaceBookInviteFriend = 1,
        FaceBookRegistrate = 2,
        FaceBookWriteResultToWall = 3,
        LevelOfTheDay = 4,
        PurposeQuestOfTheDay = 5,
        QuestCompleted = 6,
        RangeLevelComplete = 7,
        RateUs = 8,
        Max = RateUs + 1
    }
}
