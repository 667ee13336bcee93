using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Database Object of Filter
    /// </summary>
    [Serializable, Table]
    [EntityDisplayName("Filter", "Filters")]
    [AssociatedEntityTypeProperty("TargetTypeName")]
    public class DBObjectFilter : IntegritiObject
    {
        /// <summary>
        /// Not serialized because the type is rebuilt from TargetTypeName on demand.
        /// </summary>
        [NonSerialized]
        private Type _targetType;

        public DBObjectFilter()
        {
        }

        /// <summary>
        /// Unique identifier for this object.
        /// </summary>
        [ReadOnly(true)]
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        [IRDescription("The ID of this object in the database.")]
        [IRDisplayName("Database ID")]
        public long ID { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();
        }

        [Column]
        public string TargetTypeName { get; set; }

        [XmlIgnore]
        [IRDescription("This query is intended to return a collection of this object / entity type")]
        [IRDisplayName("Type")]
        [PersistedProperty("TargetTypeName")]
        public Type TargetType
        {
            get
            {
                // The type is resolved only once and cached; a name that cannot be resolved stays
                // null and is looked up again on every read.
                if (null == _targetType && !string.IsNullOrEmpty(TargetTypeName))
                {
                    // A bare full name is looked up in the loaded assemblies too, so a type
                    // outside the calling assembly or mscorlib is found.
                    _targetType = ReflectionHelper.GetType(TargetTypeName);
                }
                return _targetType;
            }
            set
            {
                // The cache and the stored name are set together so the getter never resolves a
                // stale name.
                _targetType = value;
                if (value != null)
                    TargetTypeName = value.FullName;
                else
                    TargetTypeName = null;
            }
        }

       


        public override string ToString()
        {
            // Returns Name unchanged, which may be null.
            return Name;
        }

        public FilterExpression FilterExpression
        {
            // Each read deserializes a new instance, so changes made to the returned object are
            // lost unless it is assigned back.
            get => SerializeHelper.DeserializeItem<FilterExpression>(XmlFilterExpression);
            set => XmlFilterExpression = SerializeHelper.SerializeItem(value);
        }

        [Column(FieldType = DbType.Xml)]
        public string XmlFilterExpression { get; set; }

        /// <summary>
        /// Theme to apply to UI elements that present this object.
        /// </summary>
        [IRDisplayName("Display Theme")]
        [IRDescription("Select a Display Theme to customize the colour scheme of the resulting Filter.")]
        [ManyToOne(ColumnName = "DisplayTheme_ID", CascadeDelete = CascadeType.Cascade | CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade | CascadeType.Cascade)]
        public DisplayTheme Theme { get; set; }

        /// <summary>
        /// Serialized form of the <see cref="ReviewTimeFilter"/>.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string ReviewTimeFilterSerialized { get; set; }

       
        
        public ReviewTimeFilter ReviewTimeFilter
        {
            get
            {
                var search = SerializeHelper.DeserializeItem<ReviewTimeFilter>(ReviewTimeFilterSerialized);
                // When nothing is stored, or it deserializes to null, callers get a fresh one-hour
                // recent window instead of null; this default is not written back until the setter
                // runs.
                return search ?? new RecentReviewTimeFilter(TimeSpan.FromHours(1));
            }
            set => ReviewTimeFilterSerialized = SerializeHelper.SerializeItem(value);
        }

        /// <summary>
        /// Serialized form of the <see cref="ReviewDataFilter"/>.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string ReviewDataFilterSerialized { get; set; }

        public FilterExpression ReviewDataFilter
        {
            // Each read yields a new instance; modify it and assign it back for the change to be
            // saved.
            get => SerializeHelper.DeserializeItem<FilterExpression>(ReviewDataFilterSerialized);
            set => ReviewDataFilterSerialized = SerializeHelper.SerializeItem(value);
        }

        [Column]
        public bool FinalizedAlertsOnly { get; set; }
        /// <summary>
        /// Stored as a whole number of days; the shown code applies no range check.
        /// </summary>
        [Column]
        public int FinalizedAlertsDaysAgo { get; set; }

        /// <summary>
        /// Controls whether or not this Filter should appear on the Ribbon.
        /// </summary>
        [Column]
        [IRDisplayName("Show In Ribbon")]
        [IRDescription("Enable to show a link to view this filter directly from the ribbon in System Designer or Gatekeeper.")]
        public bool ShowInRibbon { get; set; }

        /// <summary>
        /// Controls what application this Filter should be shown on from the Ribbon. 
        /// </summary>
        [IRDisplayName("Ribbon Client Type")]
        [Column]
        [IRDescription("Select whether this Filter should be shown in System Designer or GateKeeper.")]
        public ClientApplicationType RibbonClientType { get; set; }

        /// <summary>
        /// Controls what page the Filter for this Filter should appear on the Ribbon.
        /// </summary>
        [Column]
        [IRDisplayName("Ribbon Page")]
        [IRDescription("Select the page of the ribbon this Filter should be shown in. This should be the name of the tab in the ribbon to show the Filter.")]
        public RibbonPages RibbonPage { get; set; }

        /// <summary>
        /// Controls the group the Filter for this Filter should be shown in.
        /// </summary>
        [Column]
        [IRDescription("Select the group in the ribbon this filter should be shown in. This is the sub-grouping inside of the page.")]
        [IRDisplayName("Ribbon Group")]
        public RibbonGroups RibbonGroup { get; set; }
    }
}
