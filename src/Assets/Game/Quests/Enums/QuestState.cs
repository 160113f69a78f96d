namespace Assets.Game.Quests.Enums
{
    public enum QuestState : byte
    {
        /// <summary>
        /// Empty is zero, so a default QuestState reads as Empty.
        /// </summary>
        Empty = 0,
        Completed = 2,
        Accepted = 1
    }
}
