namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Values rise from 1 to 4 through the milestone's life, and Claimed is terminal. The default 0
    /// names no state.
    /// </summary>
    public enum MilestoneState
    {
        /// <summary>
        /// Milestone has not been started.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// This corresponds to the IN_PROGRESS state. 
        /// The milestone has been started, but not yet completed.
        /// </summary>
        NotCompleted = 2,

        /// <summary>
        /// The milestone has been completed, but has not yet been claimed.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary>
        /// The milestone has been claimed and is considered
        /// a terminal state
        /// </summary>
        Claimed = 4,
    }
}
