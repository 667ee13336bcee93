namespace IXLAVO.Util.Ademco685
{
    /// <summary>
    /// Callbacks the transport makes for traffic received from the panel.
    /// </summary>
    public interface IAutoSystemHandler
    {
        /// <summary>
        /// Respond to SCheck - return true=Okay
        /// </summary>
        /// <returns></returns>
        bool OnSCheck();

        /// <summary>
        /// ACK received from panel
        /// </summary>
        void OnAck();

        /// <summary>
        /// NAK recveived from panel
        /// </summary>
        void OnNak();

        /// <summary>
        /// ACK or NAK received when no send was waiting on a reply.
        /// </summary>
        void OnAckUnsolicited();

        void OnNakUnsolicited();

        /// <summary>
        /// Called with each received byte the transport does not recognise.
        /// </summary>
        void OnUnknownChar(byte value);
    }
}
