namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Codes 0 to 4 mean the same as in QuestAcceptStatus, but 5 and 6 differ, so compare across
    /// the two enums only up to Timeout. NotAuthorized usually means the quest was never accepted.
    /// </summary>
    public enum QuestClaimMilestoneStatus
    {
        /// <summary>
        /// The milestone was claimed.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The inputs to the claimMilestone API were malformed.
        /// For example, no milestone id was specified.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// An error occurred within the call to the quest, such as attempting
        /// to access data while not logged in. This error is considered
        /// retriable.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// The call to claimMilestone was not authorized.  This is
        /// typically caused by trying to complete a milestone for
        /// a quest that was not accepted.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// The call to claimMilestone timed out.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The milestone has already been claimed.
        /// </summary>
        MilestoneAlreadyClaimed = 5,

        /// <summary>
        /// The milestone was not claimed because the quest has expired.
        /// </summary>
        MilestoneClaimFailed = 6,
    }
}
