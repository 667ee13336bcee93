using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    /// <summary>
    /// A reference linking an integrated device to a CCTV layout
    /// </summary>
    [Table]
    [System.Serializable]
    [Index("IX_CCTVLayout_IntegratedDevice", false, nameof(CCTVLayout), nameof(IntegratedDevice))]
    [Index("IX_IntegratedDevice_CCTVLayout", true, nameof(IntegratedDevice), nameof(CCTVLayout))]
    public class RefIntegratedDeviceCCTVLayout : DBObject
    {
        /// <summary>
        /// The ORM needs a parameterless constructor, and every instance gets a fresh random key
        /// here, so a loaded row's ID must be overwritten from the database.
        /// </summary>
        public RefIntegratedDeviceCCTVLayout()
        {
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to the default constructor so the link also gets a new ID before the two ends are
        /// set.
        /// </summary>
        public RefIntegratedDeviceCCTVLayout(IntegratedDeviceEndpoint device, CCTVLayout cctvLayout)
            : this()
        {
            IntegratedDevice = device;
            CCTVLayout = cctvLayout;
        }



        /// <summary>
        /// The unique index on device and layout allows each device to appear at most once per
        /// layout, so adding the same pair twice fails.
        /// </summary>
        [PrimaryKey] public Guid ID { get; set; }

        /// <summary>
        /// Deleting or updating the device cascades to this link row, so a removed device drops out
        /// of every layout.
        /// </summary>
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        [IXLAVO.Util.Translation.IRDisplayName("Device")]
        public IntegratedDeviceEndpoint IntegratedDevice { get; set; }

        /// <summary>
        /// CCTV layout the device is shown in
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("CCTV Layout")]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public CCTVLayout CCTVLayout { get; set; }


        /// <summary>
        /// The X position withing the layout to show this Camera
        /// </summary>
        [Column] public int GridPositionX { get; set; } = 0;

        /// <summary>
        /// The Y position withing the layout to show this Camera
        /// </summary>
        [Column] public int GridPositionY { get; set; } = 0;

        /// <summary>
        /// Show in the Main UI Panel
        /// </summary>
        [Column] public bool ShowingInMain { get; set; } = false;
    }
}
