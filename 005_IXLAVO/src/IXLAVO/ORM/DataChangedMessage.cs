using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace IXLAVO.ORM
{
    [Serializable]
    public class DataChangedMessage : Message
    {
        public DataChangedMessage()
        {
        }

        public DataChangedMessage(ChangeType changeType, String typeName, Object identity)
        {
            this.TypeName = typeName;
            this.ChangeType = changeType;
            // A single identity is stored as a one-item list, so readers always see a list.
            this.Identities = new List<Object>() { identity };
        }
        public DataChangedMessage(ChangeType changeType, String typeName, IEnumerable<Object> identities)
        {
            this.TypeName = typeName;
            this.ChangeType = changeType;
            // The sequence is copied, so later changes to the caller's collection do not affect
            // the message.
            this.Identities = identities.ToList();
        }

        [NonSerialized]
        private Type _entityType;
        [XmlIgnore]
        public Type EntityType
        {
            get
            {
                if (null == _entityType)
                {
                    // Resolved lazily and cached; senders write the short name (typeof(X).Name),
                    // which Type.GetType cannot find, so the ORM's types are looked up by it too. A
                    // name neither finds gives null and is retried on each access.
                    _entityType = Type.GetType(this.TypeName) ?? Engine.ORMTypeInfo.Get(this.TypeName)?.Type;
                }
                return _entityType;
            }
        }

        public string TypeName { get; set; }

        public List<Object> Identities { get; set; }

        public ChangeType ChangeType { get; set; }
    }
}
