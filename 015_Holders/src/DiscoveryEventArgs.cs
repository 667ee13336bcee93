/*
 * Carries data for controller discovery. One argument type reports a found controller's network
 * address with its basic info, another reports progress as completed out of total with an optional
 * description, and an exception wraps a failed web request together with its response text. Values
 * are set through constructors, and only the progress description can change afterwards.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using IntegritiControllerServer.ControllerDiscovery;

namespace Holders
{
    public sealed class ControllerFoundEventArgs : EventArgs
    {
        
        public ControllerFoundEventArgs(IPAddress address, IntegritiControllerBasicInfo info)
        {
            IPAddress = address;
            PanelInfo = info;
        }

        public IPAddress IPAddress
        {
            get { return ipAddress; }
            private set { ipAddress = value; }
        }

        public IntegritiControllerBasicInfo PanelInfo
        {
            get { return panelInfo; }
            private set { panelInfo = value; }
        }

        private IPAddress ipAddress;

        private IntegritiControllerBasicInfo panelInfo;
    }
    public sealed class ProgressEventArgs : EventArgs
    {
        
        /// <summary>
        /// Counts are stored as given with no range check, so (3, 10) reads as three of ten steps;
        /// description is null when omitted.
        /// </summary>
        public ProgressEventArgs(int completed, int total, string description = null)
        {
            Completed = completed;
            Total = total;
            Description = description;
        }

        public int Completed
        {
            get { return completed; }
            private set { completed = value; }
        }

        public int Total
        {
            get { return total; }
            private set { total = value; }
        }

        /// <summary>
        /// Unlike the counts, this has a public setter, so any holder of the instance can replace
        /// it after construction.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private int completed;

        private int total;

        private string description;
    }

    [Serializable]
    public sealed class ControllerRequestException : Exception
    {
        
        /// <summary>
        /// webException must not be null, because its Message is read to build this exception's
        /// message. It is also passed as the inner exception, so InnerException and WebException
        /// refer to the same object.
        /// </summary>
        public ControllerRequestException(WebException webException, string response) : base(webException.Message, webException)
        {
            WebException = webException;
            Response = response;
        }

        
        /// <summary>
        /// Deserialization constructor, which hands the stored data to the base Exception.
        /// </summary>
        public ControllerRequestException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public WebException WebException
        {
            get { return webException; }
            private set { webException = value; }
        }

        public string Response
        {
            get { return response; }
            private set { response = value; }
        }

        private WebException webException;

        private string response;
    }
}
