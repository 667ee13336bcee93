using IXLAVO.ORM.Mapping;
using System;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines a physical asset that is tracked in the RTLS system.
    /// </summary>
    [Index("IX_AssociatedDevice_DeviceID", false, new[] { "AssociatedIntegratedDevice", "DeviceId" })]
    [Table]
    [EntityDisplayName("RTLS Asset", "RTLS Assets")]
    public class RTLSAsset : IntegritiObject, IProvideDisplayHint, IProvideLocationProvider
    {
        // The key exists before the first save, so other objects can reference this asset while it
        // is still unsaved.
        public RTLSAsset()
        {
            //we do this to create the ID immediately.
            ID = Guid.NewGuid();
        }

        [PrimaryKey()]
        public Guid ID { get; set; }

        /// <summary>
        /// The type of this asset.
        /// </summary>
        [Column]
        [IRCategory("Configuration")]
        [IRDisplayName("Asset Type")]
        [ComboBoxEditor(EnumType = typeof(RTLSAssetType), AllowCustomValue = true)]
        public string Type { get; set; } = Util.EnumDescriptionTypeConverter.GetEnumDescription(RTLSAssetType.UserDevice);

        /// <summary>
        /// An optionally associated user
        /// </summary>
        [ManyToOne(ColumnName = "User_ID", NotEnforced = true, CascadeDelete = CascadeType.Cascade | CascadeType.SetNull, CascadeUpdate = CascadeType.SetNull)]
        [IRDisplayName("Associated User")]
        [IRCategory("Configuration")]
        [IRDescription("Optionally specify the user this asset is assigned to if any.")]
        public User User { get; set; }


        /// <summary>
        /// The RTLS system Id of the physical asset.
        /// </summary>
        [IRCategory("Configuration")]
        [Column(FieldLength = 50)]
        [IRDescription("The ID of the associated physical device in the RTLS system.")]
        [IRDisplayName("Device ID")]
        public string DeviceId { get; set; }

        /// <summary>
        /// Note: the DeviceId shouldn't be unique because an RTLS server may have gone down
        /// </summary>
        [IRCategory("Configuration")]
        [ManyToOne(ColumnName = "ParentRTLS_ID", CascadeDelete = CascadeType.Cascade | CascadeType.SetNull, CascadeUpdate = CascadeType.SetNull)]
        [IRDescription("The parent device for the asset's RTLS tag. This is typically the Integrated Device that relates to this device's server.")]
        [IRDisplayName("Parent Device")]
        public IntegratedDevice AssociatedIntegratedDevice { get; set; }

        // This is the inverse side of a one-to-one link and is read-only in the editor, so the
        // asset row holds no key for it.
        [IRCategory("State")]
        [OneToOne(Inverse = true)]
        [ReadOnly(true)]
        [IRDisplayName("RTLS Tag State")]
        public RTLSAssetState State { get; set; }

        // The state doubles as the location source, so this is null until a State record is
        // attached.
        public ILocationProvider LocationProvider => State;

        // Returns null for any property that has no status hint.
        public StatusDisplayHint DisplayHint(string property)
        {
            // The prefix test, not an exact match, lets any property path starting with
            // "AssetState" take the tag state's hint. A missing State yields null rather than
            // throwing, but a null property would throw here.
            if (property.StartsWith("AssetState") && State != null)
                return State.GetStatusDisplayHint();
            return null;
        }
    }

}
