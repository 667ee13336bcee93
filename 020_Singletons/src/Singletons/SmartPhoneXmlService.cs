/*
 * Runs an HTTP listener that answers smartphone clients with XML. Requests to one discovery path
 * are served anonymously with a fixed panel description. Every other request must carry Basic
 * credentials, which ParsePanel checks against the operator login to build a RequestContext.
 * HandleGet then returns paged entity lists or review pages, and HandlePost builds an action
 * object, sends it as a message and writes back the status reply. Start must run before TryStart,
 * because Start creates and configures the listener that TryStart, Reset and the request callback
 * all share with the review page cache.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.ServerCommon.Communication.SmartPhoneXMLObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.XML;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Serialization;

namespace Singletons
{
    /// <summary>
    /// Each accepted request runs on a listener callback, so the handlers share only httpListener,
    /// reviewPageCache and the base class state; everything per request travels in a
    /// RequestContext.
    /// </summary>
    public class SmartPhoneXmlService : CommunicationServiceBase
    {
        /// <summary>
        /// Assigned only in Start, so TryStart and Reset throw NullReferenceException if Start has
        /// not run first.
        /// </summary>
        HttpListener httpListener;
        private const string ServerVersion = "18.2.2";

        /// <summary>
        /// One cache serves all requests and keeps cursor state between calls (AddCursor, LoadPage,
        /// ResumePage, RemoveCursor); its cleanup runs between TryStart and Reset, and Dispose
        /// releases it.
        /// </summary>
        private ReviewPageCache reviewPageCache = new ReviewPageCache();

        public SmartPhoneXmlService()
        {

        }

        /// <summary>
        /// The `as` cast yields null when the base settings are of another type, and every member
        /// below that reads SecurityType or Port would then throw NullReferenceException.
        /// </summary>
        SmartPhoneXMLServiceSettings SmartPhoneXMLServiceSettings
        {
            get
            {
                return settings as SmartPhoneXMLServiceSettings;
            }
        }

        /// <summary>
        /// Reports no features; the license test is done separately in CheckLicense against one
        /// feature flag.
        /// </summary>
        public override FeatureType[] Features
        {
            get
            {
                return new FeatureType[] { };
            }
        }

        public override bool CheckLicense()
        {
            return LicenseManager2.Instance.HasFeature(FeatureType.SmartPhoneAppXMLInterface);
        }

        public override void Start(CommunicationServiceSettings communicationServiceSettings, DatabaseManager dbManager)
        {
            // The base call must come first, because it sets the settings that
            // SmartPhoneXMLServiceSettings casts and that the prefix choice below reads.
            base.Start(communicationServiceSettings, dbManager);

            httpListener = new HttpListener();

            // The Basic security option gets one URL prefix format and every other option, HTTPS
            // included, gets the other; both have the configured port formatted into them. The
            // listener is only configured here, and TryStart starts it.
            if (SmartPhoneXMLServiceSettings.SecurityType == SmartPhoneXMLServiceSettings.SecurityOption.Basic)
            {
                httpListener.Prefixes.Add(string.Format(ResourceStrings.FromMilliseconds(152776), SmartPhoneXMLServiceSettings.Port));
            }
            else
            {
                httpListener.Prefixes.Add(string.Format(ResourceStrings.FromMilliseconds(152819), SmartPhoneXMLServiceSettings.Port));
            }

            // HttpListener calls SelectScheme for each request before the context reaches
            // ProcessIntegritiyRequests, so the credentials ParsePanel reads come from the scheme
            // chosen there.
            httpListener.AuthenticationSchemeSelectorDelegate = SelectScheme;
        }

        public override SystemSecurityWarning GetSecurityWarning()
        {
            // A warning from the base class takes precedence and is returned unchanged.
            var warning = base.GetSecurityWarning();
            if (warning != null)
                return warning;

            List<string> problems = new List<string>();

            // Only a security type other than HTTPS adds a problem; with HTTPS the list stays
            // empty and no warning is returned.
            if (SmartPhoneXMLServiceSettings.SecurityType != SmartPhoneXMLServiceSettings.SecurityOption.HTTPS)
            {
                problems.Add(TS.Translate(ResourceStrings.FromMilliseconds(152864)));
            }

            if (!problems.Any<string>())
                return null;

            var warningReturn = new SystemSecurityWarning(WarningType.Smart_Device_Service_Security);

            warningReturn.Priority = WarningPriority.Medium;

            // The problem texts are joined with a resource separator and placed into a resource
            // format string that forms the warning details.
            warningReturn.Details = string.Format(ResourceStrings.FromMilliseconds(153126), new object[] { string.Join(ResourceStrings.FromMilliseconds(153217), problems) });

            return warningReturn;
        }

        /// <summary>
        /// Case-insensitive match on the absolute path only, so the query string does not matter.
        /// It is the same path that ServiceHttpRequest sends to HandleGetServicesXML, so only the
        /// discovery request goes through without credentials and every other request is challenged
        /// for Basic authentication.
        /// </summary>
        AuthenticationSchemes SelectScheme(HttpListenerRequest httpListenerRequest)
        {
            if (string.Compare(httpListenerRequest.Url.AbsolutePath, ResourceStrings.FromMilliseconds(153230), StringComparison.InvariantCultureIgnoreCase) == 0)
                return AuthenticationSchemes.Anonymous;

            return AuthenticationSchemes.Basic;
        }

        protected override bool TryStart()
        {
            // Start the server
            try
            {
                // Reset returns at once when the state is already Off; otherwise it stops a
                // listener left from an earlier run before this one starts it again.
                Reset();

                currentState2 = Level2.On;

                // The cache cleanup starts before the listener, so it is already running when the
                // first request can arrive.
                reviewPageCache.StartCleanup();

                httpListener.Start();

                //start waiting for requests
                httpListener.BeginGetContext(ProcessIntegritiyRequests, httpListener);

                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Started, string.Format(ResourceStrings.FromMilliseconds(153267), new object[] { SmartPhoneXMLServiceSettings.Port })), true);

                return true;
            }
            catch (Exception ex)
            {
                // Any state other than Off lets a later Reset still run its stop logic after a
                // failed start.
                currentState2 = Level2.Maximum;

                // On any exception the failure is logged with the service name, a Faulted state is
                // raised with the exception message, and false is returned.
                Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(153310), settings.Name);

                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Faulted, ex.Message), true);

                return false;
            }
        }

        public override void Reset()
        {
            // Makes Reset idempotent: a second call does nothing and raises no second Stopped
            // event.
            if (currentState2 == Level2.Off)
            {
                return;
            }

            currentState2 = Level2.Off;

            // Errors from stopping are only logged, so the Stopped state below is raised even when
            // Stop or StopCleanup throws. The IsListening check in ProcessIntegritiyRequests
            // relies on the listener having stopped here.
            try
            {
                httpListener.Stop();

                reviewPageCache.StopCleanup();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(153413), settings.Name);
            }

            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, null), true);
        }

        /// <summary>
        /// Completes one asynchronous accept, re-arms the next one, then serves the request. If the
        /// listener has stopped, it returns without re-arming, which ends the accept loop.
        /// </summary>
        void ProcessIntegritiyRequests(IAsyncResult ar)
        {
            try
            {
                HttpListener listener = (HttpListener)ar.AsyncState;

                if (!listener.IsListening)
                    return;

                HttpListenerContext context = listener.EndGetContext(ar);

                // Re-arming comes before the request is served, so the next client can be accepted
                // while this one is still being handled.
                listener.BeginGetContext(ProcessIntegritiyRequests, listener);

                try
                {
                    ServiceHttpRequest(context);
                }
                catch (Exception ex)
                {
                    // An exception from any handler becomes a 500 reply whose body is the
                    // exception message in the resource encoding; Close with these bytes sends the
                    // body and ends the response.
                    context.Response.StatusCode = 500;

                    context.Response.Close(Encoding.GetEncoding(ResourceStrings.FromMilliseconds(153516)).GetBytes(ex.Message), false);
                }
            }
            catch (Exception ex)
            {
                // Reached when EndGetContext or writing the error reply fails; such a failure is
                // only logged, and the accept loop continues only if re-arming had already
                // happened.
                Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(153537));
            }
        }

        /// <summary>
        /// Dispatches in a fixed order: the discovery path first with no login, then
        /// authentication, then the HTTP method. Handlers only write to the output stream and set
        /// status codes; every branch here closes the response afterwards.
        /// </summary>
        void ServiceHttpRequest(HttpListenerContext context)
        {
            var request = context.Request;

            var response = context.Response;

            if (string.Compare(request.Url.AbsolutePath, ResourceStrings.FromMilliseconds(153230), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleGetServicesXML(context);
                response.Close();
                return;
            }

            // A null context means no Basic identity was sent or the login failed, and the client
            // gets 401 with an empty body.
            RequestContext requestContext = ParsePanel(context);

            if (requestContext == null)
            {
                response.StatusCode = 401;
                response.Close();
                return;
            }

            // The method name is compared with == against two resource strings, so the match is
            // ordinal and case-sensitive; any other method gets 501 with a fixed text body.
            if (request.HttpMethod == ResourceStrings.FromMilliseconds(26229))
            {
                HandleGet(requestContext);
                response.Close();
                return;
            }

            if (request.HttpMethod == ResourceStrings.FromMilliseconds(26184))
            {
                HandlePost(requestContext);
                response.Close();
                return;
            }

            response.StatusCode = 501;
            response.Close(Encoding.UTF8.GetBytes(ResourceStrings.FromMilliseconds(153594)), false);
        }

        /// <summary>
        /// The namespace mapping of an empty prefix to an empty URI keeps xmlns attributes off the
        /// root element. The serializer is built from the runtime type of o, so each reply class
        /// serializes under its own root name, indented and in the resource encoding.
        /// </summary>
        static void WriteXml(Stream resp, object o, params Type[] types)
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            var writerSettings = new XmlWriterSettings();
            writerSettings.Encoding = Encoding.GetEncoding(ResourceStrings.FromMilliseconds(153516));
            writerSettings.Indent = true;
            var stream = XmlWriter.Create(resp, writerSettings);
            new XmlSerializer(o.GetType()).Serialize(stream, o, ns);
        }

        /// <summary>
        /// Serializes into a memory stream, rewinds it to position 0 so XmlDocument.Load reads from
        /// the start, and returns the root element; the stream is disposed in every case.
        /// </summary>
        static XmlNode SerializeToXmlNode(object o)
        {
            var stream = new MemoryStream();
            try
            {
                WriteXml(stream, o);

                stream.Position = 0;
                var doc = new XmlDocument();
                doc.Load(stream);

                return doc.DocumentElement;
            }
            finally
            {
                if (stream != null) ((IDisposable)stream).Dispose();
            }
        }

        /// <summary>
        /// The text goes through string.Format, so literal braces in it must be doubled; the bytes
        /// are written without closing the response.
        /// </summary>
        static void LWebResponse(HttpListenerResponse resp, string text, params object[] args)
        {
            byte[] buffer = Encoding.GetEncoding(ResourceStrings.FromMilliseconds(153516)).GetBytes(string.Format(text, args));

            resp.OutputStream.Write(buffer, 0, buffer.Length);
        }

        [Obsolete]
        static void LWebResponseLine(HttpListenerResponse resp, string text, params object[] args)
        {
            // The line ending is passed as a format string with no arguments, so it is written
            // unchanged.
            LWebResponse(resp, text, args);
            LWebResponse(resp, Environment.NewLine);
        }

        /// <summary>
        /// Builds the discovery reply from the request's local and remote endpoint addresses plus
        /// fixed values. No session or operator is involved, which is why this path can be served
        /// anonymously.
        /// </summary>
        static void HandleGetServicesXML(HttpListenerContext context)
        {
            var servicePanel = new panel();

            servicePanel.localIP = context.Request.LocalEndPoint.Address.ToString();

            servicePanel.remoteIP = context.Request.RemoteEndPoint.Address.ToString();

            servicePanel.id = ResourceStrings.FromMilliseconds(153625);

            servicePanel.description = ResourceStrings.FromMilliseconds(153634);

            servicePanel.name = ResourceStrings.FromMilliseconds(153669);

            servicePanel.model = ResourceStrings.FromMilliseconds(153702);

            // The port and ssl fields are constants here and are not read from
            // SmartPhoneXMLServiceSettings.
            servicePanel.port = 99999;

            servicePanel.version = ResourceStrings.FromMilliseconds(153719);

            servicePanel.ssl = true;

            WriteXml(context.Response.OutputStream, servicePanel);
        }

        /// <summary>
        /// Paths are tested in order with case-insensitive comparison, and the first match wins.
        /// The special paths return before any session is opened; the rest map a path to an entity
        /// type name and to the Configured list class it must cast to.
        /// </summary>
        void HandleGet(RequestContext requestContext)
        {
            var request = requestContext.HttpListenerContext.Request;
            var resp = requestContext.HttpListenerContext.Response;
            var path = request.Url.AbsolutePath;

            if (string.Compare(path, ResourceStrings.FromMilliseconds(153732), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleMulti(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(153769), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleGetAreasXML(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(153818), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleAddCursor(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(153857), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleReviewPage(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(153910), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // This path returns with no body and the default status.
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(153963), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // Writes a fixed resource text in the resource encoding as the whole reply.
                string text = ResourceStrings.FromMilliseconds(154016);
                resp.OutputStream.Write(Encoding.GetEncoding(ResourceStrings.FromMilliseconds(153516)).GetBytes(text), 0, text.Length);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154196), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleLoadPage(requestContext);
                return;
            }

            // Stays null when no entity path matches, or when GetEntities returns an object of a
            // different list class than the cast expects; either case ends in 404 below.
            ConfiguredEntities entities = null;
            ISession session = requestContext.CreateSession();
            try
            {
                if (string.Compare(path, ResourceStrings.FromMilliseconds(154237), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(154274), request.QueryString) as ConfiguredInputs;
                else if (string.Compare(path, ResourceStrings.FromMilliseconds(154285), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(154326), request.QueryString) as ConfiguredModules;
                else if (string.Compare(path, ResourceStrings.FromMilliseconds(154339), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(154372), request.QueryString) as ConfiguredAuxiliaries;
                else if (string.Compare(path, ResourceStrings.FromMilliseconds(154379), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(154416), request.QueryString) as ConfiguredDoors;
                else if (string.Compare(path, ResourceStrings.FromMilliseconds(154425), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(150558), request.QueryString) as ConfiguredAreas;
                else if (string.Compare(path, ResourceStrings.FromMilliseconds(154462), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(154499), request.QueryString) as ConfiguredXlists;
                else if (string.Compare(path, ResourceStrings.FromMilliseconds(154510), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(154547), request.QueryString) as ConfiguredGvars;
                else if (string.Compare(path, ResourceStrings.FromMilliseconds(154556), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(154599), request.QueryString) as ConfiguredPactions;
                else if (string.Compare(path, ResourceStrings.FromMilliseconds(154614), StringComparison.InvariantCultureIgnoreCase) == 0)
                    entities = GetEntities(session, ResourceStrings.FromMilliseconds(154663), request.QueryString) as ConfiguredActionlists;
            }
            finally
            {
                // The session is disposed before the result is serialized, so WriteXml works on
                // the list that the query already returned.
                if (session != null)
                    session.Dispose();
            }

            if (entities != null)
            {
                WriteXml(resp.OutputStream, entities);
                return;
            }

            resp.StatusCode = 404;
        }

        /// <summary>
        /// Serves several entity lists in one reply. The raw Url.Query, leading '?' included, is
        /// split on two resource separators and empty pieces are dropped. For each piece the first
        /// '&amp;' segment names the entity type and the rest is parsed as its parameters, so for a
        /// piece "TypeName&amp;k=v", Find gets "TypeName", Substring leaves "&amp;k=v", and the
        /// parser yields {k: v}. One session is shared by all pieces.
        /// </summary>
        void HandleMulti(RequestContext requestContext)
        {
            var request = requestContext.HttpListenerContext.Request;
            var resp = requestContext.HttpListenerContext.Response;

            multi result = new multi();

            ISession session = requestContext.CreateSession();
            try
            {
                foreach (string item in request.Url.Query.Split(new string[] { ResourceStrings.FromMilliseconds(154684), ResourceStrings.FromMilliseconds(154697) }, StringSplitOptions.RemoveEmptyEntries))
                {
                    try
                    {
                        // A piece equal to this marker string is skipped and adds no entry to the
                        // result.
                        if (item == ResourceStrings.FromMilliseconds(154700))
                            continue;

                        EntityTypeInfo entityType = EntityTypeInfo.Find(item.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries)[0]);
                        if (entityType == null)
                            throw new ArgumentException();

                        NameValueCollection query = ParseHttpGetOrPost(item.Substring(entityType.Name.Length));

                        result.items.Add(GetEntities(session, entityType.Name, query));
                    }
                    catch (Exception)
                    {
                        result.items.Add(new error(ResourceStrings.FromMilliseconds(154703)));
                    }
                }
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }

            WriteXml(resp.OutputStream, result);
        }

        /// <summary>
        /// Replies with only the first area that matches the query, or with an empty areas object
        /// when there is none.
        /// </summary>
        void HandleGetAreasXML(RequestContext requestContext)
        {
            ISession session = requestContext.CreateSession();
            try
            {
                areas areasService;

                // The cast requires the list to be a List<object>; otherwise an
                // InvalidCastException reaches the 500 reply in ProcessIntegritiyRequests. Without
                // paging parameters, GetEntityList returns the first 8 rows in ID order, and the
                // first of those is used.
                var area = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(150558), requestContext.HttpListenerContext.Request.QueryString)).FirstOrDefault() as Area;

                if (area == null)
                {
                    areasService = new areas();
                }
                else
                {
                    areasService = new areas(area);
                }

                WriteXml(requestContext.HttpListenerContext.Response.OutputStream, areasService);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// The cache reads the whole query string to produce the page; the operator session passed
        /// in is disposed after serialization.
        /// </summary>
        void HandleLoadPage(RequestContext requestContext)
        {
            ISession session = requestContext.CreateSession();
            try
            {
                ReviewPage page = reviewPageCache.LoadPage(requestContext.HttpListenerContext.Request.QueryString, session);

                WriteXml(requestContext.HttpListenerContext.Response.OutputStream, page);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Registers the query string in the cache and replies with the new cursor and a fixed
        /// result text. No session is opened, because nothing is loaded yet.
        /// </summary>
        void HandleAddCursor(RequestContext requestContext)
        {
            long cursor = reviewPageCache.AddCursor(requestContext.HttpListenerContext.Request.QueryString);

            ReviewPage page = new ReviewPage();
            page.Cursor = cursor;
            page.Result = ResourceStrings.FromMilliseconds(154720);

            WriteXml(requestContext.HttpListenerContext.Response.OutputStream, page);
        }

        void HandleReviewPage(RequestContext requestContext)
        {
            var request = requestContext.HttpListenerContext.Request;
            var resp = requestContext.HttpListenerContext.Response;

            long cursor;
            // A missing or non-numeric cursor is answered with the same failure text that
            // InvokeAction uses, not with an HTTP error status.
            if (!long.TryParse(request.QueryString[ResourceStrings.FromMilliseconds(154735)], out cursor))
            {
                ReviewPage invalidPage = new ReviewPage();
                invalidPage.Result = ResourceStrings.FromMilliseconds(133841);
                WriteXml(resp.OutputStream, invalidPage);
                return;
            }

            // When the second parameter equals this value, the cursor is removed and no session is
            // opened; the reply carries only a fixed result text.
            if (request.QueryString[ResourceStrings.FromMilliseconds(154744)] == ResourceStrings.FromMilliseconds(26181))
            {
                reviewPageCache.RemoveCursor(cursor);
                ReviewPage removedPage = new ReviewPage();
                removedPage.Result = ResourceStrings.FromMilliseconds(154757);
                WriteXml(resp.OutputStream, removedPage);
                return;
            }

            ISession session = requestContext.CreateSession();
            try
            {
                // Resumes paging from the cursor's stored position using a new operator session.
                ReviewPage page = reviewPageCache.ResumePage(cursor, session);
                WriteXml(resp.OutputStream, page);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Uses the same path strings as HandleGet for the same entity types, so one path lists
        /// entities on GET and acts on them on POST. The modules path has no POST handler and gets
        /// 404.
        /// </summary>
        void HandlePost(RequestContext requestContext)
        {
            var request = requestContext.HttpListenerContext.Request;
            var resp = requestContext.HttpListenerContext.Response;
            var path = request.Url.AbsolutePath;

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154339), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleAuxiliaryAction(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154237), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleInputAction(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154379), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleDoorAction(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154425), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleAreaAction(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154510), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleGeneralVariableAction(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154462), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleAuxiliaryListAction(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154614), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleActionListAction(requestContext);
                return;
            }

            if (string.Compare(path, ResourceStrings.FromMilliseconds(154556), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                HandleNamedAction(requestContext);
                return;
            }

            resp.StatusCode = 404;
        }

        /// <summary>
        /// The entity is chosen by BuildFilter over the form fields, and the first match of the
        /// first page is used. The loaded action's predicates are changed in memory before it is
        /// serialized, while the stored entity is left as it is.
        /// </summary>
        void HandleNamedAction(RequestContext requestContext)
        {
            var resp = requestContext.HttpListenerContext.Response;

            NameValueCollection data = ParseHttpGetOrPost(requestContext.HttpListenerContext.Request);
            if (data == null)
            {
                resp.StatusCode = 400;
                return;
            }

            string action = data[ResourceStrings.FromMilliseconds(154774)];
            double delay = 0d;
            // A missing or non-numeric delay makes TryParse set 0, so for example "delay=abc"
            // gives a time parameter of zero seconds.
            double.TryParse(data[ResourceStrings.FromMilliseconds(154785)], out delay);

            ISession session = requestContext.CreateSession();
            try
            {
                NamedAction namedAction = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(154599), data)).FirstOrDefault() as NamedAction;
                if (namedAction == null || namedAction.Action == null)
                {
                    resp.StatusCode = 404;
                    return;
                }

                // Every interface style except Toggle and None gets On/Off predicates and the
                // delay. Toggle uses Toggle on both edges and ignores the delay, and None leaves
                // the configured action unchanged. In every case the edge comes from ParseEdge.
                switch (namedAction.InterfaceStyle)
                {
                    case NamedAction.InterfaceStyles.OnOff:
                    case NamedAction.InterfaceStyles.Momentary:
                    case NamedAction.InterfaceStyles.Timed:
                    case NamedAction.InterfaceStyles.Pulse:
                        namedAction.Action.OnAssert = ActionPredicate.TurnOn;
                        namedAction.Action.OnDeAssert = ActionPredicate.TurnOff;
                        namedAction.Action.SetPrimaryTimeParameter(TimeSpan.FromSeconds(delay));
                        if (namedAction.Action is AuxActionBase)
                        {
                            // Only auxiliary actions also get the delay flags and on/off times
                            // from ApplyAuxAction.
                            ApplyAuxAction((AuxActionBase)namedAction.Action, action, delay);
                        }
                        break;
                    case NamedAction.InterfaceStyles.Toggle:
                        namedAction.Action.OnAssert = ActionPredicate.Toggle;
                        namedAction.Action.OnDeAssert = ActionPredicate.Toggle;
                        break;
                    case NamedAction.InterfaceStyles.None:
                        break;
                }

                ActionEdgeType edge = ParseEdge(action);
                ActionResult result = InvokeAction(session, namedAction.Action, requestContext.Operator, edge);
                WriteXml(resp.OutputStream, result);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one does not use ParseEdge: two values switch off with
        /// DeAssert, two switch on with Assert, one toggles on DeAssert, and any other value, a
        /// missing one included, is rejected with 400.
        /// </summary>
        void HandleActionListAction(RequestContext requestContext)
        {
            var resp = requestContext.HttpListenerContext.Response;

            NameValueCollection data = ParseHttpGetOrPost(requestContext.HttpListenerContext.Request);
            if (data == null)
            {
                resp.StatusCode = 400;
                return;
            }

            string action = data[ResourceStrings.FromMilliseconds(154774)];

            ISession session = requestContext.CreateSession();
            try
            {
                ActionList actionList = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(154663), data)).FirstOrDefault() as ActionList;
                if (actionList == null)
                {
                    resp.StatusCode = 404;
                    return;
                }

                ActionListAction listAction = new ActionListAction();
                listAction.Entity = actionList;

                ActionEdgeType edge = ActionEdgeType.Assert;

                // These off values are also in ParseEdge's DeAssert list, and the on values below
                // are in its Assert list, so both paths give the same edge for them.
                if (action == ResourceStrings.FromMilliseconds(154794) || action == ResourceStrings.FromMilliseconds(154803))
                {
                    listAction.OnDeAssert = ActionPredicate.TurnOff;
                    edge = ActionEdgeType.DeAssert;
                }
                else if (action == ResourceStrings.FromMilliseconds(154810) || action == ResourceStrings.FromMilliseconds(154819))
                {
                    listAction.OnAssert = ActionPredicate.TurnOn;
                }
                else if (action == ResourceStrings.FromMilliseconds(154824))
                {
                    edge = ActionEdgeType.DeAssert;
                    listAction.OnDeAssert = ActionPredicate.Toggle;
                }
                else
                {
                    resp.StatusCode = 400;
                    return;
                }

                ActionResult result = InvokeAction(session, listAction, requestContext.Operator, edge);
                WriteXml(resp.OutputStream, result);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Works like HandleAuxiliaryAction but on an auxiliary list. Only one mode value is
        /// accepted; any other mode gets 400 after the lookup, and the session is still disposed.
        /// </summary>
        void HandleAuxiliaryListAction(RequestContext requestContext)
        {
            var resp = requestContext.HttpListenerContext.Response;

            NameValueCollection data = ParseHttpGetOrPost(requestContext.HttpListenerContext.Request);
            if (data == null)
            {
                resp.StatusCode = 400;
                return;
            }

            string mode = data[ResourceStrings.FromMilliseconds(154837)];
            string action = data[ResourceStrings.FromMilliseconds(154774)];
            double delay = 0d;
            double.TryParse(data[ResourceStrings.FromMilliseconds(154785)], out delay);

            ISession session = requestContext.CreateSession();
            try
            {
                AuxiliaryList auxiliaryList = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(154499), data)).FirstOrDefault() as AuxiliaryList;
                if (auxiliaryList == null)
                {
                    resp.StatusCode = 404;
                    return;
                }

                if (mode == ResourceStrings.FromMilliseconds(154850))
                {
                    AuxListAction auxListAction = new AuxListAction();
                    auxListAction.Entity = auxiliaryList;
                    // The action string is used twice: ApplyAuxAction reads it to set the delay
                    // flags, and ParseEdge reads it to choose the edge.
                    ApplyAuxAction(auxListAction, action, delay);
                    ActionEdgeType edge = ParseEdge(action);
                    ActionResult result = InvokeAction(session, auxListAction, requestContext.Operator, edge);
                    WriteXml(resp.OutputStream, result);
                    return;
                }

                resp.StatusCode = 400;
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Sets a general variable to a number from the form. A value that is missing or not a
        /// whole number gets 400 before any session is opened; for example "42" gives SourceValue
        /// 42 and "4.2" is rejected.
        /// </summary>
        void HandleGeneralVariableAction(RequestContext requestContext)
        {
            var resp = requestContext.HttpListenerContext.Response;

            NameValueCollection data = ParseHttpGetOrPost(requestContext.HttpListenerContext.Request);
            if (data == null)
            {
                resp.StatusCode = 400;
                return;
            }

            long value = 0L;
            if (!long.TryParse(data[ResourceStrings.FromMilliseconds(154774)], out value))
            {
                resp.StatusCode = 400;
                return;
            }

            ISession session = requestContext.CreateSession();
            try
            {
                GeneralVariable generalVariable = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(154547), data)).FirstOrDefault() as GeneralVariable;
                if (generalVariable == null)
                {
                    resp.StatusCode = 404;
                    return;
                }

                GVarAction gvarAction = new GVarAction();
                gvarAction.Entity = generalVariable;
                gvarAction.OnAssert = ActionPredicate.TurnOn;
                gvarAction.SourceValue = value;

                // Always sent with the Assert edge, so only the TurnOn predicate carrying the
                // value takes effect.
                ActionResult result = InvokeAction(session, gvarAction, requestContext.Operator, ActionEdgeType.Assert);
                WriteXml(resp.OutputStream, result);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Arms or disarms the first matching area. The mode goes through ParseEdge, so a missing
        /// or unknown mode gives Assert.
        /// </summary>
        void HandleAreaAction(RequestContext requestContext)
        {
            var resp = requestContext.HttpListenerContext.Response;

            NameValueCollection data = ParseHttpGetOrPost(requestContext.HttpListenerContext.Request);
            if (data == null)
            {
                resp.StatusCode = 400;
                return;
            }

            string mode = data[ResourceStrings.FromMilliseconds(154837)];

            ISession session = requestContext.CreateSession();
            try
            {
                Area area = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(150558), data)).FirstOrDefault() as Area;
                if (area == null)
                {
                    resp.StatusCode = 404;
                    return;
                }

                AreaAction areaAction = new AreaAction();
                areaAction.Entity = area;
                areaAction.AreaActionType = AreaActionTypes.Normal;
                areaAction.OnAssert = ActionPredicate.TurnOn;
                areaAction.OnDeAssert = ActionPredicate.TurnOff;

                ActionEdgeType edge = ParseEdge(mode);
                ActionResult result = InvokeAction(session, areaAction, requestContext.Operator, edge);
                WriteXml(resp.OutputStream, result);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Acts on the first matching door. The delay in seconds becomes the unlock time, and zero
        /// is used when the delay is missing or not numeric.
        /// </summary>
        void HandleDoorAction(RequestContext requestContext)
        {
            var resp = requestContext.HttpListenerContext.Response;

            NameValueCollection data = ParseHttpGetOrPost(requestContext.HttpListenerContext.Request);
            if (data == null)
            {
                resp.StatusCode = 400;
                return;
            }

            string mode = data[ResourceStrings.FromMilliseconds(154837)];
            string lockMode = data[ResourceStrings.FromMilliseconds(154867)];
            double delay = 0d;
            double.TryParse(data[ResourceStrings.FromMilliseconds(154785)], out delay);

            ISession session = requestContext.CreateSession();
            try
            {
                Door door = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(154416), data)).FirstOrDefault() as Door;
                if (door == null)
                {
                    resp.StatusCode = 404;
                    return;
                }

                DoorAction doorAction = new DoorAction();
                doorAction.Entity = door;
                doorAction.OnAssert = ActionPredicate.TurnOn;
                doorAction.OnDeAssert = ActionPredicate.TurnOff;
                doorAction.UnlockTime = TimeSpan.FromSeconds(delay);
                // Relock off latches the door: the door action's Latch genre.
                doorAction.Genre = lockMode == null || !lockMode.Equals(ResourceStrings.FromMilliseconds(148657), StringComparison.OrdinalIgnoreCase) ? DoorActionGenre.Normal : DoorActionGenre.Latch;

                ActionEdgeType edge = ParseEdge(mode);
                ActionResult result = InvokeAction(session, doorAction, requestContext.Operator, edge);
                WriteXml(resp.OutputStream, result);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Isolates or soaks the first matching input, choosing the edge from the mode parameter.
        /// </summary>
        void HandleInputAction(RequestContext requestContext)
        {
            var resp = requestContext.HttpListenerContext.Response;

            NameValueCollection data = ParseHttpGetOrPost(requestContext.HttpListenerContext.Request);
            if (data == null)
            {
                resp.StatusCode = 400;
                return;
            }

            string mode = data[ResourceStrings.FromMilliseconds(154837)];
            string isolate = data[ResourceStrings.FromMilliseconds(154880)];

            ISession session = requestContext.CreateSession();
            try
            {
                Input input = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(154274), data)).FirstOrDefault() as Input;
                if (input == null)
                {
                    resp.StatusCode = 404;
                    return;
                }

                IsolateAction isolateAction = new IsolateAction();
                isolateAction.Entity = input;
                isolateAction.OnAssert = ActionPredicate.TurnOn;
                isolateAction.OnDeAssert = ActionPredicate.TurnOff;
                // Only an exact, case-sensitive match selects IsolateMode; any other value, a
                // missing one included, gives SoakMode.
                isolateAction.IsolateMode = isolate == ResourceStrings.FromMilliseconds(145737) ? ActionIsolateMode.IsolateMode : ActionIsolateMode.SoakMode;

                ActionEdgeType edge = ParseEdge(mode);
                ActionResult result = InvokeAction(session, isolateAction, requestContext.Operator, edge);
                WriteXml(resp.OutputStream, result);
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Acts on the first matching auxiliary. Only one mode value is accepted and anything else
        /// gets 400. The action string chooses both the delay flags and the edge, and the delay
        /// sets the on and off times.
        /// </summary>
        void HandleAuxiliaryAction(RequestContext requestContext)
        {
            var resp = requestContext.HttpListenerContext.Response;

            NameValueCollection data = ParseHttpGetOrPost(requestContext.HttpListenerContext.Request);
            if (data == null)
            {
                resp.StatusCode = 400;
                return;
            }

            string mode = data[ResourceStrings.FromMilliseconds(154837)];
            string action = data[ResourceStrings.FromMilliseconds(154774)];
            double delay = 0d;
            double.TryParse(data[ResourceStrings.FromMilliseconds(154785)], out delay);

            ISession session = requestContext.CreateSession();
            try
            {
                Auxiliary auxiliary = ((List<object>)GetEntityList(session, ResourceStrings.FromMilliseconds(154372), data)).FirstOrDefault() as Auxiliary;
                if (auxiliary == null)
                {
                    resp.StatusCode = 404;
                    return;
                }

                if (mode == ResourceStrings.FromMilliseconds(154850))
                {
                    AuxAction auxAction = new AuxAction();
                    auxAction.Entity = auxiliary;
                    ApplyAuxAction(auxAction, action, delay);
                    ActionEdgeType edge = ParseEdge(action);
                    ActionResult result = InvokeAction(session, auxAction, requestContext.Operator, edge);
                    WriteXml(resp.OutputStream, result);
                    return;
                }

                resp.StatusCode = 400;
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Reads the whole request body. When the content type starts with the resource prefix, the
        /// body is URL-decoded as a whole before the string overload splits it into pairs.
        /// </summary>
        static NameValueCollection ParseHttpGetOrPost(HttpListenerRequest request)
        {
            using (var requestStream = new StreamReader(request.InputStream))
            {
                var requestStreamString = requestStream.ReadToEnd();

                if (request.ContentType.StartsWith(ResourceStrings.FromMilliseconds(154893)))
                    requestStreamString = HttpUtility.UrlDecode(requestStreamString);

                return ParseHttpGetOrPost(requestStreamString);
            }
        }

        /// <summary>
        /// Maps an action or mode word to an edge. Only the second list changes the result to
        /// DeAssert; the first list gives Assert, the same as the default, so null and unknown
        /// words also give Assert.
        /// </summary>
        static ActionEdgeType ParseEdge(string action)
        {
            ActionEdgeType edge = ActionEdgeType.Assert;

            if (action == ResourceStrings.FromMilliseconds(154914)
                || action == ResourceStrings.FromMilliseconds(154929)
                || action == ResourceStrings.FromMilliseconds(154810)
                || action == ResourceStrings.FromMilliseconds(154819)
                || action == ResourceStrings.FromMilliseconds(154944))
            {
                edge = ActionEdgeType.Assert;
            }
            else if (action == ResourceStrings.FromMilliseconds(154794)
                || action == ResourceStrings.FromMilliseconds(154961)
                || action == ResourceStrings.FromMilliseconds(154980)
                || action == ResourceStrings.FromMilliseconds(154803)
                || action == ResourceStrings.FromMilliseconds(154999))
            {
                edge = ActionEdgeType.DeAssert;
            }

            return edge;
        }

        /// <summary>
        /// One pair of action words sets both delay flags true and another pair sets them false;
        /// any other word leaves the flags as they were, which for a NamedAction means its
        /// configured values.
        /// </summary>
        static void ApplyAuxAction(AuxActionBase auxAction, string action, double delay)
        {
            if (action == ResourceStrings.FromMilliseconds(154819) || action == ResourceStrings.FromMilliseconds(154803))
            {
                // Not timed: the aux's Delay On/Off ("instead of Timed On/Off").
                auxAction.DelayOn = true;
                auxAction.DelayOff = true;
            }
            else if (action == ResourceStrings.FromMilliseconds(154944) || action == ResourceStrings.FromMilliseconds(154980))
            {
                auxAction.DelayOn = false;
                auxAction.DelayOff = false;
            }

            // The same delay is used for both on and off times, whatever the action word, and the
            // predicates are always TurnOn and TurnOff.
            auxAction.OnTime = TimeSpan.FromSeconds(delay);
            auxAction.OffTime = TimeSpan.FromSeconds(delay);
            auxAction.OnAssert = ActionPredicate.TurnOn;
            auxAction.OnDeAssert = ActionPredicate.TurnOff;
        }

        /// <summary>
        /// Turns the outcome into one of three result texts: a fixed success text, the same generic
        /// failure text used for an invalid cursor when no description came back, or the status
        /// description itself.
        /// </summary>
        ActionResult InvokeAction(ISession session, IXLAVO.Integriti.DbObjects.Action action, Operator @operator, ActionEdgeType edge = ActionEdgeType.Assert)
        {
            ActionResult result = new ActionResult();
            string errorMessage;

            if (TryInvokeAction(session, action, @operator, edge, out errorMessage))
            {
                result.Result = ResourceStrings.FromMilliseconds(155020);
            }
            else if (string.IsNullOrEmpty(errorMessage))
            {
                result.Result = ResourceStrings.FromMilliseconds(133841);
            }
            else
            {
                result.Result = errorMessage;
            }

            return result;
        }

        bool TryInvokeAction(ISession session, IXLAVO.Integriti.DbObjects.Action action, Operator @operator, ActionEdgeType edge, out string errorMessage)
        {
            // Each call gets a new request ID for the message sent below.
            Guid requestId = Guid.NewGuid();
            DBObjectXMLSerializer serializer = new DBObjectXMLSerializer(session as IDBObjectGetter);
            // The action is prepared before serialization, so the XML sent carries the prepared
            // state.
            action.PrepareActionForUse();
            string actionXml = serializer.Serialize(action);

            string operatorXml;
            if (@operator == null)
            {
                operatorXml = null;
            }
            else
            {
                // The operator is sent only as a reference, and a null operator sends null.
                operatorXml = serializer.SerializeRef(@operator);
            }

            InvokeActionMessage message = new InvokeActionMessage(requestId, actionXml, operatorXml, edge);

            SynchronousRequestManager requestManager = new SynchronousRequestManager(context.MessagingServices);
            try
            {
                bool isDone = false;
                string error = null;

                // Each status message updates isDone and error. The wait stops on Completed or
                // Failed, and any other state keeps it waiting. If no status arrives, isDone stays
                // false and error stays null, so InvokeAction reports the generic failure text.
                requestManager.SendWaitForCondition<InvokeActionStatusMessage>(message, 1000, status =>
                {
                    isDone = status.State == AsyncOperationState.Completed;
                    error = status.Description;
                    if (status.State != AsyncOperationState.Failed)
                        return status.State == AsyncOperationState.Completed;
                    return true;
                });

                // The description is passed out even on success, where InvokeAction ignores it.
                errorMessage = error;
                return isDone;
            }
            finally
            {
                // The request manager is disposed whether the wait ends normally or throws.
                if (requestManager != null)
                    ((IDisposable)requestManager).Dispose();
            }
        }

        /// <summary>
        /// Wraps GetEntityList's rows in the type's list class, using the constructor that takes
        /// the IList. An unknown type name throws ArgumentException: HandleMulti turns it into an
        /// error entry, and on a plain GET path it becomes a 500 reply.
        /// </summary>
        ConfiguredEntities GetEntities(ISession session, string typeName, NameValueCollection query)
        {
            EntityTypeInfo entityType = EntityTypeInfo.Find(typeName);
            if (entityType == null)
            {
                throw new ArgumentException(string.Format(ResourceStrings.FromMilliseconds(155039), typeName));
            }

            Type listType = entityType.ListType;
            IList list = GetEntityList(session, typeName, query);

            // The `as` yields null when the created list class does not derive from
            // ConfiguredEntities.
            return Activator.CreateInstance(listType, new object[] { list }) as ConfiguredEntities;
        }

        /// <summary>
        /// Returns one page of rows in ascending ID order. The page size defaults to 8 and the page
        /// number to 0 when missing or not numeric. For skip ≤ 0, which covers page 0 and negative
        /// pages, the rows come straight from the filtered query.
        /// </summary>
        IList GetEntityList(ISession session, string typeName, NameValueCollection query)
        {
            EntityTypeInfo entityType = EntityTypeInfo.Find(typeName);
            if (entityType == null)
            {
                throw new ArgumentException(string.Format(ResourceStrings.FromMilliseconds(155039), typeName));
            }

            string keyName = entityType.Name;
            Type objectType = entityType.ObjectType;

            int pageSize;
            if (!int.TryParse(query[ResourceStrings.FromMilliseconds(155098)], out pageSize))
            {
                pageSize = 8;
            }

            int page;
            if (!int.TryParse(query[ResourceStrings.FromMilliseconds(155111)], out page))
            {
                page = 0;
            }

            IList list;
            FilterExpression filter = BuildFilter(query, keyName);
            int skip = pageSize * page;
            // Pages by key, not by offset. For example, pageSize 8 and page 2 give skip 16: the
            // IDs of the first 16 matching rows are fetched, the 16th becomes the lower bound, and
            // the next 8 rows with a greater ID are returned.
            if (skip > 0)
            {
                // The ID at row 'skip' of the ordered rows; the page starts after it.
                IList skippedIds = session.CreateQuery(objectType)
                    .OrderBy(ResourceStrings.FromMilliseconds(3385), SortOrder.Ascending)
                    .Where(filter)
                    .Top(skip)
                    .Project(ResourceStrings.FromMilliseconds(3385));
                PropertyExpression afterSkipped = Filter.Greater(ResourceStrings.FromMilliseconds(3385),
                    skippedIds.Count < skip ? null : skippedIds[skip - 1]);
                filter = FilterExpression.And(filter, afterSkipped);
            }

            list = session.CreateQuery(objectType)
                .OrderBy(ResourceStrings.FromMilliseconds(3385), SortOrder.Ascending)
                .Where(filter)
                .Top(pageSize)
                .List();

            // The filter is null only when no search, parent, key or site parameter applies and
            // skip is 0, because paging adds the ID bound. So third-party controllers are appended
            // only to an unfiltered first page. They are added after Top, so this list can hold
            // more than pageSize rows.
            if (typeName.Equals(ResourceStrings.FromMilliseconds(154326)) && filter == null)
            {
                Type controllerType = typeof(ThirdPartyController);
                foreach (ThirdPartyController controller in session.CreateQuery(controllerType)
                    .OrderBy(ResourceStrings.FromMilliseconds(3385), SortOrder.Ascending)
                    .List())
                {
                    // Each controller is wrapped in a new, unsaved ControlModule with address "1"
                    // and the controller's name, so the modules list can show it.
                    ControlModule module = new ControlModule();
                    module.Address = "1";
                    module.Controller = controller;
                    module.Name = controller.Name;
                    list.Add(module);
                }
            }

            return list;
        }

        /// <summary>
        /// Combines up to three conditions. A search text becomes a Like on the name property with
        /// a resource suffix appended. A parent ID is compared as an unparsed string and takes
        /// precedence, so when both parent and key are sent the key is ignored. The key is read
        /// from the parameter named after the entity type.
        /// </summary>
        FilterExpression BuildFilter(NameValueCollection query, string keyName = null)
        {
            string parentId = query[ResourceStrings.FromMilliseconds(155120)];
            string search = query[ResourceStrings.FromMilliseconds(155129)];
            string key = query[keyName];
            string site = query[ResourceStrings.FromMilliseconds(155144)];

            FilterExpression filter = null;
            if (search != null)
            {
                filter = Filter.Like(ResourceStrings.FromMilliseconds(12441), string.Concat(search, ResourceStrings.FromMilliseconds(155151)));
            }

            int siteId;
            long id;
            if (parentId != null)
            {
                filter = FilterExpression.And(filter, PropertyExpression.Equal(ResourceStrings.FromMilliseconds(11052), parentId));
            }
            else if (key != null)
            {
                // A numeric key matches the ID and any other key matches the name, so "17" selects
                // ID 17 and "Front" selects by name.
                if (long.TryParse(key, out id))
                {
                    filter = FilterExpression.And(filter, PropertyExpression.Equal(ResourceStrings.FromMilliseconds(3385), id));
                }
                else
                {
                    filter = FilterExpression.And(filter, PropertyExpression.Equal(ResourceStrings.FromMilliseconds(12441), key));
                }
            }

            // A site that is empty or not a whole number is ignored and does not filter.
            if (!string.IsNullOrEmpty(site))
            {
                if (int.TryParse(site, out siteId))
                {
                    filter = FilterExpression.And(filter, PropertyExpression.Equal(ResourceStrings.FromMilliseconds(11393), siteId));
                }
            }

            return filter;
        }

        /// <summary>
        /// Splits on '&amp;' and then on '='. Pieces without '=' are dropped, and only the text
        /// between the first and second '=' is kept, so "a=b=c" gives a → "b". Keys lose leading
        /// '?' and spaces, so a raw query string parses too, and only values are URL-decoded. A
        /// repeated key is appended, and the indexer then returns the values joined by commas:
        /// "?x=1&amp;x=2" gives x → "1,2".
        /// </summary>
        static NameValueCollection ParseHttpGetOrPost(string input)
        {
            var collection = new NameValueCollection();

            foreach (string pair in input.Split(new char[] { '&' }))
            {
                string[] pairSplit = pair.Split(new char[] { '=' });
                if (pairSplit.Length > 1)
                {
                    string key = pairSplit[0].TrimStart('?', ' ');
                    string value = HttpUtility.UrlDecode(pairSplit[1]);
                    collection.Add(key, value);
                }
            }

            return collection;
        }

        /// <summary>
        /// Authenticates the request and returns null for any failure, which ServiceHttpRequest
        /// answers with 401. A security option other than Basic or HTTPS throws
        /// NotSupportedException, and that becomes a 500 reply.
        /// </summary>
        RequestContext ParsePanel(HttpListenerContext context)
        {
            Operator @operator = null;
            ISession session;

            var securityOption = SmartPhoneXMLServiceSettings.SecurityType;
            if (securityOption == SmartPhoneXMLServiceSettings.SecurityOption.Basic || securityOption == SmartPhoneXMLServiceSettings.SecurityOption.HTTPS)
            {
                var tokens = context.User.Identity as HttpListenerBasicIdentity;

                // A request with no Basic identity ends here without a session being opened.
                if (tokens == null)
                    return null;

                session = this.context.GetSession();

                var login = new LoginParameters(tokens.Name, tokens.Password, default(Guid));

                // The login runs on a plain system session with empty GUIDs; only a Success result
                // sets the operator.
                LoginResult response = AclFilterBuilder.Login(session, login, this.context, default(Guid));

                if (response.Result == LoginResult.AuthenticationResult.Success)
                {
                    @operator = response.MatchingOperator;
                }
            }
            else
            {
                throw new NotSupportedException(ResourceStrings.FromMilliseconds(155154));
            }

            if (@operator == null)
            {
                session.Dispose();
                return null;
            }

            if (@operator.OperatorType != null)
            {
                List<NavigationGroup> sites = @operator.OperatorType.SiteACL.Select(a => a.Group).ToList();
                List<bool> entites = @operator.OperatorType.EntityACL.Select(a => !a.Deny).ToList();
            }

            // The login session is disposed before returning; each handler later opens its own
            // operator session through RequestContext.
            session.Dispose();

            bool logRequest;
            // Logging happens only when the query flag parses as true (bool.TryParse ignores
            // case). It then records a low-level review transition and an information log line
            // with the operator name and remote endpoint.
            if (bool.TryParse(context.Request.QueryString[ResourceStrings.FromMilliseconds(155197)], out logRequest) && logRequest)
            {
                RecordTransition(string.Format(ResourceStrings.FromMilliseconds(155216), new object[] { @operator.Name, context.Request.RemoteEndPoint }), ReviewBase.Transitions.SmartPhoneRequest, ReviewBase.Levels.Low);
                Log.Write(LogLevel.Information, ResourceStrings.FromMilliseconds(155216), @operator.Name, context.Request.RemoteEndPoint);
            }

            return new RequestContext(context, @operator, this.context);
        }

        /// <summary>
        /// Releases only the review page cache; the listener is stopped by Reset.
        /// </summary>
        public override void Dispose()
        {
            GC.SuppressFinalize(this);

            ((IDisposable)reviewPageCache).Dispose();
        }

        /// <summary>
        /// Holds one authenticated request: the listener context, the logged-in operator and the
        /// database manager. The private setters keep it unchanged after construction.
        /// </summary>
        private class RequestContext
        {
            private HttpListenerContext httpListenerContext;

            private Operator m_Operator;

            private DatabaseManager dbManager;

            public RequestContext(HttpListenerContext context, Operator @operator, DatabaseManager dbManager)
            {
                this.HttpListenerContext = context;

                this.Operator = @operator;

                this.DBManager = dbManager;
            }

            public HttpListenerContext HttpListenerContext
            {
                get
                {
                    return this.httpListenerContext;
                }
                private set
                {
                    this.httpListenerContext = value;
                }
            }

            public Operator Operator
            {
                get
                {
                    return this.m_Operator;
                }
                private set
                {
                    this.m_Operator = value;
                }
            }

            public DatabaseManager DBManager
            {
                get
                {
                    return dbManager;
                }
                private set
                {
                    dbManager = value;
                }
            }

            /// <summary>
            /// Returns a plain database session that is not bound to the operator.
            /// </summary>
            public ISession GetSession()
            {
                return DBManager.GetSession();
            }

            /// <summary>
            /// Every call opens a new session wrapped with the request's operator. The caller owns
            /// it and must dispose it, as each handler does in its finally block.
            /// </summary>
            public ISession CreateSession()
            {
                return new OperatorSession(DBManager.GetSession(), Operator);
            }
        }
    }
}
