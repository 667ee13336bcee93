using System;
using System.Collections.Generic;
using System.Net;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>
    /// The state the RequestHandler2 pieces use: one handler per request of the xml web service
    /// (WebServiceListener.OnGetContext builds it and calls HandleRequest2).
    /// </summary>
    internal partial class RequestHandler2
    {
        private readonly HttpListenerContext context;
        private readonly HttpListenerRequest request;
        private readonly HttpListenerResponse response;
        private readonly DatabaseManager serverConnection;
        private readonly XMLWebServiceServiceSettings serviceSettings;
        /// <summary>The listener's licence messages, listed by the Info answer.</summary>
        private readonly List<string> pathSegments;
        private Operator currentOperator;
        /// <summary>This request's cache of predefined filters.</summary>
        private OperatorSession2 filterCache;
        private AutoLog autoLog;

        public RequestHandler2(HttpListenerContext context, DatabaseManager databaseManager, List<string> licenceMessages, XMLWebServiceServiceSettings settings)
        {
            this.context = context;
            request = context.Request;
            response = context.Response;
            serverConnection = databaseManager;
            pathSegments = licenceMessages;
            serviceSettings = settings;
        }

        /// <summary>Basic sign-in: the listener asks for Basic credentials (basic and ssl).</summary>
        private bool UsesBasicSignIn => serviceSettings.SecurityType == SecurityTypeOpt.Basic || serviceSettings.SecurityType == SecurityTypeOpt.HTTPS;

        /// <summary>Digest sign-in: the caller comes as a Windows identity.</summary>
        private bool UsesDigestSignIn => serviceSettings.SecurityType == SecurityTypeOpt.Digest;

        /// <summary>
        /// Signs the caller in when the service uses security, then answers: POST saves a posted
        /// record or runs an xml control/query, DELETE acts on one record, anything else reads.
        /// </summary>
        internal void HandleRequest2()
        {
            using (autoLog = new AutoLog(LogLevel.Debug, "{0} {1}", request.HttpMethod, request.RawUrl))
            {
                try
                {
                    filterCache = new OperatorSession2();
                    if (serviceSettings.UseSecurity && !TryAuthenticate(out currentOperator))
                        return;
                    if (request.HttpMethod == "POST")
                        ProcessRequest();
                    else if (request.HttpMethod == "DELETE")
                        HandleRequest();
                    else
                        ProcessReadRequest();
                }
                catch (Exception e)
                {
                    SendError(e.Message);
                }
            }
        }
    }
}
