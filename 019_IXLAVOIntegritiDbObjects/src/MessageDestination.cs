/*
 * Abstract base for serializable message recipients, where subclasses supply the recipient and a
 * deferred lookup that builds destination details from a session. A qualifier entity may be
 * attached. Only its ID is serialized, because the entity itself is excluded from XML.
 */
using System;
using IXLAVO.ORM.Mapping;
using System.Collections.Generic;
using IXLAVO.ORM;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Registering the subclasses lets XmlSerializer write and read them through a
    /// MessageDestination-typed reference.
    /// </summary>
    [XmlInclude(typeof(FilterMessageDestination))]
    [XmlInclude(typeof(UserMessageDestination))]
    [XmlInclude(typeof(ConstantMessageDestination))]
    public abstract class MessageDestination
    {
        private long _QualifierID;
        private Entity _When;
        private int _CustomFieldID;
        private bool _InvertQualifier;

        [XmlIgnore]
        public abstract object Who { get; set; }

        /// <summary>
        /// Returns a function rather than a list, so details are built later against whichever
        /// session is passed in; the supplied delegate converts a User into details.
        /// </summary>
        public abstract Func<ISession,System.Collections.Generic.List<MessageDestinationDetails>> GetDestinationDetails(Func<User, MessageDestinationDetails> fieldRetriever);


        protected MessageDestination()
        {
        }

        public long QualifierID
        {
            get { return _QualifierID; }
            set { _QualifierID = value; }
        }

        public int CustomFieldID
        {
            get { return _CustomFieldID; }
            set { _CustomFieldID = value; }
        }

        [XmlIgnore]
        [TypeFilter(new [] { typeof(TimePeriod) })]
        public Entity When
        {
            get { return _When; }
            set
            {
                _When = value;
                // Keeps the serialized QualifierID in step with the entity; clearing the entity
                // stores 0.
                QualifierID = _When != null ? _When.ID : 0;
            }
        }

        public bool InvertQualifier
        {
            get { return _InvertQualifier; }
            set { _InvertQualifier = value; }
        }

        public void SetQualifier(Entity qualifier)
        {
            _When = qualifier;
            QualifierID = _When != null ? _When.ID : 0;
        }
    }
}
