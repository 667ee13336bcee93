/*
 * Turns XML lift event messages into Review records and keeps a lookup of the lift floors those
 * messages refer to by a floor identifier. LoadFloors fills the floor cache from the database,
 * keyed either by a per-floor custom field named in the settings or by the floor address, and
 * CacheFloorsByIds later adds or replaces single floors. GetReview parses the XML element name
 * into a message type, starts a ReviewBuilder with the actor and the raw XML, and passes it to one
 * handler per type; each handler appends description text and sets transition, level and any actor
 * or floor data. The handlers resolve floor identifiers through the cache, and a timings-list
 * message records lift names that later active-timings messages look up. The controller put on
 * every review is the one LoadFloors picked, so it stays null until LoadFloors has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Xml;

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;

using IXLAVO.ORM;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLift;

namespace Singletons
{
    /// <summary>
    /// Builds reviews from Schindler lift messages and caches the lift floors they refer to.
    /// </summary>
    public class SchindlerLiftFloorCache : IReviewSource<XmlEventEnvelope>
    {
        /// <summary>
        /// Integration settings: SDLPort_FloorID decides how floors are keyed, ID selects floors in
        /// address mode, and Name and the user-move flags feed review text and the enabled
        /// decisions.
        /// </summary>
        private SchindlerLiftIntegrationServiceSettings m_communication;
        private DatabaseManager m_sessionProvider;
        /// <summary>
        /// Controller taken from the cached floors by LoadFloors and attached to every review; null
        /// before LoadFloors runs or when no cached floor has a controller.
        /// </summary>
        private ControllerBase m_integration;
        /// <summary>
        /// Floor cache keyed by the floor identifier that messages carry (custom field value or
        /// address, see UsingDirectCommunication). LoadFloors swaps in a new instance;
        /// CacheFloorsByIds writes into the current one.
        /// </summary>
        private ConcurrentDictionary<string, LiftFloor> m_disabledFloors = new ConcurrentDictionary<string, LiftFloor>();
        /// <summary>
        /// Lift id to lift name, rebuilt by each timings-list message and read by GetLiftName when
        /// an active-timings message is handled.
        /// </summary>
        private Dictionary<string, string> m_physicalLiftNames = new Dictionary<string, string>();

        /// <summary>
        /// Creates the cache for the given integration settings.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="serverSessionProvider"></param>
        public SchindlerLiftFloorCache(SchindlerLiftIntegrationServiceSettings settings, DatabaseManager serverSessionProvider)
        {
            m_communication = settings;
            m_sessionProvider = serverSessionProvider;
        }

        /// <summary>
        /// True when the settings name a custom field for floor IDs. LoadFloors and
        /// CacheFloorsByIds both branch on it, so every cache key comes from the same source that
        /// GetFloor lookups expect.
        /// </summary>
        private bool UsingDirectCommunication
        {
            get
            {
                return !string.IsNullOrEmpty(m_communication.SDLPort_FloorID);
            }
        }

        /// <summary>
        /// Populate the floor cache used to resolve the floors referenced by incoming messages.
        /// </summary>
        public void LoadFloors()
        {
            using (var session = m_sessionProvider.GetSession())
            {
                Dictionary<string, LiftFloor> disabledFloors;

                if (UsingDirectCommunication)
                {
                    // Direct mode loads every floor, keeps those with a non-empty value in the
                    // named custom field and keys them by that value. Two floors sharing a value
                    // make ToDictionary throw ArgumentException, so the values must be unique.
                    disabledFloors = session
                        .CreateQuery<LiftFloor>()?
                        .ToList()?
                        .Where(x => !string.IsNullOrEmpty((string)x.CustomFieldAccessor.GetValue(m_communication.SDLPort_FloorID ?? "")))
                        .ToDictionary(x => (string)x.CustomFieldAccessor.GetValue(m_communication.SDLPort_FloorID ?? ""), x => x) ?? new Dictionary<string, LiftFloor>();
                }
                else
                {
                    // Address mode keeps only floors whose software handler has the same ID as
                    // these settings and keys them by Address. A duplicate address makes
                    // ToDictionary throw, and so does a null one, since dictionary keys cannot be
                    // null.
                    disabledFloors = session
                        .CreateQuery<LiftFloor>()?
                        .ToList()?
                        .Where(x => x.SoftwareHLIHandler?.ID == m_communication.ID)
                        .ToDictionary(x => x.Address, x => x) ?? new Dictionary<string, LiftFloor>();
                }

                // A new dictionary replaces the old one, so floors added earlier through
                // CacheFloorsByIds that no longer match the query leave the cache.
                m_disabledFloors = new ConcurrentDictionary<string, LiftFloor>(disabledFloors);

                // Store the controlling device of the first cached floor that has one.
                m_integration = m_disabledFloors.Values?
                    .FirstOrDefault(x => x.Controller != null)?
                    .Controller;
            }
        }

        /// <summary>
        /// Add the given lift floors to the floor cache.
        /// </summary>
        /// <param name="tableIdentity"></param>
        public void CacheFloorsByIds(List<long> tableIdentity)
        {
            // An empty list returns before a database session is opened.
            if (tableIdentity.Count() == 0)
            {
                return;
            }

            using (var session = m_sessionProvider.GetSession())
            {
                // Queries floors whose field, named by the resource string, matches any of the
                // given ids; if none come back the method returns at the check below.
                var liftFloors = session
                   .CreateQuery<LiftFloor>()?
                   .Where(Filter.AnyOf(ResourceStrings.FromMilliseconds(3385), tableIdentity))
                   ?.ToList();

                if (!(liftFloors?.Any() ?? false))
                {
                    return;
                }

                foreach (var liftFloor in liftFloors)
                {
                    // The key is chosen exactly as in LoadFloors, so floors added here are found
                    // by the same message identifiers; floors whose key is empty are skipped.
                    string scn = "";

                    if (UsingDirectCommunication)
                    {
                        scn = (string)liftFloor.CustomFieldAccessor.GetValue(m_communication.SDLPort_FloorID ?? "");
                    }
                    else
                    {
                        scn = liftFloor.Address;
                    }

                    if (!string.IsNullOrEmpty(scn))
                    {
                        // Indexer assignment replaces an entry already cached under the same key,
                        // so a reload of a changed floor through this method refreshes it.
                        m_disabledFloors[scn] = liftFloor;
                    }
                }
            }
        }

        /// <summary>
        /// Find a cached floor by its database id.
        /// </summary>
        /// <param name="floorId"></param>
        /// <returns></returns>
        public LiftFloor FindFloorById(long floorId)
        {
            // Linear scan over the cached values, because the cache is keyed by message floor
            // identifier rather than database ID; null when no cached floor has the ID.
            return m_disabledFloors?.Values?.FirstOrDefault(x => x.ID == floorId);
        }

        /// <summary>
        /// Convert a single lift message into a review.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public Review GetReview(XmlEventEnvelope message)
        {
            XmlNode node = message.XmlEvent;

            // A message without an XML event yields no review.
            if (node == null)
            {
                return null;
            }

            // The element name must match a LogMessageTypes member (this TryParse overload is
            // case-sensitive); otherwise null is returned. For example an element named Heartbeat
            // selects the Heartbeat case below.
            if (!Enum.TryParse(node.Name, out LogMessageTypes parsedMessageType))
            {
                return null;
            }

            // Actor and raw XML are set for every message type before any handler runs.
            ReviewBuilder returnItem = new ReviewBuilder().ThenApply(x =>
            {
                x.Actor = m_sessionProvider.ServerInstance?.Actor;
                x.Object1 = node.OuterXml;
            });

            // The description starts with the integration name plus fixed text; every branch below
            // only appends to it.
            returnItem.SetDescription(string.Concat(m_communication.Name, ResourceStrings.FromMilliseconds(162190)));

            switch (parsedMessageType)
            {
                case LogMessageTypes.Heartbeat:
                    returnItem.ThenApply(x =>
                    {
                        x.Transition = ReviewBase.Transitions.LiftPhoneHeartBeatFail;
                        x.Level = ReviewBase.Levels.Level6;
                    })
                    .AppendDescription(string.Format(ResourceStrings.FromMilliseconds(162197), message.RootName));
                    break;

                case LogMessageTypes.Allocation:
                    HandleAllocationLogMessage(returnItem, message);
                    break;

                case LogMessageTypes.Access:
                // Both spellings of the member go to the same handler.
                case LogMessageTypes.Acccess:
                    HandleAccessLogMessage(returnItem, message);
                    break;

                case LogMessageTypes.Availability:
                    HandleAvailabilityLogMessage(returnItem, message);
                    break;

                case LogMessageTypes.FailedAllocation:
                    HandleFailedAllocationMessage(returnItem, message);
                    break;

                case LogMessageTypes.TimingsList:
                    HandleTimingsListMessage(returnItem, message);
                    break;

                case LogMessageTypes.ActiveTimings:
                    HandleActiveTimingsMessage(returnItem, message);
                    break;

                // Any parsed type without its own case gets a general event whose description
                // joins the values of all the node's attributes.
                default:
                    returnItem.AppendDescription(string.Format(ResourceStrings.FromMilliseconds(162242),
                        message.RootName,
                        parsedMessageType,
                        string.Join(ResourceStrings.FromMilliseconds(2954), node.Attributes.Cast<XmlAttribute>().Select(x => x.Value))));
                    returnItem.ThenApply(x =>
                    {
                        x.Transition = ReviewBase.Transitions.LiftGeneralEvent;
                        x.Level = ReviewBase.Levels.Level5;
                    });
                    break;
            }

            // The cast gives null when the stored controller is not a Controller, leaving the
            // review without one.
            returnItem.Controller = m_integration as Controller;

            // Generation time is stamped here, after the handler, and the handlers themselves
            // never build.
            return returnItem.WithTimeGenerated().Build();
        }

        /// <summary>
        /// Allocation: resolves the allocated and the restricted floor identifiers through the
        /// cache, writes both as floor names (or raw IDs when uncached), and sets user, floors and
        /// enabled flag. Every attribute read through the indexer must be present, since a missing
        /// one returns null and .Value then throws.
        /// </summary>
        private void HandleAllocationLogMessage(ReviewBuilder returnItem, XmlEventEnvelope message)
        {
            string scid = message.RootName;
            XmlNode xmlDetails = message.XmlEvent;

            string userText = XmlNodeExtensions.ReadServiceSetting(xmlDetails, m_communication);
            string fullName = XmlNodeExtensions.BuildFullName(xmlDetails);

            string floorPlatformID = xmlDetails.Attributes[ResourceStrings.FromMilliseconds(148767)].Value;
            LiftFloor floor = GetFloor(floorPlatformID);
            string floorName = FilterFloor(floorPlatformID);

            string restrictedFloorID = xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162291)].Value;
            LiftFloor floorRestriction = GetFloor(restrictedFloorID);
            string restrictedFloorName = FilterFloor(restrictedFloorID);

            // The formatted part names the listed attributes; BuildPhysicalLiftString then appends
            // every other attribute, leaving out those already listed.
            returnItem.AppendDescription(string.Format(ResourceStrings.FromMilliseconds(162300),
                    scid,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162434)].Value,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(154785)].Value,
                    fullName,
                    floorName,
                    restrictedFloorName))
                .Append(BuildPhysicalLiftString(xmlDetails,
                    ResourceStrings.FromMilliseconds(162443),
                    ResourceStrings.FromMilliseconds(162462),
                    ResourceStrings.FromMilliseconds(162434),
                    ResourceStrings.FromMilliseconds(154785),
                    ResourceStrings.FromMilliseconds(148767),
                    ResourceStrings.FromMilliseconds(162291)));

            // The user ID is parsed from the text ReadServiceSetting takes from the XML under
            // these settings.
            ReviewBuilder builder = returnItem.WithActorId(SchindlerLiftService2.ParseUserId(m_communication, userText));

            // Enabled only when the settings do not disable user moves on allocation and the
            // restricted floor is cached with an Area; an uncached restricted ID gives null and so
            // false.
            bool enabled = !m_communication.SDLPort_bDisableUserMoveOnAllocation && floorRestriction?.Area != null;

            // Nested calls apply enabled first, then the allocated floor, then the restricted
            // floor's area.
            LiftFloorExtensions.SetFloorArea(
                    LiftFloorExtensions.SetFloor(
                        LiftFloorExtensions.SetEnabled(builder, enabled),
                        floor),
                    floorRestriction)
                .ThenApply(x =>
                {
                    x.Transition = ReviewBase.Transitions.RequestGranted;
                    x.Level = ReviewBase.Levels.Level3;
                });
        }

        /// <summary>
        /// Access: same floor resolution as allocation, but the access result attribute picks
        /// between two transitions and descriptions, and it is kept on the review.
        /// </summary>
        private void HandleAccessLogMessage(ReviewBuilder returnItem, XmlEventEnvelope message)
        {
            string scid = message.RootName;
            XmlNode xmlDetails = message.XmlEvent;

            string userText = XmlNodeExtensions.ReadServiceSetting(xmlDetails, m_communication);
            string fullName = XmlNodeExtensions.BuildFullName(xmlDetails);

            string floorPlatformID = xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162479)].Value;
            LiftFloor floor = GetFloor(floorPlatformID);
            string floorName = FilterFloor(floorPlatformID);

            string restrictedFloorID = xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162488)].Value;
            LiftFloor floorRestriction = GetFloor(restrictedFloorID);
            string restrictedFloorName = FilterFloor(restrictedFloorID);

            string accessResult = xmlDetails.Attributes[ResourceStrings.FromMilliseconds(154837)].Value;

            // Invariant, case-insensitive comparison against a fixed resource text; a match
            // selects the first branch and its floor-name description.
            if (string.Compare(accessResult, ResourceStrings.FromMilliseconds(162493), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                returnItem.ThenApply(x => x.Transition = ReviewBase.Transitions.RequestLiftingAPersonWithoutAValidFloorID)
                    .AppendDescription(string.Format(ResourceStrings.FromMilliseconds(162508),
                        scid,
                        xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162434)].Value,
                        xmlDetails.Attributes[ResourceStrings.FromMilliseconds(154785)].Value,
                        fullName,
                        floorName,
                        restrictedFloorName))
                    .Append(BuildPhysicalLiftString(xmlDetails,
                        ResourceStrings.FromMilliseconds(154837),
                        ResourceStrings.FromMilliseconds(162443),
                        ResourceStrings.FromMilliseconds(162462),
                        ResourceStrings.FromMilliseconds(162434),
                        ResourceStrings.FromMilliseconds(154785),
                        ResourceStrings.FromMilliseconds(162479),
                        ResourceStrings.FromMilliseconds(162488)));
            }
            else
            {
                // Any other result uses a shorter description without floor names, and fewer tags
                // are excluded, so the floor attributes appear in the appended attribute list
                // instead.
                returnItem.ThenApply(x => x.Transition = ReviewBase.Transitions.RequestGrantedScanRequired)
                    .AppendDescription(string.Format(ResourceStrings.FromMilliseconds(162654),
                        scid,
                        xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162434)].Value,
                        xmlDetails.Attributes[ResourceStrings.FromMilliseconds(154785)].Value,
                        accessResult))
                    .Append(BuildPhysicalLiftString(xmlDetails,
                        ResourceStrings.FromMilliseconds(154837),
                        ResourceStrings.FromMilliseconds(162434),
                        ResourceStrings.FromMilliseconds(154785)));
            }

            ReviewBuilder builder = returnItem.WithActorId(SchindlerLiftService2.ParseUserId(m_communication, userText));

            // Reads back the transition chosen above, so enabled can be true only for the first
            // branch; with any other result it stays false whatever the settings and floor area.
            bool enabled = floorRestriction?.Area != null
                && !m_communication.SDLPort_bDisableUserMoveOnAccess
                && returnItem.Transition == ReviewBase.Transitions.RequestLiftingAPersonWithoutAValidFloorID;

            LiftFloorExtensions.SetFloorArea(
                    LiftFloorExtensions.SetFloor(
                        LiftFloorExtensions.SetEnabled(builder, enabled),
                        floor),
                    floorRestriction)
                .ThenApply(x =>
                {
                    // The raw access result text is kept in Object2 alongside the level.
                    x.Object2 = accessResult;
                    x.Level = ReviewBase.Levels.Level3;
                });
        }

        /// <summary>
        /// Availability: no floor lookup; four attributes go into the formatted text and are
        /// excluded from the appended list, which then holds only the rest.
        /// </summary>
        private void HandleAvailabilityLogMessage(ReviewBuilder returnItem, XmlEventEnvelope message)
        {
            string scid = message.RootName;
            XmlNode xmlDetails = message.XmlEvent;

            returnItem.AppendDescription(string.Format(ResourceStrings.FromMilliseconds(162737),
                    scid,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162434)].Value,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(154785)].Value,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162873)].Value,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(145973)].Value))
                .Append(BuildPhysicalLiftString(xmlDetails,
                    ResourceStrings.FromMilliseconds(162434),
                    ResourceStrings.FromMilliseconds(154785),
                    ResourceStrings.FromMilliseconds(162873),
                    ResourceStrings.FromMilliseconds(145973)));

            returnItem.ThenApply(x =>
            {
                x.Level = ReviewBase.Levels.Level5;
                x.Transition = ReviewBase.Transitions.RequestEIS;
            });
        }

        /// <summary>
        /// Failed allocation reads the floor attribute with a null check, so a missing floor
        /// attribute leaves the floor null; the other attributes read below must be present.
        /// </summary>
        private void HandleFailedAllocationMessage(ReviewBuilder returnItem, XmlEventEnvelope message)
        {
            string scid = message.RootName;
            XmlNode xmlDetails = message.XmlEvent;

            string userText = XmlNodeExtensions.ReadServiceSetting(xmlDetails, m_communication);

            XmlAttribute floorAttribute = xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162880)];
            string floorPlatformID = floorAttribute?.Value;

            LiftFloor floor = GetFloor(floorPlatformID);

            // The floor name is appended with a separator only when the floor is cached and has a
            // non-empty name; otherwise that format argument is empty.
            returnItem.WithActorId(SchindlerLiftService2.ParseUserId(m_communication, userText))
                .ThenApply(x =>
                {
                    x.Transition = ReviewBase.Transitions.RequestGrantedAlreadyAllocated;
                    x.Level = ReviewBase.Levels.Level3;
                })
                .AppendDescription(string.Format(ResourceStrings.FromMilliseconds(162891),
                    scid,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(162434)].Value,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(154785)].Value,
                    xmlDetails.Attributes[ResourceStrings.FromMilliseconds(92499)].Value,
                    string.IsNullOrEmpty(floor?.Name) ? "" : string.Concat(ResourceStrings.FromMilliseconds(2954), floor.Name)))
                .Append(BuildPhysicalLiftString(xmlDetails,
                    ResourceStrings.FromMilliseconds(162434),
                    ResourceStrings.FromMilliseconds(154785),
                    ResourceStrings.FromMilliseconds(92499),
                    ResourceStrings.FromMilliseconds(162880)));

            // Sets the area from the cached floor of the failed allocation.
            LiftFloorExtensions.SetFloorArea(returnItem, floor);
        }

        /// <summary>
        /// Timings list: each child node names one lift by id and name; the pairs are stored for
        /// later active-timings messages and listed in the description.
        /// </summary>
        private void HandleTimingsListMessage(ReviewBuilder returnItem, XmlEventEnvelope message)
        {
            string scid = message.RootName;
            XmlNode xmlDetails = message.XmlEvent;

            returnItem.AppendDescription(string.Format(ResourceStrings.FromMilliseconds(162988), scid));

            // Cleared first, so lifts missing from the latest list are forgotten; a repeated id
            // within one list keeps its last name.
            m_physicalLiftNames.Clear();

            foreach (XmlNode element in xmlDetails.ChildNodes)
            {
                // Each child must carry both attributes, otherwise .Value on a null attribute
                // throws.
                string liftId = element.Attributes[ResourceStrings.FromMilliseconds(3385)].Value;
                string liftName = element.Attributes[ResourceStrings.FromMilliseconds(11052)].Value;

                m_physicalLiftNames[liftId] = liftName;

                returnItem.AppendDescription(string.Format(ResourceStrings.FromMilliseconds(163037), liftId, liftName));
            }

            returnItem.ThenApply(x =>
            {
                x.Transition = ReviewBase.Transitions.LiftTimingsList;
                x.Level = ReviewBase.Levels.Level6;
            });
        }

        private void HandleActiveTimingsMessage(ReviewBuilder returnItem, XmlEventEnvelope message)
        {
            string scid = message.RootName;
            XmlNode xmlDetails = message.XmlEvent;

            // With child nodes each lift is named through GetLiftName; with none a different fixed
            // text is written.
            if (xmlDetails.HasChildNodes)
            {
                returnItem.AppendDescription(string.Format(ResourceStrings.FromMilliseconds(163062), scid));

                // Evaluated lazily, inside string.Join; an exception from GetLiftName there leaves
                // GetReview without a review.
                IEnumerable<string> liftNames = xmlDetails.ChildNodes
                    .Cast<XmlNode>()
                    .Select(GetLiftName);

                returnItem.AppendDescription(string.Join(ResourceStrings.FromMilliseconds(2954), liftNames));
            }
            else
            {
                returnItem.AppendDescription(string.Format(ResourceStrings.FromMilliseconds(163121), scid));
            }

            returnItem.ThenApply(x =>
            {
                x.Transition = ReviewBase.Transitions.LiftActiveTimings;
                x.Level = ReviewBase.Levels.Level5;
            });
        }

        /// <summary>
        /// Display name for a floor identifier: for example "7" cached as a floor named Lobby gives
        /// Lobby, while an uncached "7" gives "7".
        /// </summary>
        private string FilterFloor(string floorNumber)
        {
            LiftFloor floor = GetFloor(floorNumber);
            return floor?.Name ?? floorNumber;
        }

        private LiftFloor GetFloor(string floorNumber)
        {
            LiftFloor result = null;

            // The null check is needed because ConcurrentDictionary.TryGetValue throws
            // ArgumentNullException for a null key, and the failed-allocation handler can pass
            // null.
            if (floorNumber == null)
            {
                return result;
            }

            // TryGetValue leaves result null when the identifier is not cached.
            m_disabledFloors.TryGetValue(floorNumber, out result);
            return result;
        }

        /// <summary>
        /// Formats each attribute whose name is not in tags. For example, attributes a, b and c
        /// with tags {a} give two formatted entries joined by the separator and wrapped in the
        /// outer format.
        /// </summary>
        private static string BuildPhysicalLiftString(XmlNode xmlDetails, params string[] tags)
        {
            HashSet<string> excludedNames = new HashSet<string>(tags);

            IEnumerable<XmlAttribute> xmls = xmlDetails.Attributes
                .Cast<XmlAttribute>()
                .Where(x => !excludedNames.Contains(x.Name));

            var returnString = xmls.Select(x => string.Format(ResourceStrings.FromMilliseconds(282941), x.Name, x.Value));

            // Count enumerates the query; when every attribute is excluded the empty string is
            // returned, so nothing is appended.
            return returnString.Count() > 0
                ? string.Format(ResourceStrings.FromMilliseconds(163184), string.Join(ResourceStrings.FromMilliseconds(2954), returnString))
                : string.Empty;
        }

        private string GetLiftName(XmlNode element)
        {
            // A child node without the id attribute throws.
            if (element.Attributes[ResourceStrings.FromMilliseconds(3385)] == null)
            {
                throw new Exception(ResourceStrings.FromMilliseconds(163195));
            }

            string liftId = element.Attributes[ResourceStrings.FromMilliseconds(3385)].Value;

            // An id not seen in the last timings list is shown through a fallback format that
            // contains the id.
            if (!m_physicalLiftNames.ContainsKey(liftId))
            {
                return string.Format(ResourceStrings.FromMilliseconds(163286), liftId);
            }

            return m_physicalLiftNames[liftId];
        }
    }
}
