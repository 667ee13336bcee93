/*
 * Holds the SALTO integration's sync state: a row version and event id marker, maps from Integriti
 * ids to SaltoEntity records for each entity kind, maps from timezone and timed period table ids
 * to lists of (SaltoEntityType, id) pairs, door and permission container time period links, and
 * flags for import and id migration.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Util.Collections;

namespace SaltoPlugin
{
    public partial class SaltoStateData
    {
        /// <summary>
        /// Only the four relation maps are created here; the six Integriti-to-Salto maps stay null
        /// until something assigns them.
        /// </summary>
        public SaltoStateData()
        {
            LastRowVersion = 0;
            LastEventID = 0;

            TimezoneTableToRelatedIDMap = new XmlDictionary<long, List<(SaltoEntityType, long)>>();
            TimedPeriodTableToRelatedIDMap = new XmlDictionary<long, List<(SaltoEntityType, long)>>();

            DoorToTimePeriodRefMap = new XmlDictionary<long, long>();
            PermissionContainerToTimePeriodRefMap = new XmlDictionary<long, HashSet<long>>();
        }

        public long LastRowVersion { get; set; }
        public int LastEventID { get; set; }


        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoUserMap { get; set; }
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoGroupMap { get; set; }
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoZoneMap { get; set; }
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoDoorMap { get; set; }
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoTimezoneTableMap { get; set; }
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoTimedPeriodTableMap { get; set; }

        public XmlDictionary<long, List<(SaltoEntityType, long)>> TimezoneTableToRelatedIDMap { get; set; }
        public XmlDictionary<long, List<(SaltoEntityType, long)>> TimedPeriodTableToRelatedIDMap { get; set; }

        /// <summary>
        /// A door maps to one time period id, while a permission container maps to a set, so adding
        /// the same id twice keeps one entry.
        /// </summary>
        public XmlDictionary<long, long> DoorToTimePeriodRefMap { get; set; }
        public XmlDictionary<long, HashSet<long>> PermissionContainerToTimePeriodRefMap { get; set; }

        public bool HasPerformedImport { get; set; }
        public bool HasPerformedIDMigration { get; set; }
    }
}
