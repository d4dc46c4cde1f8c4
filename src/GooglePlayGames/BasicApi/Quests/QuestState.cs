namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Values run from 1 to 6. Completed does not mean the reward was claimed, and the default 0
    /// names no state.
    /// </summary>
    public enum QuestState
    {
        /// Quest is not yet visible to the player.
        Upcoming = 1,

        /// Quest is visible to the player, but has not been accepted.
        Open = 2,

        /// Quest has been accepted and is currently in-progress.
        Accepted = 3,

        /// Quest has been completed. It may not be reward claimed.
        Completed = 4,

        /// Quest has reached the expiration date, and is no longer available.
        Expired = 5,

        /// Quest was accepted, but failed to meet its completion criteria.
        Failed = 6
    }
}
