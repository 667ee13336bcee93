/*
 * Polls audit entries in batches to find users whose cards or custom field values changed, and
 * queues their IDs for later processing. LoadNewAudits reads entries after the checkpoint held in
 * AuditUTCTimeStamp and AuditID, queues the card's user ID or the entry's EntityID, skips IDs
 * already handled at or after the entry's time, and then advances the checkpoint. TryDequeueUser
 * and DequeueUsers take IDs off the queue, load each User and record its ModifiedDate, or
 * DateTime.MinValue when none is found, as the processed time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    internal class AuditSyncService
    {
        /// <summary>
        /// Largest number of audit entries one LoadNewAudits call reads.
        /// </summary>
        public const int BatchSize = 20;

        private DateTime auditUtcTimeStamp;
        private long auditId;
        /// <summary>
        /// Written only when an ID is dequeued, so an ID that is still queued has no entry here and
        /// can be queued again.
        /// </summary>
        private Dictionary<long, DateTime> lastProcessed = new Dictionary<long, DateTime>();
        private Queue<long> pendingIds = new Queue<long>();
        /// <summary>
        /// If a custom field value audit's changeset contains any of these element names, the
        /// change is queued.
        /// </summary>
        private HashSet<string> changesetElements = new HashSet<string>();
        /// <summary>
        /// Field definition IDs added through ExcludeField; a custom field audit that touches one
        /// of these definitions is queued.
        /// </summary>
        private HashSet<int> customFieldIds = new HashSet<int>();
        private object syncRoot = new object();

        public AuditSyncService(string[] elementNames)
        {
            changesetElements = new HashSet<string>(elementNames);
            customFieldIds = new HashSet<int>();
        }

        public AuditSyncService()
            : this(new[] { "Automation", "DateTimeLastPolled", "DateTimeLastUpdated", "DetailsUpdated", "HealthLastUpdatedOn", "LastTimeAuditViewed", "PointOfContactActive", "PointOfContactFIFOBypass" })
        {
        }

        public DateTime AuditUTCTimeStamp 
        { 
            get => auditUtcTimeStamp; 
            set => auditUtcTimeStamp = value; 
        }

        public long AuditID 
        { 
            get => auditId; 
            set => auditId = value; 
        }

        /// <summary>
        /// The next LoadNewAudits reads entries with UTCDateTime at or after timeStamp and ID
        /// greater than id.
        /// </summary>
        public void UpdateCheckpoint(DateTime timeStamp, long id)
        {
            AuditUTCTimeStamp = timeStamp;
            AuditID = id;
        }

        public void ExcludeField(int customFieldId)
        {
            customFieldIds.Add(customFieldId);
        }

        public bool HasPendingIds()
        {
            lock (syncRoot)
            {
                return pendingIds.Count > 0;
            }
        }

        public bool TryDequeueUser(ISession session, out User user, out long id)
        {
            lock (syncRoot)
            {
                user = null;
                id = -1;

                if (pendingIds.Count == 0)
                {
                    return false;
                }

                id = pendingIds.Dequeue();
                user = session.GetObject<User>(id);

                // Recording MinValue for a missing user lets any later audit entry for this ID
                // queue it again.
                if (user == null)
                {
                    SetLastProcessed(id, DateTime.MinValue);
                }
                else
                {
                    SetLastProcessed(id, user.ModifiedDate);
                }

                return true;
            }
        }

        public int DequeueUsers(ISession session, int count, out List<long> ids, out List<User> users)
        {
            lock (syncRoot)
            {
                ids = new List<long>();
                users = new List<User>();

                // Removes up to count IDs from the front of the queue. A count of zero or
                // less returns an empty list.
                foreach (var pendingId in pendingIds.Take(count).ToList())
                {
                    // Enumeration runs over a ToList snapshot, so dequeuing here does not change
                    // the sequence being looped; the ID dequeued is the same as pendingId.
                    long userId = pendingIds.Dequeue();

                    var user = session.GetObject<User>(userId);
                    ids.Add(userId);
                    // A null is added when no User exists, so ids and users stay aligned by index.
                    users.Add(user);

                    if (user == null)
                    {
                        SetLastProcessed(userId, DateTime.MinValue);
                    }
                    else
                    {
                        SetLastProcessed(userId, user.ModifiedDate);
                    }
                }

                return ids.Count;
            }
        }

        public void EnqueueId(long id)
        {
            lock (syncRoot)
            {
                pendingIds.Enqueue(id);
            }
        }

        private void SetLastProcessed(long id, DateTime processedAt)
        {
            lastProcessed[id] = processedAt;
        }

        public bool LoadNewAudits(ISession session)
        {
            // The checkpoint needs both a time at or after the timestamp and a larger ID, so an
            // entry sharing the last timestamp is read only if its ID is higher.
            var auditEntries = session.CreateLinqQuery<AuditEntry>()
                .Where(entry => entry.UTCDateTime >= this.AuditUTCTimeStamp && entry.ID > this.AuditID && (entry.EntityType == "IXLAVO.Integriti.DbObjects.CustomFieldValue" || entry.EntityType == "IXLAVO.Integriti.DbObjects.User"))
                .OrderBy(entry => entry.UTCDateTime)
                .Take(BatchSize)
                .ToList();

            // Select is lazy: each entry's card or custom field lookup runs inside the foreach
            // below, one entry at a time, before the lock is taken.
            var candidates = auditEntries.Select(entry =>
            {
                long id = 0;
                bool addToQueue = false;
                long? userId;
                // Only User-type entries can pass the card check; the custom field check is tried
                // when it fails.
                if ((addToQueue = TryGetCardUserId(entry, session, out userId)) == true)
                {
                    id = userId.Value;
                }
                else if ((addToQueue = IsCustomFieldChange(entry, session)) == true)
                {
                    id = (long)entry.EntityID;
                }
                return new { AddToQueue = addToQueue, ID = id, Timestamp = entry.UTCDateTime };
            }).Where(candidate => candidate.AddToQueue);

            foreach (var candidate in candidates)
            {
                lock (syncRoot)
                {
                    // For example, a user dequeued with ModifiedDate 10:05 skips an audit entry
                    // stamped 10:03 but queues one stamped 10:07.
                    if (IsAlreadyProcessed(candidate.ID, candidate.Timestamp))
                    {
                        continue;
                    }

                    pendingIds.Enqueue(candidate.ID);
                }
            }

            if (auditEntries.Count > 0)
            {
                // Entries are ordered by time, so the last one holds the newest timestamp in the
                // batch.
                AuditUTCTimeStamp = auditEntries.Last().UTCDateTime;
                AuditID = auditEntries.Last().ID;
            }

            // True whenever entries were read, even if none were queued, so a caller can repeat
            // until a call returns false.
            return auditEntries.Count > 0;
        }

        private bool IsAlreadyProcessed(long id, DateTime timestamp)
        {
            DateTime lastProcess;
            if (!lastProcessed.TryGetValue(id, out lastProcess))
            {
                return false;
            }

            // An equal timestamp counts as already processed.
            if (lastProcess < timestamp)
            {
                return false;
            }

            return true;
        }

        private bool IsCustomFieldChange(AuditEntry entry, ISession session)
        {
            if (entry.EntityType != "IXLAVO.Integriti.DbObjects.CustomFieldValue")
            {
                return false;
            }

            var originalValue = entry.XmlChangeToken;
            var xmlDocument = new System.Xml.XmlDocument();
            // The token is parsed before the delete check, so every custom field value entry needs
            // a well-formed XmlChangeToken or LoadXml throws.
            xmlDocument.LoadXml(originalValue);

            // Deletions are always queued, whatever the changeset holds.
            if (entry.ChangeType == AuditChangeType.Delete)
            {
                return true;
            }

            if (changesetElements.Any(elementName => HasChangesetElement(xmlDocument, elementName)))
            {
                return true;
            }

            // Each ID child is parsed as a long; values that do not parse or that match no
            // CustomFieldValue are skipped.
            foreach (System.Xml.XmlNode id in xmlDocument.SelectNodes("changeset/ID"))
            {
                long valueId;
                if (long.TryParse(id.InnerText, out valueId))
                {
                    var customFieldValue = session.GetObject<CustomFieldValue>(valueId);

                    if (customFieldValue != null)
                    {
                        var customFieldId = customFieldValue.FieldDefinitionID;
                        if (customFieldIds.Contains(customFieldId))
                        {
                            return true;
                        }
                    }
                }
            }

            // Here the field definition ID comes straight from the element's ID attribute, with no
            // lookup.
            foreach (System.Xml.XmlNode cardCustomField in xmlDocument.SelectNodes("changeset/CardCustomField"))
            {
                if (cardCustomField.Attributes["ID"].Value.TryToInt32(out var fieldId))
                {
                    if (customFieldIds.Contains(fieldId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool TryGetCardUserId(AuditEntry entry, ISession session, out long? userId)
        {
            userId = null;

            if (entry.EntityType != "IXLAVO.Integriti.DbObjects.User")
            {
                return false;
            }

            // The entry's EntityID is looked up as a Card; an entry without a card or without a
            // user on its card is not queued.
            var card = session.GetObject<Card>(entry.EntityID);
            if (card == null || card.User == null)
            {
                return false;
            }

            userId = card.User.ID;
            return true;
        }

        private static bool HasChangesetElement(System.Xml.XmlDocument xmlDocument, string elementName)
        {
            // The path is relative to the document, so changeset must be the root element.
            var node = xmlDocument.SelectSingleNode(string.Format("changeset/{0}", elementName));
            return node != null;
        }
    }
}
