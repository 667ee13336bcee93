/*
 * Turns several kinds of hardware module into one uniform, read-only display record, and serves as
 * the base class for controller info. Each constructor maps its source type onto the same name,
 * controller, type, serial, firmware, connection, status and time zone properties. The LAN module
 * constructor can stop early when no module state is available. The Unibus and discovered-reader
 * constructors use -1 as the controller ID when they have no parent module.
 */
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using DiscoveredSiferReader = IXLAVO.Integriti.SharedTypes.DTO.DiscoveredSiferReader;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    public class SupportDataHWModuleInfo
    {
        public SupportDataHWModuleInfo()
        {
        }

        /// <summary>
        /// Requires module.Controller to be non-null; only the state-derived fields are optional.
        /// </summary>
        public SupportDataHWModuleInfo(LANModuleBase module)
        {
            Name = module.Name;
            Controller = module.Controller.Name;
            ControllerID = module.Controller.ID;
            ModuleType = module.Type.ToString();
            TimeZone = module.Controller.TimeZone.ToString();

            // If the state is missing or not a ModuleState, the constructor returns early, leaving
            // Connected false and serial, firmware and status null.
            var ms = module.State as ModuleState;
            if (ms == null)
                return;
            Connected = ms.PresentOnBus;
            SerialNumber = ms.SerialNumber;
            Firmware = ms.FirmwareVersion;

            Status = ms.ToString();
        }

        public SupportDataHWModuleInfo(UnibusModule um)
        {
            Name = um.Address;
            Controller = um.LANModule?.Controller?.Name;
            // With no LAN module, the controller name and time zone become null and ControllerID
            // is -1.
            ControllerID = um.LANModule?.ControllerID ?? -1;
            ModuleType = um.UnibusType.ToString();
            TimeZone = um.LANModule?.Controller?.TimeZone?.ToString();
            Connected = um.PresentOnBus;
            SerialNumber = um.SerialNumber;
            Firmware = um.FirmwareVersion;
            Status = um.Status;
        }

        public SupportDataHWModuleInfo(DiscoveredSiferReader sr)
        {
            Name = sr.SerialNumber;
            // A reader with no module produces just "Controller ID: ", because the null ID
            // concatenates as empty.
            Controller = "Controller ID: " + sr.Module?.ControllerID;
            ControllerID = sr.Module?.ControllerID ?? -1;
            ModuleType = "Discovered OSDP Reader";
            // For discovered readers, Connected mirrors InUse, and the Firmware column shows the
            // reader's Description.
            Connected = sr.InUse;
            SerialNumber = sr.SerialNumber;
            Firmware = sr.Description;
            Status = sr.Availability;
        }

        [ReadOnly(true)]
        [DisplayName("Name")]
        public string Name { get; set; }

        [ReadOnly(true)]
        [DisplayName("Controller")]
        public string Controller { get; set; }

        [ReadOnly(true)]
        [DisplayName("Controller ID")]
        public int ControllerID { get; set; }

        [ReadOnly(true)]
        [DisplayName("Module Type")]
        public string ModuleType { get; set; }

        [ReadOnly(true)]
        [DisplayName("Serial Number")]
        public string SerialNumber { get; set; }

        [ReadOnly(true)]
        [DisplayName("Firmware")]
        public string Firmware { get; set; }

        [ReadOnly(true)]
        [DisplayName("Connected")]
        public bool Connected { get; set; }

        [ReadOnly(true)]
        [DisplayName("Status")]
        public string Status { get; set; }

        [ReadOnly(true)]
        [DisplayName("TimeZone")]
        public string TimeZone { get; set; }

        public override string ToString()
        {
            // Example: a module "R1" of type "Reader" that is not connected gives "R1 : Reader :
            // Offline.".
            return Name + " : " + ModuleType + " : " + (Connected ? "Connected" : "Offline") + ".";
        }
    }
}
