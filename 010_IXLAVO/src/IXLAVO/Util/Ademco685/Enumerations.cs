using System.Linq;

namespace IXLAVO.Util.Ademco685
{
    /// <summary>
    /// Ademco685 API send message results
    /// </summary>
    public enum ESendResult
    {
        /// <summary>
        /// Only this result removes the message from the transmit queue.
        /// </summary>
        Ack,        //GOOD - ACK received from panel
        /// <summary>
        /// Nak and Timeout leave the message queued and add to the retry count that triggers a
        /// transport restart.
        /// </summary>
        Nak,        //BAD - NAK received from panel (we'll attempt to requeue the message but limit it to 3 attempts  (Communications of Timeout errors)
        Timeout
    }

    /// <summary>
    /// Ademco685 API state enumeration
    /// </summary>
    public enum EASConnectionState
    {
        /// <summary>
        /// States of the panel link, from stopped through connecting and errors to a working link.
        /// </summary>
        Stopped,
        Connecting,     //Attempting to connect to the serial port
        SerialPortError,//Failed to open the serial port or the port dropped
        Timeout,        //Panel is not responding to messages we've sent.
        MessageNak,     //Panel received our message but had an error with the message given
        SerialOK        //Serial port and panel are operational
    }
}
