namespace IXLAVO.Integriti.Scheduler.Actions
{
    using System;
    using System.Linq;

    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.ORM;
    using IXLAVO.Util.FormatString;
    using IXLAVO.Util.Translation;

    using System.Xml.Serialization;

    /// <summary>
    /// Task Action which Sets a specific Custom Field of Specified Custom Item/s to a specified value.
    /// </summary>
    public class SetCustomItemValueTaskAction : TaskAction
    {
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SetCustomItemValueTaskAction()
        {
        }

        #endregion

        #region Fields

        private CustomItemInstance m_customItem;

        #endregion

        #region Public Properties

        /// <inheritdoc />
        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.SetCustomItemValue;
            }
        }

        /// <summary>
        /// Gets or sets CustomItem.
        /// </summary>
        [IRDescription(
            "Select a Custom Item to update when the Action is triggered. NOTE: This works in addition to the Custom Item Key property")]
        [IRDisplayName("Custom Item")]
        [XmlIgnore]
        public CustomItemInstance CustomItem
        {
            get
            {
                return m_customItem;
            }
            set
            {
                m_customItem = value;
                // Clearing the item also sets DeviceID to Guid.Empty, which matches no item, so
                // Execute then finds items by the External Id alone. DeviceID is the serialized
                // form of this selection, since CustomItem itself is XmlIgnore.
                DeviceID = value == null ? Guid.Empty : value.ID;
            }
        }

        /// <summary>
        /// Gets or sets DeviceID.
        /// </summary>
        public Guid DeviceID { get; set; }

        /// <summary>
        /// Gets or sets Custom Item External Id.
        /// </summary>
        [IRDescription(
            "The External Id of the Custom Item/s to update when the Action is triggered. NOTE: This works in addition to the Custom Item property")]
        [IRDisplayName("Custom Item External Id")]
        [FormatString()]
        public string CustomItemKey { get; set; }

        /// <summary>
        /// Gets or sets FieldKeyName.
        /// </summary>
        [IRDescription("The Key Name of the field to be updated")]
        [IRDisplayName("Field Key Name")]
        [FormatString()]
        public string FieldKeyName { get; set; }

        /// <summary>
        /// Gets or sets NewValue.
        /// </summary>
        [IRDescription("The new value to set the selected field of the specified Custom Item's to when the Action is triggered")]
        [IRDisplayName("New Value")]
        [FormatString()]
        public string NewValue { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override bool Execute(ContextBase context)
        {
            using (var s = ApplicationDbConnection.Instance.CreateSessionNoCache())
            {
                // The resolved values are kept for this run only, so a later run or ToString still
                // sees the original format string.
                var fieldKeyName = new FormatStringConverter(context, this.FieldKeyName).GetValue();
                var newValue = new FormatStringConverter(context, this.NewValue).GetValue();
                var customItemKey = new FormatStringConverter(context, this.CustomItemKey).GetValue();

                // custom items should match item with id/key exactly
                var matchesTarget = s.CreateLinqQuery<CustomItemInstance>()
                        .Where(f => f.ExternalID == customItemKey || f.ID == this.DeviceID).ToList();

                // Each matching item is set and saved separately inside the one session. An empty
                // match list still returns true.
                foreach (var matchingTargetItem in matchesTarget)
                {
                    matchingTargetItem[fieldKeyName] = newValue;
                    s.Save(matchingTargetItem);
                }
            }

            // This returns true even when no item matched.
            return true;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            string fieldKey = string.Empty;

            if (!string.IsNullOrWhiteSpace(this.FieldKeyName))
            {
                // The null context is used only for display. The result is cast to
                // FormatStringConverter so that its ToString gives the readable form of the format
                // string.
                fieldKey = new FormatStringConverter(null, this.FieldKeyName).GetValue();
            }

            string newValue = string.Empty;
            if (!string.IsNullOrWhiteSpace(this.NewValue))
            {
                newValue = new FormatStringConverter(null, this.NewValue).GetValue();
            }

            return string.Format("Set {0} To \"{1}\"".Translate(), fieldKey, newValue);
        }
        #endregion
    }
}
