/*
 * Intruder event alert source configuration mapped by the ORM, filtering events by site, area and
 * input through many-to-many link tables keyed on AlertSourceConfig_ID, each marked to cascade on
 * delete. Valid review categories are persisted as one serialised string column, with a typed list
 * property that writes through to it.
 */
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    /// <summary>
    /// An ORM Object to represent an intruder event alert source
    /// </summary>
    [Union]
    [TypeId(AlertSourceConfig.AlertSourceType.IntruderEvents)]
    public class IntruderEventAlertSource : ReviewAlertSourceConfig
    {
        /// <summary>
        /// Filter lists start empty rather than null on new instances.
        /// </summary>
        public IntruderEventAlertSource()
        {
            SiteFilter = new List<NavigationGroup>();
            Areas = new List<Area>();
            Inputs = new List<Input>();
        }
        public override AlertSourceType SourceType { get { return AlertSourceType.IntruderEvents; } }

        [ManyToMany("RefSiteEventSource", LocalColumnName = "AlertSourceConfig_ID", CascadeDelete = CascadeType.Cascade)]
        [IRDisplayName("Site Filter")]
        public List<NavigationGroup> SiteFilter { get; set; }

        [ManyToMany("RefIntruderEventAreas", LocalColumnName = "AlertSourceConfig_ID", CascadeDelete = CascadeType.Cascade)]
        [IRDisplayName("Area Filter")]
        public List<Area> Areas { get; set; }

        [ManyToMany("RefIntruderEventInputs", LocalColumnName = "AlertSourceConfig_ID", CascadeDelete = CascadeType.Cascade)]
        [IRDisplayName("Input Filter")]
        public List<Input> Inputs { get; set; }

        [Column]
        public string ValidReviewCategoriesSerialised { get; set; }
        private List<ReviewBase.Transitions> _validReviewCategories;
        public List<ReviewBase.Transitions> ValidReviewCategories
        {
            // Unless the setter has run, each read deserialises the stored string again and
            // nothing is cached, so changes to the returned list persist only if it is assigned
            // back; an empty list is returned when deserialisation gives null.
            get { return _validReviewCategories ?? SerializeHelper.DeserializeItem<List<ReviewBase.Transitions>>(ValidReviewCategoriesSerialised) ?? new List<ReviewBase.Transitions>(); }
            set
            {
                _validReviewCategories = value;
                // Keeps the persisted column in step with the cached list.
                ValidReviewCategoriesSerialised = SerializeHelper.SerializeItem(_validReviewCategories);
            }
        }

        /// <summary>
        /// Stored as a plain column, like GroupByInput below.
        /// </summary>
        [Column]
        public bool GroupByArea { get; set; }

        [Column]
        public bool GroupByInput { get; set; }
    }
}
