/*
 * Holds one event read from XML by XmlSerializer. The element's attributes fill the string and
 * bool properties as they are, without parsing, and its variable-body child fills VariableBody.
 * Properties turns the body's entries into a key-to-value dictionary the first time it is read.
 * That dictionary is then cached in a field, so assigning a new VariableBody afterwards does not
 * change what Properties returns.
 */
namespace TorreNo
{
    using System.Collections.Generic;
    using System.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "event")]
    public class DormakabaEvent
    {
        private bool cacknowledgedField;
        private string ccorrelationIDField;
        private string ccounterField;
        private string ceventSourceField;
        private string cgroupsField;
        private string clogLevelField;
        private string cmessageIDField;
        private string cpriorityField;
        private string ctimeStampField;
        /// <summary>
        /// Mirrors the variable-body child element. It stays null when the element is absent, which
        /// LoadProperty allows for.
        /// </summary>
        private DormakabaEventPropertyCollection cvariableBodyField;
        /// <summary>
        /// Cache for Properties. It is null until Properties is first read.
        /// </summary>
        private Dictionary<string, string> cpropertiesDictionary;

        public DormakabaEvent()
        {
        }

        [System.Xml.Serialization.XmlAttributeAttribute("acknowledged_by_host")]
        public bool AcknowledgedByHost
        {
            get { return this.cacknowledgedField; }
            set { this.cacknowledgedField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("correlation_id")]
        public string CorrelationID
        {
            get { return this.ccorrelationIDField; }
            set { this.ccorrelationIDField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("counter")]
        public string Counter
        {
            get { return this.ccounterField; }
            set { this.ccounterField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("event_source")]
        public string EventSource
        {
            get { return this.ceventSourceField; }
            set { this.ceventSourceField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("groups")]
        public string Groups
        {
            get { return this.cgroupsField; }
            set { this.cgroupsField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("log_level")]
        public string LogLevel
        {
            get { return this.clogLevelField; }
            set { this.clogLevelField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("message_id")]
        public string MessageID
        {
            get { return this.cmessageIDField; }
            set { this.cmessageIDField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("priority")]
        public string Priority
        {
            get { return this.cpriorityField; }
            set { this.cpriorityField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("timestamp")]
        public string TimeStamp
        {
            get { return this.ctimeStampField; }
            set { this.ctimeStampField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("variable-body")]
        public DormakabaEventPropertyCollection VariableBody
        {
            get { return this.cvariableBodyField; }
            set { this.cvariableBodyField = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this derived dictionary out of serialization. It is built from
        /// VariableBody rather than read from the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, string> Properties
        {
            get
            {
                // The null check makes the build happen only once. Every later read returns the
                // same dictionary instance.
                if (this.cpropertiesDictionary == null)
                {
                    this.LoadProperty();
                }

                return this.cpropertiesDictionary;
            }
        }

        /// <summary>
        /// Flattens VariableBody.Entries into a new dictionary and stores it in the cache field. A
        /// missing body or a null entry list gives an empty dictionary rather than null.
        /// </summary>
        private void LoadProperty()
        {
            var propDict = new Dictionary<string, string>();

            if (this.VariableBody != null && this.VariableBody.Entries != null)
            {
                foreach (var entry in this.VariableBody.Entries)
                {
                    // The indexer overwrites on a repeated key, so the last entry wins: entries
                    // (door, 1) then (door, 2) give door = 2. An entry with a null key makes the
                    // indexer throw ArgumentNullException.
                    propDict[entry.Key] = entry.Value;
                }
            }

            this.cpropertiesDictionary = propDict;
        }
    }
}
