using System;
using System.Diagnostics.CodeAnalysis;
using IXLAVO.Skytunnel.Common.Messages;

namespace IXLAVO.Skytunnel.Client
{
    /// <summary>
    ///     Contains the Welcome Messages for the Connection.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class OnConnectionWelcomeMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Backing field for WelcomeMessage; null until a handler or the raiser assigns it.
        /// </summary>
        private IConnectionWelcomeMessage _welcomeMessage;

        /// <summary>
        /// The welcome message the server sent when the connection opened.
        /// </summary>
        public IConnectionWelcomeMessage WelcomeMessage
        {
            get => _welcomeMessage;
            set => _welcomeMessage = value;
        }
    }
}
