using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// DbObject that represents an Integriti control module. Control modules control all the processes in Integriti.
    /// </summary>
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        /// <summary>
        /// These properties are plain auto-properties, so nothing here enforces the ranges given in
        /// their comments (PIN lengths, connection count, clock adjust); whatever assigns them must
        /// keep values inside the limits the firmware accepts. Because the PIN bounds are separate
        /// bytes, nothing here prevents the minimum from being set above the maximum.
        /// </summary>
        [Column]
        [IRDisplayName("Max Review Level")]
        [IRCategory("General Behaviour")]
        [IRDescription("Sets the Maximum Level of Review that will be saved. " +
                        "\r\nSelecting the Review Level determines how much detail is provided in the Review Log. " +
                        "\r\nHigher Review Levels will log more events to provide additional detail. " +
                        "Lower levels will allow the Review log to cover a longer period of time, but will provide less detail.")]
        public ReviewBase.Levels ReviewLevel { get; set; }

        /// <summary>
        /// Set the End of Line configuration for this control module.
        /// </summary>
        [ManyToOne(ColumnName = "EOLConfiguration")]
        public EndOfLine EOLConfiguration { get; set; }

        /// <summary>
        /// 0-3, firmware can enforce a minimum pin code length between 4 and 7...
        /// This is a fixed setting for Firmwares prior to 4.3
        /// </summary>
        [Column]
        [IRDisplayName("Minimum PIN Code Length")]
        [IRCategory("General Behaviour")]
        [IRDescription("Forces all PIN codes to be at least specified length." + 
                        "\r\nIn Firmware prior to 4.3 this is a FIXED length.")]
        public byte FixedPinLength { get; set; }

        /// <summary>
        /// limit once user code is entry to specified value
        /// </summary>
        [Column]
        [IRDisplayName("Maximum PIN Code Length")]
        [IRCategory("General Behaviour")]
        [IRDescription("Prevents the use of PINs longer than this value.")]
        public byte MaximumPinLength { get; set; }

        /// <summary>
        /// Imposes an artificial limit on this controllers number of concurrent connections.
        /// 254 is as high as you can go due IP requirements.
        /// </summary>
        [Column]
        [IRDisplayName("Maximum Software Connections")]
        [IRCategory("General Behaviour")]
        [IRDescription("This is the largest number of unique Integriti Systems this controller will allow connections to.")]
        public byte MaxWELLEVIOConnections { get; set; }

        /// <summary>
        /// Master Control Flag for 50/60Hz,
        /// Set to True for 60HZ, False for 50Hz operation
        /// </summary>
        [Column]
        public bool MainsPower60Hz { get; set; }

        /// <summary>
        ///  If set to true mains frequency isn't used as the master timer, if false it is
        /// </summary>
        [Column]
        public bool NoMainsSync { get; set; }

        /// <summary>
        /// If we're using our own crystal and not synchronising to the mains,
        /// use this nominal adjustment value.
        /// </summary>
        [Column]
        public bool ClockIsFast { get; set; }

        /// <summary>
        /// 200 ~ 2000 units of 10e-8 seconds/per Minute, average time adjust value applied each minute.
        /// </summary>
        [Column]
        public ushort ClockTimeAdjust { get; set; }

        /// <summary>
        /// The delay (in seconds) between a module being lost and activating its LAN Fail system input
        /// </summary>
        [Column]
        [IRDisplayName("LAN Fail Delay")]
        [IRCategory("LAN Module")]
        [IRDescription("The delay (in seconds) between a module being lost and activating its LAN Fail system input")]
        public byte LanFailDelaySeconds { get; set; }

        /// <summary>
        /// IP Address
        /// </summary>
        [Column]
        [IRDisplayName("SkyTunnel Address 1")]
        [IRCategory("SkyTunnel")]
        [IRDescription("IP Address for SkyTunnel.")]
        [IpAddress]
        public string SkyIPAddress1 { get; set; }

        /// <summary>
        /// TCP Port 
        /// </summary>
        [Column]
        [IRDisplayName("SkyTunnel Port 1")]
        [IRCategory("SkyTunnel")]
        [IRDescription("TCP Port Number")]
        public ushort SkyPort1 { get; set; }
    }
}
