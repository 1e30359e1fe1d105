/*
 * Declares the Nearby initialization status and two listener contracts that the Nearby client
 * calls into, one for endpoint discovery and one for messages. Discovery reports a found endpoint
 * with full details but a lost one only by ID, so a listener that needs those details on loss must
 * keep its own map from ID to EndpointDetails, filled in OnEndpointFound. Messages arrive as raw
 * bytes tagged with the sender's ID and a reliability flag.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary> The status reported when initializing the Nearby API. </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Zero means success, so default(InitializationStatus) reads as Success; set a status
        /// variable explicitly rather than relying on its default.
        /// </summary>
        Success = 0,
        VersionUpdateRequired = 1,
        InternalError = 2
    }

    /// <summary>
    /// The listener called on discovery of new endpoints.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when new endpoint found.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when discovered endpoint lost.
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// Interface for listener called on new message received.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when endpoint sent message to local endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Received data.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is reliable message.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
                               bool isReliableMessage);

        /// <summary>
        /// Called when remote endpoint disconnected.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
