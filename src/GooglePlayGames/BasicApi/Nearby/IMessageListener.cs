namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// A message with isReliableMessage false may miss some endpoints, so don't use it for state
    /// every peer must share. After OnRemoteEndpointDisconnected, forget that endpoint id, because
    /// sends to it fail.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a message is received from a remote endpoint
        /// </summary>
        /// <param name="remoteEndpointId">The unique identifier for the remote endpoint who sent the
        /// message.
        /// </param>
        /// <param name="data">The data in the receieved message
        /// </param>
        /// <param name="isReliableMessage">True if the data was sent reliably,
        /// (all other endpoints are guaranteed to receive the message)
        /// or false if the message is an unreliable message,
        /// (the message might not be received by all endpoints).
        /// </param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Called when a remote endpoint has disconnected.  Any attempts to send
        /// messages to the remote endpoint after this call will fail.
        /// </summary>
        /// <param name='remoteEndpointId'>The unique identifier for the disconnected endpoint
        /// </param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
