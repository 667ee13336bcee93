/*
 * Bundles an HttpListener request, its response, the parsed URL info and a flag for whether
 * sending the response was attempted, so that all of them travel as one object. Each property is a
 * plain get/set with no logic.
 */
using System.Net;

namespace IXLAVO.Integration.Util
{
    public class ListenerRequestContainer
    {
        public ListenerRequestContainer(){ }

        private HttpListenerResponse m_response = null;
        public HttpListenerResponse Response
        {
            get { return m_response; }
            set { m_response = value; }
        }

        private HttpListenerRequest m_request = null;
        public HttpListenerRequest Request
        {
            get { return m_request; }
            set { m_request = value; }
        }

        private ListenerURLInfo m_urlInfo = null;
        public ListenerURLInfo URLInfo
        {
            get { return m_urlInfo; }
            set { m_urlInfo = value; }
        }

        /// <summary>
        /// Starts false. Nothing in this class changes it; callers set it.
        /// </summary>
        private bool m_sendResponseAttempted = false;
        public bool SendResponseAttempted 
        {
            get { return m_sendResponseAttempted; }
            set { m_sendResponseAttempted = value; }
        }
    }
}
