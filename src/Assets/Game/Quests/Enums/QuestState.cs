namespace Assets.Game.Quests.Enums
{
    public enum QuestState : byte
    {
        /// <summary>
        /// Completed is zero, so a default QuestState reads as Completed.
        /// </summary>
        Completed = 0,
        Accepted = 1
    }
}
