/*
 * Abstract persisted entity for a third-party integrated object, mapped to the CCTVDevice table,
 * holding its connection configuration, plugin details, event and alarm selections, server
 * assignment and per-feature support modes. Subclasses report their kind through the abstract Type
 * property, which DeviceType exposes, and ConvertDeviceType maps a kind value back to a concrete
 * class. Each list of transitions is a view over a comma-separated string column: the getter
 * parses the stored string on every read and the setter rewrites it, so only the strings are
 * persisted. Preconstructor seeds the defaults, and IsPropertyVisible and DisplayHint let the user
 * interface hide fields or style status from the current values. Equality and hashing depend on ID
 * alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;


namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Audit(Enabled = true)]
    [Table(Name = "CCTVDevice")]
    [EntityDisplayName("Integrated Object", "Integrated Objects")]
    public abstract partial class IntegratedDevice : IntegritiObject, IProvideDisplayHint, IDynamicPropertyVisibility,
        IProvideLocationProvider
    {
        /// <summary>
        /// Excluded from serialization of this [Serializable] type, so after such a round trip the
        /// configuration is null and IsPropertyVisible then hides ConnectionConfiguration.
        /// </summary>
        [NonSerialized]
        private object connectionConfiguration;

        /// <summary>
        /// All support modes start as Supported, so every matching Supports property is true until
        /// a different mode is assigned or loaded from its column.
        /// </summary>
        private DevicePropertySupportMode associatedCardTemplateSupport = DevicePropertySupportMode.Supported;
        private DevicePropertySupportMode mobileCustomFieldSupport = DevicePropertySupportMode.Supported;
        private DevicePropertySupportMode emailCustomFieldSupport = DevicePropertySupportMode.Supported;
        private DevicePropertySupportMode randomisedCardNumbersSupport = DevicePropertySupportMode.Supported;
        private DevicePropertySupportMode associationsSupport = DevicePropertySupportMode.Supported;
        private DevicePropertySupportMode syncSettingsSupport = DevicePropertySupportMode.Supported;

        /// <summary>
        /// Each new instance gets a fresh random ID, so two newly built devices never compare equal
        /// under Equals unless one ID is reassigned.
        /// </summary>
        public IntegratedDevice() : base()
        {
            this.ID = Guid.NewGuid();
        }
        /// <summary>
        /// Each subclass returns its own kind; DeviceType reads it, and
        /// IntegratedDevice.ConvertDeviceType maps such a value back to a class.
        /// </summary>
        abstract protected IntegratedDeviceType Type { get; }

        /// <summary>
        /// Raw string persisted in a column typed as XML.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string Attributes { get; set; }

        #region Configuration

        /// <summary>
        /// Only shown when a configuration object is present; see IsPropertyVisible.
        /// </summary>
        [Display(Order = 5)]
        [IRDisplayName("Integration Configuration")]
        [IRCategory("Configuration")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.AutoExpand | VisLevel.InMultiSelect)]
        [System.ComponentModel.TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
        [DisplayNameExpandableObjectConverterCustomOrder(false)]
        public object ConnectionConfiguration
        {
            get => this.connectionConfiguration;
            set => this.connectionConfiguration = value;
        }

        [PrimaryKey]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [System.ComponentModel.ReadOnly(true)]
        [IRCategory("Device Details")]
        [IRDisplayName("Database ID")]
        [IRDescription("The ID of this object in the database.")]
        public Guid ID { get; set; }

        /// <summary>
        /// Identifier from the external system, stored untyped as DbType.Object because its shape
        /// depends on the integration.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Object)]
        [IRDisplayName("3rd Party ID")]
        [IRCategory("Device Details")]
        public object DeviceId { get; set; }


        /// <summary>
        /// Plain persisted integer column.
        /// </summary>
        [Column]
        public int ConfigVersion { get; set; }

        [IRCategory("Configuration")]
        [IRDisplayName("Card Template")]
        [ManyToOne(ColumnName = "AssociatedCardTemplate_ID")]
        public abstract CardTemplate AssociatedCardTemplate { get; set; }

        [IRCategory("Configuration")]
        [IRDisplayName("Generation Card Template")]
        [ManyToOne(ColumnName = "GenerationCardTemplate_ID")]
        public abstract CardTemplate GenerationCardTemplate { get; set; }
        #endregion

        /// <summary>
        /// Base devices are always valid; subclasses may override this to report an invalid state.
        /// </summary>
        public virtual bool DeviceValid { get { return true; } }

        #region Device Details


        [Column]
        [IRDisplayName("Name From External System")]
        [IRCategory("Device Details")]
        [System.ComponentModel.ReadOnly(true)]
        public string NameFromExternalSystem { get; set; }

        [Column]
        [IRDisplayName("Description")]
        [IRCategory("Device Details")]
        public string Description { get; set; }

        /// <summary>
        /// There is no setter: the value always comes from the subclass's Type override, while the
        /// projected column ties it to CCTVDevice.TypeID and is marked as not part of the select.
        /// </summary>
        [IRCategory("Device Details")]
        [System.ComponentModel.ReadOnly(true)]
        [ProjectedColumn(RawSQL = "CCTVDevice.TypeID", NotInSelect = true)]
        [IRDisplayName("Device Type")]
        public IntegratedDeviceType DeviceType
        {
            get { return Type; }
        }
        #endregion

        #region Device State

        /// <summary>
        /// Mapped as the inverse side of a one-to-one link, so the state row owns the relationship.
        /// </summary>
        [IRDisplayName("Device State")]
        [IRCategory("State")]
        [System.ComponentModel.ReadOnly(true)]
        [OneToOne(Inverse = true)]
        public IntegratedDeviceState Status { get; set; }

        /// <summary>
        /// The device's state object also serves as its location provider, so this is null whenever
        /// Status is unset.
        /// </summary>
        public ILocationProvider LocationProvider { get { return Status; } }
        #endregion

        #region Plugin Info
        [Column]
        public Guid PluginGuid { get; set; }

        [IRDisplayName("Plugin Name")]
        [IRCategory("Device Details")]
        [System.ComponentModel.ReadOnly(true)]
        [Column]
        public string PluginName { get; set; }

        [Column]
        [IRDisplayName("Plugin Version")]
        [IRCategory("Device Details")]
        [System.ComponentModel.ReadOnly(true)]
        public string PluginVersion { get; set; }


        [IRCategory("Device Details")]
        [System.ComponentModel.ReadOnly(true)]
        [Column]
        [IRDisplayName("Plugin Name and Version")]
        public string PluginNameAndVersion { get; set; }


        #endregion

        #region Events/Alarms

        /// <summary>
        /// Persisted form of GenerateReviewTransitions, holding the enum values as integers
        /// followed by commas.
        /// </summary>
        [Column]
        public string GenerateReviewTransitionsString { get; set; }

        [IRDisplayName("Generate Review Categories")]
        [Display(Order = 10)]
        [TransitionTreeFilter(IncludedCategories = new[] { ReviewBase.Categories.Integrations })]
        [IRCategory("Events/Alarms")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the Review Categories for events from this Device that should generate a Review Record.")]
        public List<ReviewBase.Transitions> GenerateReviewTransitions
        {
            // A null or empty string yields null rather than an empty list. Any other string is
            // parsed on every read, so edits to a returned list reach storage only when the list
            // is assigned back through the setter.
            get
            {
                if (!String.IsNullOrEmpty(this.GenerateReviewTransitionsString))
                {
                    return Misc.ConvertCommaSeparatedStringToEnumList<ReviewBase.Transitions>(
                        this.GenerateReviewTransitionsString);
                }

                return null;
            }
            set
            {
                // Each value is written as its integer followed by a trailing comma, so values 3
                // and 7 give "3,7,". An empty list stores "," which is not empty, so the getter
                // still passes it to the parser instead of returning null; a null list stores
                // null.
                this.GenerateReviewTransitionsString = value == null
                    ? null
                    : string.Join(",", value.Cast<int>()) + ",";
            }
        }

        /// <summary>
        /// Auditing is turned off for this column, so changes to the supported transitions leave no
        /// audit entries.
        /// </summary>
        [Audit(Enabled = false)]
        [Column]
        public string AllSupportedTransitionsString { get; set; }

        /// <summary>
        /// Same string-backed scheme as GenerateReviewTransitions, but over
        /// AllSupportedTransitionsString.
        /// </summary>
        public List<ReviewBase.Transitions> AllSupportedTransitions
        {
            get
            {
                if (!String.IsNullOrEmpty(this.AllSupportedTransitionsString))
                {
                    return Misc.ConvertCommaSeparatedStringToEnumList<ReviewBase.Transitions>(
                        this.AllSupportedTransitionsString);
                }

                return null;
            }
            set
            {
                this.AllSupportedTransitionsString = value == null
                    ? null
                    : string.Join(",", value.Cast<int>()) + ",";
            }
        }

        /// <summary>
        /// Persisted form of AutoInputTriggers, in the same integer-and-comma format.
        /// </summary>
        [Column]
        public string AutoInputTriggersString { get; set; }

        [TransitionTreeFilter(IncludedCategories = new[] { ReviewBase.Categories.Integrations })]
        [IRDisplayName("Auto Input Triggers")]
        [IRDescription(
            "Any Inputs associated with this device or the child that generates the event will be triggered when the selected events occur.")]
        [IRCategory("Events/Alarms")]
        public List<ReviewBase.Transitions> AutoInputTriggers
        {
            // A null or empty string reads back as null.
            get
            {
                if (!String.IsNullOrEmpty(this.AutoInputTriggersString))
                {
                    return Misc.ConvertCommaSeparatedStringToEnumList<ReviewBase.Transitions>(
                        this.AutoInputTriggersString);
                }

                return null;
            }
            set
            {
                // Same encoding as the other transition lists: integers joined by commas, plus a
                // trailing comma, or null for a null list.
                this.AutoInputTriggersString = value == null
                    ? null
                    : string.Join(",", value.Cast<int>()) + ",";
            }
        }

        /// <summary>
        /// Only the Manual mode makes AutoInputRestores visible in IsPropertyVisible;
        /// Preconstructor defaults this to InheritFromParent.
        /// </summary>
        [Column]
        [IRDisplayName("Input Restore Mode")]
        [IRCategory("Events/Alarms")]
        [IRDescription(
            "Select how event types that will Restore any Inputs associated with this device or the child that generates the event when they are triggered are selected.\r\nAuto: Automatically select the complementing events based on the selected Auto Input Triggers (e.g. if Motion Started is selected to trigger the Input, Motion Stopped will restore the Input.\r\nManual: Manually select which event types to use.\r\nNone: No events will Restore associated Inputs.\r\nInherit From Parent: Use the parent Device's settings. If this device has no parent, Auto functionality will be used.")]
        public InputRestoreModes InputRestoreMode { get; set; }

        /// <summary>
        /// Persisted form of AutoInputRestores.
        /// </summary>
        [Column]
        public string AutoInputRestoresString { get; set; }

        [TransitionTreeFilter(IncludedCategories = new[] { ReviewBase.Categories.Integrations })]
        [IRDescription(
            "Any Inputs Associated with this device or the child that generates the event will be restored when the selected events occur.")]
        [IRCategory("Events/Alarms")]
        [IRDisplayName("Auto Input Restores")]
        public List<ReviewBase.Transitions> AutoInputRestores
        {
            get
            {
                // A null or empty string reads back as null.
                if (!String.IsNullOrEmpty(this.AutoInputRestoresString))
                {
                    return Misc.ConvertCommaSeparatedStringToEnumList<ReviewBase.Transitions>(
                        this.AutoInputRestoresString);
                }

                return null;
            }
            set
            {
                // Same encoding as the other transition lists; an empty list stores ",".
                this.AutoInputRestoresString = value == null
                    ? null
                    : string.Join(",", value.Cast<int>()) + ",";
            }
        }

        /// <summary>
        /// Always hidden by IsPropertyVisible, but it still chooses the text that
        /// ConnectedServerString produces.
        /// </summary>
        [IRCategory("Events/Alarms")]
        [IRDescription("")]
        [Column]
        [IRDisplayName("Persisted Connection Run Mode")]
        public PersistedConnectionRunMode PersistedConnectionRunMode { get; set; }


        /// <summary>
        /// Composition, so the associations belong to this device; they are linked through the
        /// CCTVCamera_ID column.
        /// </summary>
        [Composition]
        [OneToMany(ColumnName = "CCTVCamera_ID")]
        public List<RefCCTVCameraEntity> Associations { get; set; }



        /// <summary>
        /// Calls the base first, then seeds defaults. GenerateReviewTransitions is set to null so
        /// its string is null, while the two input lists start empty and so store ",".
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            this.Associations = new List<RefCCTVCameraEntity>();
            this.PersistedConnectionRunMode = PersistedConnectionRunMode.AnySingleServer;
            this.GenerateReviewTransitions = null;
            this.InputRestoreMode = InputRestoreModes.InheritFromParent;
            this.AutoInputTriggers = new List<ReviewBase.Transitions>();
            this.AutoInputRestores = new List<ReviewBase.Transitions>();
        }

        /// <summary>
        /// Ignored during XML serialization, so XML output carries no server assignment.
        /// </summary>
        [IRDisplayName("Associated Integration Server")]
        [IRDescription("Select the Integration Server to use to connect to this device.")]
        [ManyToOne(ColumnName = "ServerId", CascadeDelete = CascadeType.Cascade | CascadeType.Cascade,
            CascadeUpdate = CascadeType.Cascade | CascadeType.Cascade)]
        [XmlIgnore]
        [IRCategory("Device Details")]
        public ServerInstance AssociatedServer { get; set; }

        [IRDisplayName("Connected Server")]
        public string ConnectedServerString
        {
            get
            {
                // Disabled and AllServers give fixed translated text. SpecifiedServer and
                // AnySingleServer give "host:address" from the server's host name and its first IP
                // address entry. Any other mode yields an empty string.
                switch (PersistedConnectionRunMode)
                {
                    case PersistedConnectionRunMode.Disabled:
                        return TS.Translate("Disabled");
                    case PersistedConnectionRunMode.AllServers:
                        return TS.Translate("All Servers");
                    case PersistedConnectionRunMode.SpecifiedServer:
                    case PersistedConnectionRunMode.AnySingleServer:
                        // With no server set, even SpecifiedServer mode shows "All Servers". If
                        // the server has no address list or no entries, the null-conditional chain
                        // gives null, which formats as empty and leaves "host:".
                        return this.AssociatedServer != null
                            ? String.Format("{0}:{1}", this.AssociatedServer.HostName, AssociatedServer.IPAddresses?.FirstOrDefault()?.IPAddress)
                            : TS.Translate("All Servers");
                    default: return "";
                }
            }
        }

        [ManyToOne(ColumnName = "Operator_ID")]
        [IRDisplayName("Integriti Operator")]
        [IRCategory("Permissions")]
        [IRDescription("Select an Integriti Operator to limit the permissions of the selected integration.")]
        public Operator IntegritiAPIOperator { get; set; }

        #endregion


        #region DynamicConfiguration
        /// <summary>
        /// Persisted per device, with the Supported default coming from the backing field; virtual
        /// so a subclass can fix its own mode.
        /// </summary>
        [Column]
        public virtual DevicePropertySupportMode AssociatedCardTemplateSupport
        {
            get => this.associatedCardTemplateSupport;
            set => this.associatedCardTemplateSupport = value;
        }

        /// <summary>
        /// True for Supported or Required and false for any other mode. IsPropertyVisible uses this
        /// to show or hide AssociatedCardTemplate.
        /// </summary>
        public virtual bool SupportsAssociatedCardTemplate => AssociatedCardTemplateSupport == DevicePropertySupportMode.Supported || AssociatedCardTemplateSupport == DevicePropertySupportMode.Required;


        [Column]
        public virtual DevicePropertySupportMode MobileCustomFieldSupport
        {
            get => this.mobileCustomFieldSupport;
            set => this.mobileCustomFieldSupport = value;
        }

        /// <summary>
        /// True only for Supported or Required.
        /// </summary>
        public virtual bool SupportsMobileCustomField => MobileCustomFieldSupport == DevicePropertySupportMode.Supported || MobileCustomFieldSupport == DevicePropertySupportMode.Required;


        [Column]
        public virtual DevicePropertySupportMode EmailCustomFieldSupport
        {
            get => this.emailCustomFieldSupport;
            set => this.emailCustomFieldSupport = value;
        }

        /// <summary>
        /// True only for Supported or Required.
        /// </summary>
        public virtual bool SupportsEmailCustomField => EmailCustomFieldSupport == DevicePropertySupportMode.Supported || EmailCustomFieldSupport == DevicePropertySupportMode.Required;

        [Column]
        public virtual DevicePropertySupportMode RandomisedCardNumbersSupport
        {
            get => this.randomisedCardNumbersSupport;
            set => this.randomisedCardNumbersSupport = value;
        }

        /// <summary>
        /// True only for Supported or Required.
        /// </summary>
        public virtual bool SupportsRandomisedCardNumbers => RandomisedCardNumbersSupport == DevicePropertySupportMode.Supported || RandomisedCardNumbersSupport == DevicePropertySupportMode.Required;

        [Column]
        public virtual DevicePropertySupportMode AssociationsSupport
        {
            get => this.associationsSupport;
            set => this.associationsSupport = value;
        }

        /// <summary>
        /// True only for Supported or Required.
        /// </summary>
        public virtual bool SupportsAssociations => AssociationsSupport == DevicePropertySupportMode.Supported || AssociationsSupport == DevicePropertySupportMode.Required;

        [Column]
        public virtual DevicePropertySupportMode SyncSettingsSupport
        {
            get => this.syncSettingsSupport;
            set => this.syncSettingsSupport = value;
        }

        /// <summary>
        /// True only for Supported or Required.
        /// </summary>
        public virtual bool SupportsSyncSettings => SyncSettingsSupport == DevicePropertySupportMode.Supported || SyncSettingsSupport == DevicePropertySupportMode.Required;
        #endregion

        /// <summary>
        /// Maps a device kind to its concrete entity class. Any kind not listed returns null, so
        /// callers must check before using the result.
        /// </summary>
        public static Type ConvertDeviceType(IntegratedDeviceType deviceType)
        {
            switch (deviceType)
            {
                case IntegratedDeviceType.Recorder:
                    return typeof(CCTVRecorder);
                case IntegratedDeviceType.Camera:
                    return typeof(CCTVCamera);
                case IntegratedDeviceType.IntercomSystem:
                    return typeof(IntercomSystemDevice);
                case IntegratedDeviceType.IntercomPoint:
                    return typeof(IntercomPointDevice);
                case IntegratedDeviceType.GenericDevice:
                    return typeof(GenericIntegratedDevice);
                case IntegratedDeviceType.LockerSystem:
                    return typeof(DbObjects.Integrations.LockerSystemDevice);
                case IntegratedDeviceType.Locker:
                    return typeof(DbObjects.Integrations.LockerDevice);
                case IntegratedDeviceType.RTLSSystem:
                    return typeof(DbObjects.Integrations.RTLSSystemDevice);
                case IntegratedDeviceType.BiometricSystem:
                    return typeof(DbObjects.Integrations.BiometricSystemDevice);
                case IntegratedDeviceType.BiometricReader:
                    return typeof(DbObjects.Integrations.BiometricReaderDevice);
                case IntegratedDeviceType.Scanner:
                    return typeof(DbObjects.Integrations.ScannerDevice);
                case IntegratedDeviceType.ExternalEncoder:
                    return typeof(DbObjects.Integrations.ExternalEncoderDevice);
                case IntegratedDeviceType.MobileCredentialSystem:
                    return typeof(DbObjects.Integrations.MobileCredentialSystem);
                case IntegratedDeviceType.MobileCredentialPool:
                    return typeof(DbObjects.Integrations.MobileCredentialPool);
                case IntegratedDeviceType.ScannerSystem:
                    return typeof(DbObjects.Integrations.ScannerSystem);
                case IntegratedDeviceType.ImageCredentialModule:
                    return typeof(DbObjects.Integrations.ImageCredentialModule);
                case IntegratedDeviceType.IntegratedSensorDevice:
                    return typeof(DbObjects.Integrations.IntegratedSensorDevice);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Identity is the ID alone, so two instances of different subclasses with the same ID are
        /// equal. Null and objects of any other type compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as IntegratedDevice;

            if (item == null)
            {
                return false;
            }

            return this.ID == item.ID;
        }
        /// <summary>
        /// Hashes the same ID that Equals compares, keeping the two consistent. ID has a public
        /// setter, so changing it while the device sits in a hashed collection leaves it stored
        /// under its old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        /// <summary>
        /// Matches by prefix, so "Status" and any name that begins with it get the state's hint. It
        /// returns null when Status is unset or the name does not match, and a null property name
        /// throws from StartsWith.
        /// </summary>
        public StatusDisplayHint DisplayHint(string property)
        {
            if (property.StartsWith("Status") && this.Status != null)
            {
                return Status.GetStatusDisplayHint();
            }

            return null;
        }

        /// <summary>
        /// Names not handled here are visible. A subclass overriding this should fall back to this
        /// method to keep these rules.
        /// </summary>
        public virtual bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // Hidden while no configuration object is set, including after the non-serialized
                // field is dropped.
                case "ConnectionConfiguration":
                    return this.ConnectionConfiguration != null;

                // Restores are only editable when the restore mode is Manual.
                case "AutoInputRestores":
                    return this.InputRestoreMode == InputRestoreModes.Manual;

                // Always hidden from the user interface, regardless of its value.
                case "PersistedConnectionRunMode":
                    return false;

                // Follows the support mode, so NotSupported or any other mode besides Supported or
                // Required hides the card template.
                case "AssociatedCardTemplate":
                    return this.SupportsAssociatedCardTemplate;
            }

            return true;
        }
    }
}
