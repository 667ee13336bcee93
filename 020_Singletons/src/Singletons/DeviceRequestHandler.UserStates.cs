/*
 * Answers a user-state request: it checks that the request targets users, reads a page size and a
 * required name filter from the query string, and loads the matching users and their state records
 * through one operator session. The users and states are then joined in memory into an XML
 * document. That document carries the total match count, the page size and, for each user, the
 * name, ID, time in location and current location. The session is opened and disposed within
 * SendUserStates, and AppendUserStates expects the state list it receives to be limited to the
 * listed users.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Singletons
{
    internal partial class DeviceRequestHandler
    {
        /// <summary>
        /// Builds one child element per user in list order, then adds the whole collection to
        /// parentElement. Each user scans the full state list, so the work grows with users times
        /// states.
        /// </summary>
        private void AppendUserStates(IXLAVO.ORM.ISession session, XElement parentElement, List<User> users, List<UserState> userStates)
        {
            XElement usersElement = new XElement(ResourceStrings.FromMilliseconds(149975));
            new DbObjectXmlReader(session);

            using (List<User>.Enumerator userEnumerator = users.GetEnumerator())
            {
                while (userEnumerator.MoveNext())
                {
                    User user = userEnumerator.Current;
                    XElement userElement = new XElement(ResourceStrings.FromMilliseconds(149986));
                    userElement.SetElementValue(ResourceStrings.FromMilliseconds(11052), user.Name);
                    userElement.SetElementValue(ResourceStrings.FromMilliseconds(150005), user.ID);

                    using (List<UserState>.Enumerator stateEnumerator = userStates.GetEnumerator())
                    {
                        while (stateEnumerator.MoveNext())
                        {
                            UserState userState = stateEnumerator.Current;
                            DBObject currentLocation = null;
                            string locationName = "";
                            bool isExternal = false;

                            // Only the first state whose ID equals the user's ID is used, because
                            // the breaks below stop the scan there. A user without a matching
                            // state gets only a name and an ID.
                            if (userState.ID == user.ID)
                            {
                                // Days, Hours and Minutes are components, not totals: 1 day 3
                                // hours 5 minutes gives 1, 3 and 5.
                                TimeSpan timeInLocation = userState.TimeInLocation;
                                userElement.SetElementValue(ResourceStrings.FromMilliseconds(150018), timeInLocation.Days);
                                userElement.SetElementValue(ResourceStrings.FromMilliseconds(150037), timeInLocation.Hours);
                                userElement.SetElementValue(ResourceStrings.FromMilliseconds(150058), timeInLocation.Minutes);

                                if (userState.Location != null)
                                {
                                    locationName = userState.Location.Name;
                                    currentLocation = userState.Location;

                                    // Only Area and Location carry an external flag here; any
                                    // other kind of location leaves isExternal false.
                                    if (userState.Location is Area area)
                                    {
                                        isExternal = area.IsExternal;
                                    }
                                    else if (userState.Location is Location location)
                                    {
                                        isExternal = location.IsExternal;
                                    }
                                }

                                // With no location, the time values stay written but the location
                                // name and external flag are left out.
                                if (currentLocation == null)
                                    break;

                                userElement.SetElementValue(ResourceStrings.FromMilliseconds(148615), locationName);
                                userElement.SetElementValue(ResourceStrings.FromMilliseconds(150083), isExternal);
                                break;
                            }
                        }
                    }

                    usersElement.Add(userElement);
                }
            }

            parentElement.Add(usersElement);
        }

        private void SendUserStates(RequestHandler request, DBObjectTypeInfo typeInfo)
        {
            // A missing page size falls back to a default text, which is then parsed like a
            // supplied one.
            string pageSizeText = request.QueryString[ResourceStrings.FromMilliseconds(148990)];

            if (pageSizeText == null)
            {
                pageSizeText = ResourceStrings.FromMilliseconds(150110);
            }

            // int.Parse throws on text that is not a whole number; this happens before any session
            // is opened.
            int pageSize = int.Parse(pageSizeText);
            string name = request.QueryString[ResourceStrings.FromMilliseconds(11052)];

            // The name filter is required; without it the request ends with 400 and no database
            // work is done.
            if (name == null)
            {
                this.SendError(ResourceStrings.FromMilliseconds(150117), HttpStatusCode.BadRequest);
                return;
            }

            IXLAVO.ORM.ISession session = new OperatorSession(this.connectionSettings.Database, this.currentOperator);

            try
            {
                QueryableORMData<User> userQuery = session.CreateLinqQuery<User>();
                // Only the first pageSize matches are taken; no offset is read, so this always
                // returns the first page.
                List<User> users = userQuery.Where(user => user.Name.Contains(name)).Take(pageSize).ToList();

                QueryableORMData<User> countQuery = session.CreateLinqQuery<User>();
                // The count runs the same filter without Take, so it can exceed the page: 25
                // matches with pageSize 10 give totalCount 25 and ten users.
                int totalCount = countQuery.Where(user => user.Name.Contains(name)).Count();

                List<long> userIds = (from user in users
                                      select user.ID).ToList<long>();

                QueryableORMData<UserState> stateQuery = session.CreateLinqQuery<UserState>();
                // States are fetched only for the users on this page, matched by UserState.ID
                // against User.ID.
                List<UserState> userStates = stateQuery.Where(state => userIds.Contains(state.ID)).ToList<UserState>();

                XElement result = new XElement(ResourceStrings.FromMilliseconds(148891));
                result.SetElementValue(ResourceStrings.FromMilliseconds(149527), totalCount);
                result.SetElementValue(ResourceStrings.FromMilliseconds(149559), pageSize);
                this.AppendUserStates(session, result, users, userStates);

                HttpListenerExtensions.SetStatusCode(this.response, HttpStatusCode.OK);
                this.SendXmlResponse(result);
            }
            finally
            {
                // The finally block disposes the session whether the response is sent or a query
                // throws.
                if (session != null)
                {
                    session.Dispose();
                }
            }
        }

        private void HandleUserStatesRequest(RequestHandler request)
        {
            // Any object type other than User, including none, is rejected with 400; a null type
            // adds no name to the message.
            if (request.ObjectType != typeof(User))
            {
                string messagePrefix = ResourceStrings.FromMilliseconds(150164);
                Type objectType = request.ObjectType;
                string typeName = objectType == null ? null : objectType.Name;
                SendError(string.Concat(messagePrefix, typeName, ResourceStrings.FromMilliseconds(150223)), HttpStatusCode.BadRequest);
                return;
            }

            DBObjectTypeInfo typeInfo = DBHelper.GetTypeInfo(request.ObjectType);
            this.SendUserStates(request, typeInfo);
        }
    }
}
