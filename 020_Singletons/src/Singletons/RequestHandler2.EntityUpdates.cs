/*
 * Reads values from XML nodes, loads and saves database entities through a session, adjusts a
 * review's dates before tracking it, answers an item lookup request, and builds an XML status
 * reply. Node helpers turn missing or unparseable input into sentinel values (-1 or null) rather
 * than throwing. Both save methods fill a missing site with a placeholder before calling the same
 * save routine. HandleRequest converts the request key with ConvertValue before opening its
 * session, and releases that session in a finally block.
 */
using System;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using System.Net;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System.Xml;
using System.Xml.Linq;
using IXLAVO.Integriti.Common.ImportExport;

namespace Singletons
{
    internal partial class RequestHandler2
    {
        /// <summary>
        /// Returns -1 both for a null node and for text that fails the ref-int parse, so callers
        /// cannot tell a stored -1 from missing or bad input.
        /// </summary>
        int ReadInt(XmlNode node)
        {
            if (node == null)
            {
                return -1;
            }
            int value = 0;
            if (InstanceHolder0099.Invoke(LiftHolder80.Call(node), ref value))
            {
                return value;
            }
            return -1;
        }

        #nullable enable
        /// <summary>
        /// A null node gives null; otherwise the node text feeds a criterion and only the first
        /// matching row is returned, so duplicate matches are silently reduced to one.
        /// </summary>
        T LoadById<T>(XmlNode node, ISession session) where T : DBObject
        {
            if (node == null)
            {
                return null;
            }
            return session.CreateQuery<T>().Where(LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(11052), LiftHolder80.Call(node))).FirstResult();
        }
        #nullable disable

        #nullable enable
        /// <summary>
        /// Yields null for a null node or when the node test against the resource string passes;
        /// numeric text comes back as the original string, not an int.
        /// </summary>
        object? ParseReference(XmlNode node, ReviewBase.Transitions transition)
        {
            if (node == null || SingletonHolder0934.Invoke(AppendixIndex.Call(node), ResourceStrings.FromMilliseconds(148370)))
            {
                return null;
            }
            string text;
            text = LiftHolder80.Call(node);
            int number = 0;
            // Under the Diagnostics transition numeric text skips this early return and must pass
            // the second check below, or the method returns null.
            if (transition != ReviewBase.Transitions.Diagnostics && InstanceHolder0099.Invoke(text, ref number))
            {
                return text;
            }
            if (InstanceHolder1296.Invoke(text))
            {
                return StaticHolder103.Invoke(text);
            }
            return null;
        }
        #nullable disable

        /// <summary>
        /// A null entity skips the site defaulting but is still passed to the save call.
        /// </summary>
        void SaveEntity(ISession session, Entity entity)
        {
            if (entity != null)
            {
                if (Holder23.Call(entity) == null)
                {
                    // A placeholder site built with argument 1 is set only when none is present,
                    // so an existing site is never replaced.
                    SharedHolder892.Call(entity, NavigationGroup.DummySite<SiteKeyword>(1));
                }
            }
            DefaultHolder059.Call(session, entity);
        }

        void SaveUser(ISession session, User user)
        {
            if (Holder23.Call(user) == null)
            {
                SharedHolder892.Call(user, NavigationGroup.DummySite<SiteKeyword>(1));
            }
            // Credentials are imported with OverWrite before saving, so clashing stored
            // credentials are replaced by this user's.
            CredentialImporterBase.ImportUserCredentials(session, user, IXLAVO.Integriti.Common.ImportExport.CredentialClashBehaviour.OverWrite);
            DefaultHolder059.Call(session, user);
        }

        void ApplyReviewSchedule(ISession session, Review review)
        {
            // A review with no transition is given DatabaseUpgrade, so the later transition check
            // always sees a set value.
            if (Holder1252.Call(review) == ReviewBase.Transitions.None)
            {
                Holder87.Call(review, ReviewBase.Transitions.DatabaseUpgrade);
            }
            DateTime reviewDate;
            reviewDate = SingletonHolder802.Call(review);
            // Defaults to true, so a review whose date-derived value is below 2010 always takes
            // the restart branch.
            bool restart = true;
            if (MarkerCz.Invoke(ref reviewDate) >= 2010)
            {
                DateTime current;
                DateTime now;
                current = SingletonHolder802.Call(review);
                now = InstanceHolder733.Invoke();
                restart = InstanceHolder11412.Invoke(current, SlateMarker.Invoke(ref now, 1d));
            }
            if (restart)
            {
                // The review is restamped with the current time, and the second date is then
                // recomputed from the review date.
                StateHolder137.Call(review, InstanceHolder733.Invoke());
                Review target;
                DateTime date;
                target = review;
                date = SingletonHolder802.Call(review);
                SingletonHolder946.Call(target, InstanceHolder0726.Invoke(ref date));
            }
            else
            {
                TimeSpan elapsed;
                elapsed = SentinelHolder047.Invoke(SingletonHolder802.Call(review), InstanceHolder0672.Call(review));
                // The elapsed span between the two dates is reduced to a number; only a value
                // above 0x24 (36) recomputes the second date, so 36 itself leaves it unchanged.
                if (Holder0522.Invoke(SingletonHolder57.Invoke(ref elapsed)) > 0x24)
                {
                    Review target;
                    DateTime date;
                    target = review;
                    date = SingletonHolder802.Call(review);
                    SingletonHolder946.Call(target, InstanceHolder0726.Invoke(ref date));
                }
            }
            // When the stored value does not match the current transition, it is reset to one
            // derived from that transition.
            if (!TokenHolder097.Call(InstanceHolder1183.Invoke(InstanceHolder0089.Call(review)), Holder1252.Call(review)))
            {
                DefaultHolder029.Call(review, SingletonHolder0622.Invoke(Holder1252.Call(review)));
            }
            // A zero value is filled from the server connection, so existing nonzero values are
            // kept.
            if (SingletonHolder0186.Call(review) == 0L)
            {
                InstanceHolder1432.Call(review, SingletonHolder1236.Call(SingletonHolder1362.Call(serverConnection)));
            }
            serverConnection.CurrentProvider.TrackReview(review);
        }

