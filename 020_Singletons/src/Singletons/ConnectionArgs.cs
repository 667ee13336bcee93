using System;

namespace Singletons
{
    /// <summary>
    /// ConnectionEventArgs
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are stored exactly as passed in and cannot be changed afterwards. Either may
        /// be null.
        /// </summary>
        private readonly System.IO.Stream _stream;
        private readonly SecureConnectionBase _handler;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="handler"></param>
        public ConnectionEventArgs(System.IO.Stream stream, SecureConnectionBase handler)
        {
            _stream = stream;
            _handler = handler;
        }

        /// <summary>
        /// Gets the stream of the connection.
        /// </summary>
        /// <value>The stream of the connection.</value>
        public System.IO.Stream Stream { get { return _stream; } }

        /// <summary>
        /// Gets the handler of the connection.
        /// </summary>
        /// <value>The handler of the connection.</value>
        public SecureConnectionBase ConnectionHandler { get { return _handler; } }
    }

    /// <summary>
    /// Describes an error raised by a connection
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Exception is null when the error was raised through the message-only OnError overload.
        /// </summary>
        private readonly string _message;
        private readonly Exception _exception;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        public ErrorEventArgs(string message, Exception exception)
        {
            _message = message;
            _exception = exception;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get { return _message; } }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>The exception.</value>
        public Exception Exception { get { return _exception; } }
    }
}
