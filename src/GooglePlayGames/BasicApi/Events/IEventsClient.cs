/*
 * Declares event visibility and the events client. The two fetch calls are asynchronous: each
 * reads from the cache or the network according to DataSource and hands a ResponseStatus plus the
 * result to a callback. IncrementEvent takes no callback, so its outcome never reaches the caller,
 * and its uint step count rules out negative increments at compile time. EventVisibility has no
 * zero member, so its default value matches neither Hidden nor Revealed.
 */
using System;
using System.Collections.Generic;



namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// The visibility state of an event.This controls whether players will see this event
    /// in external UIs that show events (So you can have secret events that your game
    /// will dole out as the player does something in the game, and if we add this event
    /// to an in-game events-viewing UI, we will not show an event to the player unless
    /// and until you change its visibility to Revealed).
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        ///  The event is hidden and normally will not be shown to players.
        /// </summary>
        Hidden = 0x1,

        /// <summary>
        ///  The event is revealed and normally WILL be shown to players.
        /// </summary>
        Revealed = 0x2
    };

    /// <summary>
    /// A client for the Events API.
    /// </summary>
    public interface IEventsClient
    {
  
        /// <summary>
        /// Delivers every event at once as a list with one shared status; pass ReadNetworkOnly to
        /// bypass cached data.
        /// </summary>
        void FetchAllEvents(DataSource source,
                            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches a single event by its ID.
        /// </summary>
        /// <param name="source">Whether to read from the cache or from the network.</param>
        /// <param name="eventId">The ID of the event to fetch.</param>
        /// <param name="callback">Called with the response status and the event.</param>
        void FetchEvent(DataSource source, string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increment an event a certain number of times. 
        /// </summary>
        /// <param name="eventId">The ID of the event to increment.</param>
        /// <param name="stepsToIncrement">The amount to increment the event.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
