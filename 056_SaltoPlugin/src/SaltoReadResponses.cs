/*
 * Holds lists of zone, group, timed period table and timezone table records, one response class
 * per kind, each overriding GetMaxID and RemoveID from SaltoReadResponse over its own list. Two
 * more classes shape XML: an error read from an Exception element, and a list of audit trail
 * events.
 */
using DevExpress.XtraEditors;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using static IXLAVO.Integriti.Integration.IntegritiIntegrationPluginV1;
using static System.Net.Mime.MediaTypeNames;
using static System.Windows.Forms.LinkLabel;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static SaltoPlugin.SaltoCommunicationClass;
namespace SaltoPlugin
{
    public class SaltoZoneReadResponse : SaltoReadResponse
    {
        private List<SaltoDBZone> _saltoDBZoneList;

        public SaltoZoneReadResponse()
        {
        }

        public List<SaltoDBZone> SaltoDBZoneList
        {
            get { return _saltoDBZoneList; }
            set { _saltoDBZoneList = value; }
        }

        /// <summary>
        /// Compares ExtZoneID values as strings with the default string comparer. An empty list
        /// gives null, and a list that was never set throws.
        /// </summary>
        public override string GetMaxID()
        {
            return SaltoDBZoneList.Select(x => x.ExtZoneID).Max();
        }

        public override void RemoveID(string id)
        {
            // ToList takes a snapshot first, because removing from the list while Where is still
            // reading it would throw. Every record with a matching ID is removed, and an ID that
            // is not found changes nothing.
            foreach (SaltoDBZone zone in SaltoDBZoneList.Where(x => x.ExtZoneID == id).ToList())
            {
                SaltoDBZoneList.Remove(zone);
            }
        }
    }

    public class SaltoGroupReadResponse : SaltoReadResponse
    {
        private List<SaltoDBGroup> _saltoGroupList;

        public SaltoGroupReadResponse()
        {
        }

        public List<SaltoDBGroup> SaltoDBGroupList
        {
            get { return _saltoGroupList; }
            set { _saltoGroupList = value; }
        }

        public override string GetMaxID()
        {
            // Same string comparison as the zone version: an empty list returns null.
            return SaltoDBGroupList.Select(x => x.ExtGroupID).Max();
        }

        public override void RemoveID(string id)
        {
            foreach (SaltoDBGroup group in SaltoDBGroupList.Where(x => x.ExtGroupID == id).ToList())
            {
                SaltoDBGroupList.Remove(group);
            }
        }
    }

    public class SaltoTimedPeriodTableReadResponse : SaltoReadResponse
    {
        private List<SaltoDBTimedPeriodTable> _saltoDBTimedPeriodTableList;

        public SaltoTimedPeriodTableReadResponse()
        {
        }

        public List<SaltoDBTimedPeriodTable> SaltoDBTimedPeriodTableList
        {
            get { return _saltoDBTimedPeriodTableList; }
            set { _saltoDBTimedPeriodTableList = value; }
        }

        public override string GetMaxID()
        {
            // Converts each ID to int before comparing, so IDs "9" and "10" give "10". A null ID
            // counts as 0, a non-numeric ID throws FormatException, and an empty list throws
            // InvalidOperationException.
            return SaltoDBTimedPeriodTableList.Select(x => Convert.ToInt32(x.TimedPeriodTableID)).Max().ToString();
        }

        public override void RemoveID(string id)
        {
            // Matches on the raw string, so "07" does not remove an entry stored as "7", even
            // though GetMaxID treats the two as equal.
            foreach (SaltoDBTimedPeriodTable timedperiod in SaltoDBTimedPeriodTableList.Where(x => x.TimedPeriodTableID == id).ToList())
            {
                SaltoDBTimedPeriodTableList.Remove(timedperiod);
            }
        }
    }

    public class SaltoTimezoneTableReadResponse : SaltoReadResponse
    {
        private List<SaltoDBTimezoneTable> _saltoDBTimezoneTableList;

        public SaltoTimezoneTableReadResponse()
        {
        }

        public List<SaltoDBTimezoneTable> SaltoDBTimezoneTableList
        {
            get { return _saltoDBTimezoneTableList; }
            set { _saltoDBTimezoneTableList = value; }
        }

        public override string GetMaxID()
        {
            // Same numeric conversion as the timed period table version, with the same empty-list
            // and format behaviour.
            return SaltoDBTimezoneTableList.Select(x => Convert.ToInt32(x.TimezoneTableID)).Max().ToString();
        }

        public override void RemoveID(string id)
        {
            foreach (SaltoDBTimezoneTable timezone in SaltoDBTimezoneTableList.Where(x => x.TimezoneTableID == id).ToList())
            {
                SaltoDBTimezoneTableList.Remove(timezone);
            }
        }
    }

    /// <summary>
    /// XmlSerializer maps an element named Exception to this class and its Code and Message
    /// children to the properties below.
    /// </summary>
    [XmlType(TypeName = "Exception")]
    public class SaltoException
    {
        public SaltoException()
        {
        }

        private string _code;

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _message;

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

    }

    public class SaltoDBAuditTrailList : SaltoParamsClass
    {
        public SaltoDBAuditTrailList()
        {
        }

        private List<SaltoDBAuditTrailEvent> _eventList;

        /// <summary>
        /// Items are written inside a SaltoDBAuditTrail wrapper element instead of one named
        /// EventList.
        /// </summary>
        [XmlArray("SaltoDBAuditTrail")]
        public List<SaltoDBAuditTrailEvent> EventList
        {
            get { return _eventList; }
            set { _eventList = value; }
        }
    }
}
