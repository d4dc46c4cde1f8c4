using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Every call is asynchronous. IncrementEvent returns nothing and takes no callback, so callers
    /// get no status for it. Its step count is unsigned, so events only count up. Hidden events
    /// appear only with ReadNetworkOnly.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Asynchronously retrieves all events that the player has recorded.
        /// </summary>
        /// <param name="callback">Callback invoked after the new event state
        /// has been fetched.</param>
        /// <param name="source">Source.</param>
        void FetchAllEvents(DataSource source,
                            Action<ResponseStatus, List<IEvent>> callback);


        /// <summary>
        /// Asynchronously retrieves an event that the player has recorded.
        /// </summary>
        /// <param name="callback">Callback invoked after the new event state
        /// has been fetched.</param>
        /// <param name="source">Source.</param>
        /// <param name="eventId">The id of the event to lookup.</param>
        void FetchEvent(DataSource source, string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Asynchronously increment the current step count for the specified event.
        /// </summary>
        /// <param name="eventId">The id of the event.</param>
        /// <param name="stepsToIncrement">The number of steps by which to increment
        /// the event.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
