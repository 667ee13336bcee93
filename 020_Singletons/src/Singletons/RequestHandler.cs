/*
 * Turns an incoming HttpListenerRequest into routing data. The constructor splits the URL into
 * segments and picks a request kind depending on whether the raw URL contains "v6", "v5" or
 * neither. It then resolves a target type from one of the segments. A type name is looked up first
 * among the concrete DBObject subclasses found by reflection in the executing assembly, then in a
 * case-insensitive alias table built once by the static constructor. RequireType throws when both
 * lookups fail, and callers read the results through the properties set during construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects;
using System.Reflection;

namespace Singletons
{
    class RequestHandler
    {
        public enum RequestTypes
        {
            None, Info, DB, Review, Control, Documentation, Rdr, RdrMuster, RdrMusterInfo, RdrMusterSearch,XML_ControlAsync,
            XML_Control, XML_Query,CardBadge,PreDefinedFilter,RdrUser
        }

        public RequestTypes RequestType { get; private set; }
        public ActionType ActionType { get; private set; }
        public int TimeParameterSeconds { get; private set; }
        public NameValueCollection QueryString { get; private set; }
        public Type Type { get; private set; }
        public string Id { get; set; }
        public Uri URL { get; private set; }
        public HttpListenerRequest Request { get; private set; }
        public bool GetWithoutImages { get; private set; }
        /// <summary>
        /// Returns an empty string rather than throwing when the index is past the last segment, so
        /// callers can probe optional positions.
        /// </summary>
        public string GetSegment(int index)
        {
            if (segments.Length > index)
                return segments[index];
            return "";
        }
        
        /// <summary>
        /// returns a string of the paramters, starting from the start number
        /// </summary>
        public string GetSegmentsFrom(int start)
        {
            // When start equals the segment count the join is empty; when start is beyond it, the
            // method returns "" directly.
            if (segments.Length >= start)
                return String.Join("/", segments.Skip(start));
            return "";
        }
        

        private string[] segments;
        internal static Dictionary<string, Type> typesByName;

        static RequestHandler()
        {
            // Keys compare case-insensitively, and Add throws on a duplicate key, which would fail
            // the type initializer and make every use of RequestHandler throw. Two distinct keys
            // both map to Input.
            var types = new Dictionary<string, Type>(StringComparer.InvariantCultureIgnoreCase);
            types.Add(ResourceStrings.FromMilliseconds(151324), typeof(Auxiliary));
            types.Add(ResourceStrings.FromMilliseconds(151331), typeof(AuxiliaryList));
            types.Add(ResourceStrings.FromMilliseconds(151346), typeof(Input));
            types.Add(ResourceStrings.FromMilliseconds(151361), typeof(Input));
            types.Add(ResourceStrings.FromMilliseconds(151386), typeof(LiftFloor));
            typesByName = types;
        }

        public RequestHandler(HttpListenerRequest request)
        {
            this.Request = request;
            URL = request.Url;
            // Splitting on both '/' and '?' makes the query text a trailing segment:
            // "/Control/X/Open?id=7" gives "Control", "X", "Open", "id=7".
            segments = URL.PathAndQuery.Split(new[] { '/', '?' }, StringSplitOptions.RemoveEmptyEntries);
            QueryString = System.Web.HttpUtility.ParseQueryString(URL.Query);
            RequestType = RequestTypes.None;
            // This is a substring match anywhere in the raw URL, and "v6" is tested before "v5",
            // so it wins when both appear.
            if (request.RawUrl.Contains("v6"))
            {
                DetermineRequestType();
                if (segments.Length > 1)
                {
                    switch (RequestType)
                    {
                        case RequestTypes.DB:
                        case RequestTypes.Rdr:
                        case RequestTypes.RdrMuster:
                        case RequestTypes.RdrMusterInfo:
                        case RequestTypes.RdrMusterSearch:
                        case RequestTypes.RdrUser:
                            RequireType(segments[1]);
                            break;
                        case RequestTypes.Documentation:
                            SetType(segments[1]);
                            break;

                        case RequestTypes.Control:
                            RequireType(segments[1]);
                            // The action name is taken from the third segment.
                            ActionType = ParseActionType(2);

                            // The key is matched ignoring case, so both "ID=5" and "id=5" set Id
                            // to "5".
                            var idObj = QueryString.AllKeys.FirstOrDefault(x => string.Equals(x, "id", StringComparison.CurrentCultureIgnoreCase));

                            if (idObj != null)
                                Id = QueryString[idObj];
                            break;
                        case RequestTypes.Review:
                        case RequestTypes.Info:
                        case RequestTypes.XML_ControlAsync:
                        case RequestTypes.XML_Control:
                        case RequestTypes.XML_Query:
                        case RequestTypes.CardBadge:
                        case RequestTypes.PreDefinedFilter:
                        default:
                            break;
                    }
                }
            }
            else if (request.RawUrl.Contains("v5"))
            {
                if (segments.Length > 0)
                    RequestType = ParseRequestType(segments[0]);

                if (RequestType == RequestTypes.XML_Query && segments.Length > 1)
                    RequireType(segments[1]);
            }
            else
            {
                // Without a version marker, the first segment is the type name and the second
                // becomes the Id.
                RequestType = RequestTypes.None;
                if (segments.Length > 1)
                {
                    RequireType(segments[0]);
                    Id = segments[1];
                }
            }
        }
        private void DetermineRequestType()
        {
            if (segments.Length == 0)
                RequestType = RequestTypes.Info;
            else
                RequestType = ParseRequestType(segments[0]);

        }

        /// <summary>
        /// Parses the parameter, returning the Request type if it is one of the enums, otherwise checks to see if it represents "documentation"
        /// </summary>
        private RequestTypes ParseRequestType(string value)
        {
            RequestTypes requestType = RequestTypes.None;
            // Parsing ignores case, and it also succeeds for a numeric string: "2" gives DB,
            // because None, Info and DB are 0, 1 and 2.
            if (Enum.TryParse(value, true, out requestType))
                return requestType;
            // This fallback is a case-sensitive substring test, so a segment such as
            // "Documentation.html" still maps to Documentation.
            if (value.Contains("Documentation"))
                return RequestTypes.Documentation;
            return RequestTypes.None;
        }
        internal static IEnumerable<Type> GetDbObjectTypes()
        {
            // Reflection runs again on every call, with no caching. DBObject itself is excluded
            // because IsSubclassOf is false for the type itself.
            var applicableTypes = Assembly.GetExecutingAssembly().GetTypes().Where(c => !c.IsAbstract && c.IsSubclassOf(typeof(DBObject)));

            return applicableTypes;
        }


        private void SetType(string typeName)
        {
            // A ".html" suffix sets GetWithoutImages and is removed before lookup. Replace removes
            // every occurrence of ".html", not only the suffix.
            if (typeName.EndsWith(".html"))
            {
                GetWithoutImages = true;
                typeName = typeName.Replace(".html", "");
            }
            // Full type names are checked before the alias table, so a namespace-qualified match
            // wins. If neither matches, Type is set to null, which clears any earlier value.
            var type = GetDbObjectTypes().FirstOrDefault(t => string.Equals(t.FullName, typeName, StringComparison.InvariantCultureIgnoreCase));
            if (type != null)
                Type = type;
            else
                Type = typesByName.ContainsKey(typeName) ? typesByName[typeName] : null;
        }

        private void RequireType(string typeName)
        {
            SetType(typeName);
            if (Type == null)
            {
                // The error message lists only the types IsSupportedType accepts, sorted by full
                // name, one per line.
                var names = GetDbObjectTypes().Where(IsSupportedType).OrderBy(c => c.FullName).Select(c => c.FullName);
                throw new Exception(string.Format("Could not find type {0} in {1}{2}", typeName, Environment.NewLine, string.Join(Environment.NewLine, names)));
            }
        }


        /// <summary>
        /// Abstract types are rejected first, even if they implement IPermissionableObject. The
        /// IsSubclassOf tests exclude Entity and EntityState themselves, while the IsAssignableFrom
        /// tests also accept SiteKeyword, LabelKeyword and the exact types.
        /// </summary>
        public static bool IsSupportedType(Type type)
        {
            if (type.IsAbstract)
                return false;
            if (type.IsSubclassOf(typeof(Entity)) || type.IsSubclassOf(typeof(EntityState)))
                return true;
            if (typeof(SiteKeyword).IsAssignableFrom(type) || typeof(LabelKeyword).IsAssignableFrom(type))
                return true;
            if (type == typeof(ControllerBase) ||
                type == typeof(Operator) ||
                type == typeof(OperatorType)
                                      || type == typeof(CustomItemInstance))
                return true;

            if (type == typeof(Card) || type == typeof(LiftView))
                return true;
            if (type == typeof(Review))
                return true;
            if (type == typeof(Workstation) || type == typeof(ClientConnection))
                return true;

            if (typeof(IPermissionableObject).IsAssignableFrom(type))
                return true;

            return false;
        }

        private ActionType ParseActionType(int index)
        {
            ActionType actionType;
            // Unlike ParseRequestType, this parse does not ignore case, so "open" fails where
            // "Open" is the member name.
            if (!Enum.TryParse(segments[index], out actionType))
                throw new Exception($"Could not find EnviromentControllerAction type {segments[index]}");
            return actionType;
        }
    }
}
