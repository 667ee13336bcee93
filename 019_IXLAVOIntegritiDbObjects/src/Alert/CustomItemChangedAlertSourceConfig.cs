using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    /// <summary>
    /// An <see cref="AlertSourceConfig"/> that alerts when the data in an <see cref="IEntityObject"/> fulfills a <see cref="FilterExpression"/>.
    /// The <see cref="FilterExpression"/> references data in a target <see cref="IEntityObject"/> as opposed to a generic <see cref="Message"/>.
    /// <see cref="Message"/> can make use of the new serialization that has been introduced into <see cref="AlertSourceConfig.MessageFormat"/>.
    /// </summary>
    [TypeId(AlertSourceType.CustomItemChanged)]
    [Union]
    public class CustomItemChangedAlertSourceConfig : AlertSourceConfig
    {        
        /// <summary>
        /// Creates a new instance of the <see cref="CustomItemChangedAlertSourceConfig"/> object.
        /// </summary>
        public CustomItemChangedAlertSourceConfig() : base()
        {
            // This can reference any Field within the target entity.
            MessageFormat = "{" + nameof(CustomItemInstance.Name) + "}" + " changed to " + "{" + nameof(CustomItemInstance.Description) + "}";
            
            // Default to an "And" operation that will always be true.
            FilterExpression = new AggregateExpression
                               {OperatorType = GroupOperator.And};
        }

        /// <remarks>
        /// Creates a short identifier for this alert source type.
        /// </remarks>
        public override AlertSourceType SourceType
        {
            get { return AlertSourceType.CustomItemChanged; }
        }

        /// <summary>
        /// Holds a <see cref="FilterExpression"/> that allows for further customisation of the conditions under which an alert will be generated.
        /// </summary>
        public FilterExpression FilterExpression
        {
            // The deserialized object is cached after the first read; setting XmlFilterExpression
            // directly does not clear this cache, so a stale filter can be returned until
            // FilterExpression is assigned.
            get { return m_FilterExpression ?? (m_FilterExpression = SerializeHelper.DeserializeItem<FilterExpression>(XmlFilterExpression)); }
            set
            {
                XmlFilterExpression = SerializeHelper.SerializeItem(value);
                // The cache is cleared rather than set to value, so the next read deserializes
                // from XML and never shares the caller's instance.
                m_FilterExpression = null;
            }
        }
        private FilterExpression m_FilterExpression;

        /// <summary>
        /// XmlFilterExpression is the stored form of FilterExpression; both the constructor default
        /// and every FilterExpression assignment write it.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlFilterExpression
        {
            get;
            set;
        }

        /// <summary>
        /// The stored value is limited to 150 characters.
        /// </summary>
        [Column]
        [MaxLength(150)]
        public string FieldToGroupBy
        {
            get;
            set;
        }
    }
}