        void HandleRequest()
        {
            // The feature check runs before the request is parsed or any session is opened.
            LicenseManager2.Instance.RequireFeature(IXLAVO.Integriti.Common.Licensing.FeatureType.WebsiteLogin);
            RequestHandler apiRequest = new RequestHandler(request);
            object key;
            // The key is converted from the request's type and string before the session exists,
            // so conversion does not depend on the session.
            key = ConvertValue(InstanceHolder0855.Call(apiRequest), EventBridge.Call(apiRequest));
            ISession session;
            session = new OperatorSession(InstanceHolder0618.Call(serverConnection), currentOperator);
            try
            {
                object item;
                item = SharedHolder001.Call(session, InstanceHolder0855.Call(apiRequest), key);
                if (item != null)
                {
                    SingletonHolder03810.Call(session, item);
                }
                // A missing item gives 404 with nothing passed on; a found item is handed to the
                // call above and answered with 200.
                HttpListenerExtensions.SetStatusCode(response, item == null ? HttpStatusCode.NotFound : HttpStatusCode.OK);
                InstanceHolder482.Call(response);
            }
            finally
            {
                if (session != null)
                {
                    SingletonHolder595.Call(session);
                }
            }
        }

        #nullable enable
        object? ConvertValue(Type type, string value)
        {
            long parsed = 0;
            // For types matched against GlobalEntity, text that does not parse as a long, such as
            // "abc", takes the (0, 0, value) path; "42" falls through to the general conversion
            // below.
            if (StateHolder071.Call(InstanceHolder1017.Invoke(typeof(GlobalEntity).TypeHandle), type))
            {
                if (!Holder78.Invoke(value, ref parsed))
                {
                    return SingletonHolder087.Invoke(0, 0, value);
                }
            }
            Type targetType;
            targetType = SingletonHolder09412.Call(SentinelHolder126.Call(SingletonHolder0711.Call(InstanceHolder0398.Call(InstanceHolder11210.Invoke(type)))));
            // Guid targets take their own conversion because the general converter below is used
            // for every other type.
            if (SingletonHolder356.Invoke(targetType, InstanceHolder1017.Invoke(typeof(Guid).TypeHandle)))
            {
                return SingletonHolder01810.Invoke(value);
            }
            return ComponentSlot023.Invoke(value, targetType);
        }
        #nullable disable

        void WriteOkResponse()
        {
            HttpStatusCode status;
            status = HttpStatusCode.OK;
            XName rootName;
            rootName = SingletonHolder04111.Invoke(ResourceStrings.FromMilliseconds(148668));
            DateTime now;
            now = InstanceHolder354.Invoke();
            object[] children;
            // Four child elements: the machine registry key, a computed value, the path segments
            // joined with a resource-string separator, and the current time.
            children = new object[]
            {
                    SingletonHolder12210.Invoke(SingletonHolder04111.Invoke(ResourceStrings.FromMilliseconds(148689)), MachineSettings.RegistryKey),
                    SingletonHolder12210.Invoke(SingletonHolder04111.Invoke(ResourceStrings.FromMilliseconds(148698)), InstanceHolder0124.Invoke()),
                    SingletonHolder12210.Invoke(SingletonHolder04111.Invoke(ResourceStrings.FromMilliseconds(148713)), SingletonHolder0947.Invoke(ResourceStrings.FromMilliseconds(2954), pathSegments)),
                    SingletonHolder12210.Invoke(SingletonHolder04111.Invoke(ResourceStrings.FromMilliseconds(148730)), InstanceHolder1316.Invoke(ref now))
            };
            SendResponse(status, StateHolder126.Invoke(rootName, children));
        }
    }
}
