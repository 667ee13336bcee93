/*
 * Parses a listener request's path once, at construction, into its non-empty segments. It then
 * answers lookups by index or for the last segment, and keeps the request and its URL alongside.
 */
using System;
using System.Linq;
using System.Net;

namespace IXLAVO.Integration.Util
{
    public class ListenerURLInfo
    {
        string[] m_urlSegments = null;

        public ListenerURLInfo(
            HttpListenerRequest request)
        {
            URL = request.Url;
            Request = request;

            // AbsolutePath holds no query string. With RemoveEmptyEntries, "/api/v1/users/" gives
            // ["api", "v1", "users"].
            m_urlSegments = Request.Url.AbsolutePath.Split(new Char[] { '/', '?' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Returns null for an index at or past the end of the segments.
        /// </summary>
        public string UrlSegment(int index)
        {
            if (index >= m_urlSegments.Length)
            {
                return null;
            }

            return m_urlSegments[index];
        }

        public string LastSegment()
        {
            // For a root path such as "/" there are no segments, and Last throws.
            return m_urlSegments.Last();
        }



        private Uri m_url = null;
        public Uri URL
        {
            get { return m_url; }
            set { m_url = value; }
        }

        private HttpListenerRequest m_request = null;
        public HttpListenerRequest Request
        {
            get { return m_request; }
            set { m_request = value; }
        }


    }
}
