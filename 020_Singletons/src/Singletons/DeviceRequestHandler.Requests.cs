/*
 * Answers two kinds of device requests over an HttpListener context. HandleCardRequest validates
 * the requested object type, builds a filter from the query string, fetches one sorted page of
 * objects through an operator-scoped session and exports it, adding card data and an audit review
 * when users are looked up. HandleDeviceRequest parses an XML body into a database object, saves a
 * card or registers a mobile device, and replies with an XML document. Both methods end through
 * SendXmlResponse, SendError or ExportObjects, and each disposes every session it opens in a
 * finally block.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    internal partial class DeviceRequestHandler
    {
        private void HandleCardRequest(RequestHandler handler)
        {
            // The object type is trimmed and lowercased before the comparison, so the seven
            // resource strings must already be lowercase to ever match; anything else is rejected
            // with 403 before a session is opened.
            if (!new[]
                {
                    ResourceStrings.FromMilliseconds(150441),
                    ResourceStrings.FromMilliseconds(150450),
                    ResourceStrings.FromMilliseconds(150459),
                    ResourceStrings.FromMilliseconds(150490),
                    ResourceStrings.FromMilliseconds(150533),
                    ResourceStrings.FromMilliseconds(150558),
                    ResourceStrings.FromMilliseconds(150567)
                }.Contains(handler.ObjectType.Trim().ToLowerInvariant()))
            {
                SendError(ResourceStrings.FromMilliseconds(150584), HttpStatusCode.Forbidden);
                return;
            }
            DBObjectTypeInfo dbObjectType = DBObjectTypeInfo.GetByName(handler.ObjectType);
            // The two resource-string names passed here are left out of the filter, since the
            // query string also carries other parameters.
            FilterExpression filterExpression = FilterBuilder.BuildFilter(dbObjectType, handler.QueryString, new[] { ResourceStrings.FromMilliseconds(26458), ResourceStrings.FromMilliseconds(26479) }, false);
            // Missing page parameters fall back to resource-string defaults; a non-numeric value
            // makes int.Parse throw a FormatException.
            int pageNum = int.Parse(handler.QueryString[ResourceStrings.FromMilliseconds(148969)] ?? ResourceStrings.FromMilliseconds(26181));
            int pageSize = int.Parse(handler.QueryString[ResourceStrings.FromMilliseconds(148990)] ?? ResourceStrings.FromMilliseconds(148762));
            // For example, page 3 with a page size of 20 skips 40 rows, while page 1 or less gives
            // zero or a negative number and no skipping.
            int itemsToSkip = (pageNum - 1) * pageSize;
            // The sort key is the property that holds the type's name, so pages come out in
            // ascending name order.
            string objectType = dbObjectType.NameProperty.PropertyInfo.Name;
            bool isIgnoreFrontEndCheck = false;
            SortExpression sortExpression = new SortExpression();
            sortExpression.Add(objectType, SortOrder.Ascending);
            ISession DBSession = new OperatorSession(connectionSettings.CreateSession(), currentOperator);
            try
            {
                // The total is counted before the paging criterion is added, so it reflects every
                // match and not just the current page.
                int count = DBSession.CreateQuery(dbObjectType.Type).Where(filterExpression).Count();
                if (itemsToSkip > 0) // we need to get the name of the itemsToSkip+1 in our SortExpression, to stop us from querying the whole table
                {
                    // With the example above, the subquery returns the names from row 41 onward in
                    // sort order, and keeping only names greater than or equal to those lets Take
                    // return rows 41 to 60 without skipping on the main query.
                    filterExpression = IXLAVO.ORM.Filter.And(filterExpression, new GreaterThanOrEqualsCriterion(objectType, new SelectQuery(dbObjectType.Type, objectType).Where(filterExpression).OrderBy(sortExpression).Skip(itemsToSkip)));
                }
                IList objects = DBSession.CreateQuery(dbObjectType.Type).Where(filterExpression).OrderBy(sortExpression).Take(pageSize).ToList();
                string name = null;
                // For users, only the first match is enriched: its last card and any cards whose
                // serial number matches the external identifier are appended to the exported list.
                if (dbObjectType.Type == typeof(User))
                {
                    if (objects.Count == 0)
                    {
                        SendError(ResourceStrings.FromMilliseconds(150659), HttpStatusCode.NotFound);
                        return;
                    }
                    Entity foundUser = objects.Cast<Entity>().First();
                    UserState state = DBSession.GetObject<UserState>(foundUser.ObjectID);
                    // An ObjectID of zero is treated as no card, so it is not added.
                    if (state != null && state.LastCard != null && state.LastCard.ObjectID != 0L)
                    {
                        objects.Add(state.LastCard);
                    }
                    // Only the first query key accepted by MatchesIgnoreCase is used; without such
                    // a key, no card lookup, message or review happens.
                    string externalIdentifier = handler.QueryString.AllKeys.FirstOrDefault(MatchesIgnoreCase);
                    if (externalIdentifier != null)
                    {
                        Card card = new Card();
                        string cardNumber = handler.QueryString[externalIdentifier];
                        // Every card with this serial number is exported, and card ends up as the
                        // last one found, or a new empty Card when none match.
                        foreach (Card card1 in DBSession.CreateLinqQuery<Card>().Where(x => x.CardSerialNumber == cardNumber).ToList())
                        {
                            card = card1;
                            objects.Add(card1);
                        }
                        if (webServiceSettings != null && !string.IsNullOrEmpty(webServiceSettings.MobileReaderMessage))
                        {
                            MobileReaderMessageContext notification = new MobileReaderMessageContext();
                            // objects[0] is the found user, because the cards were appended after
                            // it.
                            notification.User = (User)objects[0];
                            notification.Card = card;
                            name = MessageFormatter.Format(notification, webServiceSettings.MobileReaderMessage).Trim();
                        }
                        // The review text includes the operator's name, or a resource-string
                        // fallback when there is no current operator, plus the user's name and the
                        // presented card number. It is queued on the current provider rather than
                        // saved through this session.
                        Review review = new Review(DateTime.Now, connectionSettings.Controller.ID, ReviewBase.Transitions.OfflinePresentUnlock, ReviewBase.Levels.Basic, string.Format(ResourceStrings.FromMilliseconds(150708), currentOperator != null ? currentOperator.Name : ResourceStrings.FromMilliseconds(150848), foundUser.Name, cardNumber), null);
                        review.EntityID = foundUser != null ? foundUser.ObjectID : 0L;
                        connectionSettings.CurrentProvider.AddPendingObject(review);
                    }
                }
                else if (dbObjectType.Type == typeof(MobileDevice))
                {
                    // Mobile devices bypass the front-end check only when includeMobileDevices is
                    // set.
                    isIgnoreFrontEndCheck = includeMobileDevices;
                }
                ExportObjects(DBSession, objects.Cast<DBObject>(), count, pageNum, pageSize, name, isIgnoreFrontEndCheck);
            }
            finally
            {
                if (DBSession != null)
                    DBSession.Dispose();
            }
        }

        private void HandleDeviceRequest(bool cardsReadOnly)
        {
            string requestBodyStr;
            // ReadRequestXml throws on a body that is not well-formed XML, and this happens before
            // any session is opened.
            XmlDocument inputXmlDoc = ReadRequestXml(request, out requestBodyStr);
            XElement xmlRoot = new XElement(ResourceStrings.FromMilliseconds(147856));
            ISession dbSession = new OperatorSession(connectionSettings.CreateSession(), currentOperator);
            try
            {
                DBObject obj;
                // The object is read through a plain session, not the operator session, and that
                // session is disposed as soon as reading ends.
                ISession securityDBSession = connectionSettings.CreateSession();
                try
                {
                    obj = new DbObjectXmlReader(securityDBSession).ReadObject(requestBodyStr);
                }
                finally
                {
                    if (securityDBSession != null)
                    {
                        securityDBSession.Dispose();
                    }
                }
                // A card is rejected when cardsReadOnly is true: it is not a MobileDevice, so it
                // falls through to the 403 branch.
                if (obj is Card && !cardsReadOnly)
                {
                    dbSession.Save(obj);
                }
                else
                {
                    MobileDevice mobileDevice = obj as MobileDevice;
                    if (mobileDevice != null)
                    {
                        // Every registration gets a fresh key, which replaces any key sent in the
                        // body. Devices are approved at once unless the settings require approval.
                        mobileDevice.DeviceKey = Guid.NewGuid();
                        if (!webServiceSettings.RequireDeviceApproval)
                        {
                            mobileDevice.State = MobileDevice.DeviceState.Approved;
                        }
                        dbSession.Save(obj);
                        xmlRoot.Add(new XElement(ResourceStrings.FromMilliseconds(150877), mobileDevice.DeviceKey.ToString()));
                        XName xname = ResourceStrings.FromMilliseconds(148668);
                        object[] content = new object[3];
                        content[0] = new XAttribute(ResourceStrings.FromMilliseconds(148689), MachineSettings.RegistryKey);
                        content[1] = new XAttribute(ResourceStrings.FromMilliseconds(148698), Environment.MachineName);
                        DateTime now = DateTime.UtcNow;
                        // The timestamp is written as raw UTC ticks, not as a formatted date.
                        content[2] = new XAttribute(ResourceStrings.FromMilliseconds(148730), now.Ticks);
                        xmlRoot.Add(new XElement(xname, content));
                    }
                    else
                    {
                        // Returning here still runs the finally block, so the session is disposed
                        // and no OK status is set.
                        SendError(string.Concat(ResourceStrings.FromMilliseconds(150902), obj.GetType().ToString(), ResourceStrings.FromMilliseconds(150935)), HttpStatusCode.Forbidden);
                        return;
                    }
                }
                // Saved cards and registered devices both return their identifier after any
                // device-specific elements.
                xmlRoot.Add(new XElement(ResourceStrings.FromMilliseconds(147871), obj.Identifier.ToString()));
            }
            finally
            {
                if (dbSession != null)
                {
                    dbSession.Dispose();
                }
            }
            // The status is set only after the session has been disposed, so a failed save never
            // produces a 200.
            response.SetStatusCode(HttpStatusCode.OK);
            SendXmlResponse(xmlRoot);
        }

        private void SendXmlResponse(XElement xml)
        {
            // The third argument is the negation of UseCompactXml, so compact output is chosen in
            // the settings.
            FilterBuilder.WriteResponse(context, xml, !webServiceSettings.UseCompactXml);
        }

        private void SendError(string message, HttpStatusCode httpStatusCode = HttpStatusCode.InternalServerError)
        {
            FilterBuilder.WriteErrorResponse(context, autoLog, message, httpStatusCode);
        }

        private XmlDocument ReadRequestXml(HttpListenerRequest request, out string requestBodyStr)
        {
            // Disposing the StreamReader also closes the request's input stream, so the body can
            // be read only once.
            StreamReader requestBody = new StreamReader(request.InputStream);
            try
            {
                requestBodyStr = requestBody.ReadToEnd();
            }
            finally
            {
                ((IDisposable)requestBody)?.Dispose();
            }
            XmlDocument inputXmlDoc = new XmlDocument();
            // LoadXml throws an XmlException on an empty or malformed body; the raw text is also
            // returned for the object reader.
            inputXmlDoc.LoadXml(requestBodyStr);
            return inputXmlDoc;
        }
    }
}
