using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    /// <summary>
    /// One audit-trail record as it travels in XML; every public read/write property maps to an
    /// element of the same name.
    /// </summary>
    public class SaltoDBAuditTrailEvent
    {
        private int _eventID;
        private string _eventDateTime;
        private string _doorID;
        private int _subjectType;
        private string _subjectID;
        private int _operation;
        private bool _isExit;

        public SaltoDBAuditTrailEvent()
        {
        }

        public int EventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public string EventDateTime
        {
            get { return _eventDateTime; }
            set { _eventDateTime = value; }
        }

        public string DoorID
        {
            get { return _doorID; }
            set { _doorID = value; }
        }

        public int SubjectType
        {
            get { return _subjectType; }
            set { _subjectType = value; }
        }

        public string SubjectID
        {
            get { return _subjectID; }
            set { _subjectID = value; }
        }

        public int Operation
        {
            get { return _operation; }
            set { _operation = value; }
        }

        public bool IsExit
        {
            get { return _isExit; }
            set { _isExit = value; }
        }

        /// <summary>
        /// Parsed from EventDateTime on every read and never serialized; a null or malformed string
        /// throws when read, not when set.
        /// </summary>
        /// <summary>The name of the record's subject (the event manager's user and card names).</summary>
        public string op1Name { get; set; }

        /// <summary>The event manager's request record sets the count it asks for here.</summary>
        public string addInfo3 { get; set; }

        [XmlIgnore()]
        public DateTimeOffset EventDateTimeDTO
        {
            get { return DateTimeOffset.Parse(EventDateTime); }
            // Writing drops the offset and any fractional seconds, so a value set here and read
            // back parses in the local offset; 14:05:09.7 +02:00 comes back as 14:05:09 at the
            // local offset.
            set { EventDateTime = value.ToString("yyyy-MM-dd HH:mm:ss"); }
        }
    }

    /// <summary>
    /// Wraps door action results so the list serializes under an OnlineDoorActionResultList
    /// element.
    /// </summary>
    public class SaltoOnlineDoorActionResultList : SaltoParamsClass
    {

        private List<SaltoOnlineDoorActionResult> _resultList;

        public SaltoOnlineDoorActionResultList()
        {
        }

        /// <summary>
        /// The list is null until set, and a null list writes no element at all.
        /// </summary>
        [XmlArray("OnlineDoorActionResultList")]
        public List<SaltoOnlineDoorActionResult> ResultList
        {
            get { return _resultList; }
            set { _resultList = value; }
        }
    }
}
