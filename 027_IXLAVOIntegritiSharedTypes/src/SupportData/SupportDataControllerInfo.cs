/*
 * Flattens a controller module, or a third-party controller, into read-only display properties for
 * support data. It builds on the hardware module info base class. The ControlModule constructor
 * copies identity, site, partition, type and time zone, and builds the SkyTunnel and connection
 * summaries as multi-line strings. Serial, firmware, connection and state fields are filled only
 * when the module's controller is a concrete Controller, and the state fields also need a non-null
 * State. The ThirdPartyController constructor sets only identity, site, type, connection and time
 * zone, so every other property keeps its default.
 */
using System;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    public class SupportDataControllerInfo : SupportDataHWModuleInfo
    {
        public SupportDataControllerInfo()
        {
        }

        /// <summary>
        /// Requires module and module.Controller to be non-null, because the next line dereferences
        /// the controller before any check.
        /// </summary>
        public SupportDataControllerInfo(ControlModule module)
        {
            ID = module.Controller.ID;
            // A controller with no site shows the literal "[None]" instead of an empty name.
            SiteName = module.Controller.Site?.Name ?? "[None]";
            PartitionID = module.Controller.PartitionID;
            Name = module.Name;
            Controller = module.Controller.Name;
            ModuleType = module.Controller.ControllerType.ToString();
            TimeZone = module.Controller.TimeZone.ToString();
            Level5Expansion = module.LauraEnabled;

            // Builds four numbered entries of the form "n:[ip:port:dns]" separated by
            // Environment.NewLine, with no newline after the fourth; null parts format as empty,
            // so an unset slot reads "1:[::]".
            SkyTunnelConfiguration = $"1:[{module.SkyIPAddress1}:{module.SkyPort1}:{module.SkyDnsName1}]{Environment.NewLine}" +
                                     $"2:[{module.SkyIPAddress2}:{module.SkyPort2}:{module.SkyDnsName2}]{Environment.NewLine}" +
                                     $"3:[{module.SkyIPAddress3}:{module.SkyPort3}:{module.SkyDnsName3}]{Environment.NewLine}" +
                                     $"4:[{module.SkyIPAddress4}:{module.SkyPort4}:{module.SkyDnsName4}]";

            // Controller State Connection Status
            Connected = module.Controller?.State?.ConnectionStatus is ControllerStateBase.ConnectStatus.Connected; 

            // Status stays null when the module has no state object.
            Status = module.State?.ToString();

            // Only a concrete Controller carries serial numbers, firmware and connection settings;
            // any other controller type leaves those properties null.
            if (module.Controller is Controller controller)
            {
                SerialNumber = controller.SerialNumber;
                SmartCardSerial = controller.SmartCardSerialNumber;
                Firmware = controller.FirmwareVersionFormatted;

                // The seven settings are joined with a literal "\r\n" whatever the platform, so
                // the block renders as seven lines.
                ConnectionConfiguration =
                $"Mode:{controller.ConnectionMode}\r\n" +
                $"Type:{controller.PrimaryConnectionType}\r\n" +
                $"Timeout:({controller.HeartbeatTimeoutMSecs}ms)\r\n" +
                $"Heartbeat:{controller.HeartbeatMSecs}ms\r\n" +
                $"ConflictResolution:{controller.ConflictResolutionMode}\r\n" +
                $"MultiServer:{controller.MultiServerMode}\r\n" +
                $"UploadSync:{controller.UploadSyncBehaviour}";

                // These two settings are also kept as separate strings; they have no display
                // attributes, and their private setters mean only this constructor sets them.
                ConflictResolutionMode = controller.ConflictResolutionMode.ToString();
                UploadSyncBehaviour = controller.UploadSyncBehaviour.ToString();

                // Without a state object, the row versions stay 0 and the three times stay at
                // their default values.
                if (controller.State != null)
                {
                    LastConnectedServer = controller.State.LastServerIPAddress;

                    // Reads through module.Controller, which is the same object as controller
                    // here, so both paths give the same state.
                    HighestModelRowVersion = module.Controller.State.HighestModelRowVersion;
                    HighestModelRowVersionPermanent = controller.State.HighestModelRowVersionPermanent;
                    LastConnectTimeUTC = controller.State.LastConnectTimeUtc;
                    LastHeartbeatTimeUtc = controller.State.LastHeartbeatTimeUtc;
                    LastContiguousReviewTime = controller.State.LastContiguousReview_Time;

                    // Combines the UEK connection and kit version into a two-line string.
                    UEKState = $"UEKConnection:{controller.State.UEKConnection}\r\nUEK Version:{controller.State.UserExpansionKitVersion}";
                }
            }
        }
        /// <summary>
        /// ID is not set here and stays 0; Level5Expansion, serial numbers and configuration
        /// strings keep their defaults.
        /// </summary>
        public SupportDataControllerInfo(ThirdPartyController controller)
        {
            Name = controller.Name;
            SiteName = controller.Site?.Name ?? "[None]";
            PartitionID = controller.PartitionID;
            Controller = controller.Name;
            ModuleType = controller.ControllerType.ToString();
            Connected = (controller.State?.ConnectionStatus == ControllerStateBase.ConnectStatus.Connected);
            TimeZone = controller.TimeZone.ToString();
        }

        /// <summary>
        /// Hidden from property browsing, so the ID travels with the object without being shown.
        /// </summary>
        [Browsable(false)]
        public int ID { get; set; }

        [ReadOnly(true)]
        [DisplayName("Site Name")]
        public string SiteName { get; set; }

        [ReadOnly(true)]
        [DisplayName("Partition ID")]
        public ushort PartitionID { get; set; }

        [ReadOnly(true)]
        [DisplayName("Smart Card Serial")]
        public string SmartCardSerial { get; set; }

        [ReadOnly(true)]
        [DisplayName("Last Connected Server")]
        public string LastConnectedServer { get; set; }

        /// <summary>
        /// Private setters on this and the following state values mean only the constructors above
        /// can fill them.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("Highest Model Row Version")]
        public long HighestModelRowVersion { get; private set; }

        [ReadOnly(true)]
        [DisplayName("Highest Model Row Version (Permanent)")]
        public long HighestModelRowVersionPermanent { get; private set; }

        [ReadOnly(true)]
        [DisplayName("Last Connect Time (UTC)")]
        public DateTime LastConnectTimeUTC { get; private set; }

        [ReadOnly(true)]
        [DisplayName("Last Heartbeat Time (UTC)")]
        public DateTime LastHeartbeatTimeUtc { get; private set; }

        [ReadOnly(true)]
        [DisplayName("Last Contiguous Review Time")]
        public DateTimeOffset LastContiguousReviewTime { get; private set; }

        [ReadOnly(true)]
        [DataType(DataType.MultilineText)]
        [DisplayName("Connection Configuration")]
        public string ConnectionConfiguration { get; set; }

        public string ConflictResolutionMode { get; private set; }

        public string UploadSyncBehaviour { get; private set; }

        [ReadOnly(true)]
        [DisplayName("Level 5 Expansion")]
        public bool Level5Expansion { get; set; }

        [ReadOnly(true)]
        [DisplayName("UEK State")]
        public string UEKState { get; set; }

        [ReadOnly(true)]
        [DataType(DataType.MultilineText)]
        [DisplayName("SkyTunnel Configuration")]
        public string SkyTunnelConfiguration { get; set; }
    }
}
