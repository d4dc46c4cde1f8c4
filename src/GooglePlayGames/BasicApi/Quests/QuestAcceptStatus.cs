namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Success is 0 and errors are positive, the reverse of SavedGameRequestStatus, so compare with
    /// Success by name rather than by sign. Only InternalError is marked retriable.
    /// QuestNoLongerAvailable can still come back for a quest that looked open.
    /// </summary>
    public enum QuestAcceptStatus
    {
        /// <summary>
        /// The quest was accepted.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The inputs to the acceptQuest API were malformed. For example, no quest id was
        /// specified.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// An error occurred within the call to the quest, such as attempting
        /// to access data while not logged in. This error is considered
        /// retriable.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// The call to acceptQuest was not authorized.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// The call to acceptQuest timed out.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The quest is no longer accepting new players. This corresponds to quests 
        /// that have passed their registration deadline.  Even thought a quest
        /// 
        /// may be accepting players, acceptQuest may still fail if the quest is
        /// no longer accepting players by the time the request is made.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// The quest could not be accepted because the start time has not yet
        /// been reached.
        /// </summary>
        QuestNotStarted = 6,
    }
}
