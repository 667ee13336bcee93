/*
 * Wraps a hardware record (a controller, LAN module or unibus device) as an item in the
 * firmware-update tree. The constructor works out the item's controller, module and unibus address
 * by walking up one or two parent records through NavigationState. Identity, parent, name,
 * version, state and image key are read from the wrapped record each time they are requested.
 * Equality compares typed ID and hardware type, and IsSameItem also compares name, version and
 * state. FirmwareHardwareHelper finds the unibus modules under an address by trying each number
 * from 1 to MaxUnibusModules, and formats their serial numbers and firmware versions as
 * comma-separated text.
 */
using IXLAVO.Integriti.Client.UI.Modules.FirmwareUpdate;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;

namespace App.Schematics
{
    /// <summary>
    /// Pairs a HardwareInfo with the HardwareItemAddress built from it. The address is set in the
    /// constructor but can be replaced later through the public setter.
    /// </summary>
    public class FirmwareHardwareTreeItem : FirmwareUpdateTreeItem
    {
        private HardwareInfo hardware;

        private HardwareItemAddress hardwareAddress;

        /// <summary>
        /// Hardware must be assigned first because IsController, IsLanModule and IsUnibusModule all
        /// read it. Every path that does not throw sets HardwareAddress. An unsupported hardware
        /// type throws InvalidIdentityException, and a missing or wrongly typed parent or
        /// grandparent throws FirmwareUpdateException.
        /// </summary>
        public FirmwareHardwareTreeItem(HardwareInfo hardware)
        {
            Hardware = hardware;
            if (IsController)
            {
                // A controller addresses itself as module 1 with no unibus part.
                HardwareAddress = new HardwareItemAddress
                {
                    ControllerId = (int)Hardware._ID,
                    ControllerName = Hardware.Name,
                    ModuleType = ModuleType.Controller,
                    ModuleNumber = 1,
                    UnibusType = UnibusType.None,
                    UnibusModuleNumber = 0
                };
            }
            else if (IsLanModule)
            {
                // A LAN module's parent is looked up by ParentID and must exist and be a
                // controller.
                HardwareInfo hardwareInfo = NavigationState.Instance.GetHardwareInfo(Hardware.ParentID);
                if (hardwareInfo == null)
                {
                    throw new FirmwareUpdateException(IXLAVO.Util.TS.TranslateFS("Not finding parent controller for LAN module {0} ({1}), parent type {2}, parent ID {3}", Hardware.Name, Hardware.Address, Hardware.ParentType.GetEnumDescription(), Hardware.Parent_ID));
                }
                if (hardwareInfo._Type != HardwareInfoType.Controller)
                {
                    throw new FirmwareUpdateException(IXLAVO.Util.TS.TranslateFS("Invalid parent type (must be controller) for LAN module {0} ({1}), parent type {2}, parent ID {3}", Hardware.Name, Hardware.Address, Hardware.ParentType.GetEnumDescription(), Hardware.Parent_ID));
                }
                // The controller fields come from the parent, while the module type and number
                // come from the LAN module itself. The number is taken from its own ID via
                // GetNumber.
                HardwareAddress = new HardwareItemAddress
                {
                    ControllerId = (int)hardwareInfo._ID,
                    ControllerName = hardwareInfo.Name,
                    ModuleType = Hardware.LANModuleType,
                    ModuleNumber = Hardware._ID.GetNumber(),
                    UnibusType = UnibusType.None,
                    UnibusModuleNumber = 0
                };
            }
            else
            {
                // Only unibus modules remain valid at this point.
                if (!IsUnibusModule)
                {
                    throw new InvalidIdentityException(IXLAVO.Util.TS.TranslateFS("Invalid hardware type {0} ({1} ({2})), cannot update firmware on this one!", Hardware._Type.GetEnumDescription(), Hardware.Name, Hardware.Address));
                }
                // A unibus device may hang directly off a controller or off a LAN module, so the
                // parent's type decides which address shape is built.
                HardwareInfo hardwareInfo2 = NavigationState.Instance.GetHardwareInfo(Hardware.ParentID);
                if (hardwareInfo2 == null)
                {
                    throw new FirmwareUpdateException(IXLAVO.Util.TS.TranslateFS("Not finding parent LAN module for unibus device {0} ({1}), parent type {2}, parent ID {3}", Hardware.Name, Hardware.Address, Hardware.ParentType.GetEnumDescription(), Hardware.Parent_ID));
                }
                HardwareInfo hardwareInfo3;
                if (hardwareInfo2._Type == HardwareInfoType.Controller)
                {
                    // A device on a controller is addressed as controller module 1 plus its own
                    // unibus type and UnibusID. For example, UnibusID 3 under controller 7 gives
                    // ControllerId 7, ModuleNumber 1, UnibusModuleNumber 3.
                    HardwareAddress = new HardwareItemAddress
                    {
                        ControllerId = (int)hardwareInfo2._ID,
                        ControllerName = hardwareInfo2.Name,
                        ModuleType = ModuleType.Controller,
                        ModuleNumber = 1,
                        UnibusType = Hardware.UnibusType,
                        UnibusModuleNumber = Hardware.UnibusID
                    };
                }
                else
                {
                    if (hardwareInfo2._Type != HardwareInfoType.LANModule)
                    {
                        throw new FirmwareUpdateException(IXLAVO.Util.TS.TranslateFS("Invalid parent type (must be LAN module) for unibus device {0} ({1}), parent type {2}, parent ID {3}", Hardware.Name, Hardware.Address, Hardware.ParentType.GetEnumDescription(), Hardware.Parent_ID));
                    }
                    // For a device under a LAN module, the LAN module's own parent is fetched and
                    // must be a controller.
                    hardwareInfo3 = NavigationState.Instance.GetHardwareInfo(hardwareInfo2.ParentID);
                    if (hardwareInfo3 == null)
                    {
                        throw new FirmwareUpdateException(IXLAVO.Util.TS.TranslateFS("Not finding controller for unibus device {0} ({1}), LAN module is {2} ({3}), controller info: type {4}, ID {5}", Hardware.Name, Hardware.Address, hardwareInfo2.Name, hardwareInfo2.Address, hardwareInfo2.ParentType.GetEnumDescription(), hardwareInfo2.Parent_ID));
                    }
                    if (hardwareInfo3._Type != HardwareInfoType.Controller)
                    {
                        throw new FirmwareUpdateException(IXLAVO.Util.TS.TranslateFS("Invalid grandparent type (must be controller) for unibus device {0} ({1}), LAN module is {2} ({3}), grandparent type {4}, grandparent ID {5}", Hardware.Name, Hardware.Address, hardwareInfo2.Name, hardwareInfo2.Address, hardwareInfo3.ParentType.GetEnumDescription(), hardwareInfo3.Parent_ID));
                    }
                    // The address mixes three levels: controller fields from the grandparent,
                    // module fields from the LAN module, and unibus fields from the device.
                    HardwareAddress = new HardwareItemAddress
                    {
                        ControllerId = (int)hardwareInfo3._ID,
                        ControllerName = hardwareInfo3.Name,
                        ModuleType = hardwareInfo2.LANModuleType,
                        ModuleNumber = hardwareInfo2._ID.GetNumber(),
                        UnibusType = Hardware.UnibusType,
                        UnibusModuleNumber = Hardware.UnibusID
                    };
                }
            }
        }

        public HardwareInfo Hardware
        {
            get
            {
                return hardware;
            }
            private set
            {
                hardware = value;
            }
        }

        /// <summary>
        /// Maps the hardware type to a TypedIdentifier of the matching DbObjects class. Any other
        /// type yields an identifier with a null type and ID 0.
        /// </summary>
        public override TypedIdentifier ID
        {
            get
            {
                if (Hardware._Type == HardwareInfoType.Controller)
                {
                    return new TypedIdentifier(typeof(Controller), Hardware._ID);
                }
                if (Hardware._Type == HardwareInfoType.UnibusModule)
                {
                    return new TypedIdentifier(typeof(UnibusModule), Hardware._ID);
                }
                if (Hardware._Type == HardwareInfoType.LANModule)
                {
                    return new TypedIdentifier(typeof(LANModuleBase), Hardware._ID);
                }
                return new TypedIdentifier(null, 0);
            }
        }

        /// <summary>
        /// A parent type of None means the item sits at the top of a site, so its parent is the
        /// site, identified by SiteID. Any parent type other than None, Controller or LANModule
        /// returns null.
        /// </summary>
        public override TypedIdentifier ParentID
        {
            get
            {
                switch (Hardware.ParentType)
                {
                    case HardwareInfoType.None:
                        return new TypedIdentifier(typeof(SiteKeyword), Hardware.SiteID);
                    case HardwareInfoType.Controller:
                        return new TypedIdentifier(typeof(Controller), Hardware.Parent_ID);
                    case HardwareInfoType.LANModule:
                        return new TypedIdentifier(typeof(LANModuleBase), Hardware.Parent_ID);
                    default:
                        return null;
                }
            }
        }

        public override string Name
        {
            get
            {
                return Hardware.Name;
            }
        }

        /// <summary>
        /// Returns an empty string when the record has no firmware version.
        /// </summary>
        public override string Version
        {
            get
            {
                if (Hardware.FirmwareVersion == null)
                {
                    return "";
                }
                return Hardware.FirmwareVersion.ToString();
            }
        }

        public override HardwareStatus CurrentState
        {
            get
            {
                return Hardware.Status;
            }
        }

        /// <summary>
        /// Beyond Equals, this also requires name, version and connection state to match. An item
        /// with the same identity but a changed version or status therefore counts as different.
        /// </summary>
        public bool IsSameItem(FirmwareUpdateTreeItem item)
        {
            if (!(item is FirmwareHardwareTreeItem))
            {
                return false;
            }
            return Equals(item) && Name == item.Name && Version == item.Version && CurrentState == item.CurrentState;
        }

        /// <summary>
        /// Objects of other types are left to the base comparison. Two hardware items are equal
        /// when their typed IDs match and their hardware types match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is FirmwareHardwareTreeItem))
            {
                return base.Equals(obj);
            }
            FirmwareHardwareTreeItem other = obj as FirmwareHardwareTreeItem;
            if (other.ID.Equals(ID))
            {
                return other.Hardware._Type.Equals(Hardware._Type);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Adds the base hash, the typed-ID hash and the hardware-type hash together.
            return base.GetHashCode() + ID.GetHashCode() + Hardware._Type.GetHashCode();
        }

        public bool IsOnline
        {
            get
            {
                // Only the Connected status counts as online.
                return Hardware.Status == HardwareStatus.Connected;
            }
        }

        public bool IsController
        {
            get
            {
                return Hardware._Type == HardwareInfoType.Controller;
            }
        }

        public bool IsLanModule
        {
            get
            {
                return Hardware._Type == HardwareInfoType.LANModule;
            }
        }

        public bool IsUnibusModule
        {
            get
            {
                return Hardware._Type == HardwareInfoType.UnibusModule;
            }
        }

        /// <summary>
        /// Support depends on the hardware kind. Controllers are always supported. LAN modules are
        /// supported only when their module type is Controller, GlauxLAN or GlauxSerial. Unibus
        /// modules are supported only when their unibus type is Alpha or Beta. Every other hardware
        /// type returns false.
        /// </summary>
        public bool SupportsFirmwareUpdate
        {
            get
            {
                if (!IsLanModule)
                {
                    if (!IsUnibusModule)
                    {
                        return IsController;
                    }
                    return Hardware.UnibusType == UnibusType.Alpha || Hardware.UnibusType == UnibusType.Beta;
                }
                return Hardware.LANModuleType == ModuleType.Controller || Hardware.LANModuleType == ModuleType.GlauxLAN || Hardware.LANModuleType == ModuleType.GlauxSerial;
            }
        }

        public HardwareItemAddress HardwareAddress
        {
            get
            {
                return hardwareAddress;
            }
            set
            {
                hardwareAddress = value;
            }
        }

        /// <summary>
        /// Controllers and LAN modules use their LANModuleType as the image key, and all other
        /// items use their UnibusType. The enum value is returned boxed as an object.
        /// </summary>
        public override object ImageKey
        {
            get
            {
                if (Hardware._Type != HardwareInfoType.LANModule && Hardware._Type != HardwareInfoType.Controller)
                {
                    return Hardware.UnibusType;
                }
                return Hardware.LANModuleType;
            }
        }
    }

    /// <summary>
    /// Raised by the tree-item constructor when a parent or grandparent record cannot be found or
    /// has the wrong type.
    /// </summary>
    public class FirmwareUpdateException : Exception
    {
        public FirmwareUpdateException()
        {
        }

        public FirmwareUpdateException(string message)
            : base(message)
        {
        }
    }

    public static class FirmwareHardwareHelper
    {
        /// <summary>
        /// Upper bound for the unibus module numbers that GetUnibusModules tries. Because the field
        /// is public and mutable, changing it changes how many lookups are made.
        /// </summary>
        public static int MaxUnibusModules = 6;

        /// <summary>
        /// Returns an empty list when the address has UnibusType None. Otherwise it copies the
        /// address once per number from 1 to MaxUnibusModules, sets UnibusModuleNumber, looks up
        /// each copy and keeps only the records it finds, in number order. For example, if only
        /// numbers 2 and 5 exist, the list holds those two.
        /// </summary>
        public static List<HardwareInfo> GetUnibusModules(HardwareItemAddress address)
        {
            List<HardwareInfo> list = new List<HardwareInfo>();
            if (address.UnibusType == UnibusType.None)
            {
                return list;
            }
            for (int i = 1; i <= MaxUnibusModules; i++)
            {
                // The copy constructor keeps the controller and module fields of the given
                // address, so only the unibus number changes.
                HardwareItemAddress moduleAddress = new HardwareItemAddress(address)
                {
                    UnibusModuleNumber = i
                };
                HardwareInfo hardwareInfo = NavigationState.Instance.GetHardwareInfo(HardwareInfoID.create(moduleAddress));
                if (hardwareInfo != null)
                {
                    list.Add(hardwareInfo);
                }
            }
            return list;
        }

        /// <summary>
        /// Entries whose type is not UnibusModule are skipped. Each kept entry adds ", #NN:value",
        /// with the unibus ID padded to two digits. Items with IDs 1 and 12 and serials A and B
        /// give "#01:A, #12:B".
        /// </summary>
        public static void GetUnibusSerialAndFirmwareVersions(List<HardwareInfo> modules, out string serialNumbers, out string firmwareVersions)
        {
            serialNumbers = "";
            firmwareVersions = "";
            foreach (HardwareInfo item in modules)
            {
                if (item._Type == HardwareInfoType.UnibusModule)
                {
                    int unibusID = item.UnibusID;
                    serialNumbers += $", #{unibusID:d2}:{item.SerialNumber}";
                    firmwareVersions += $", #{unibusID:d2}:{item.FirmwareVersion}";
                }
            }
            // Drops the leading ", " from the first entry. An empty list, or one without unibus
            // modules, leaves both outputs as empty strings.
            serialNumbers = ((!serialNumbers.Equals("")) ? serialNumbers.Substring(2) : "");
            firmwareVersions = ((!firmwareVersions.Equals("")) ? firmwareVersions.Substring(2) : "");
        }

        /// <summary>
        /// Both outputs stay empty when no record exists at the address or the record's type is
        /// None.
        /// </summary>
        public static void GetSerialAndFirmwareVersion(HardwareItemAddress address, out string serialNumber, out string firmwareVersion)
        {
            HardwareInfo hardwareInfo = NavigationState.Instance.GetHardwareInfo(HardwareInfoID.create(address));
            serialNumber = string.Empty;
            firmwareVersion = string.Empty;
            if (hardwareInfo != null && hardwareInfo._Type != HardwareInfoType.None)
            {
                firmwareVersion = hardwareInfo.FirmwareVersion;
                serialNumber = hardwareInfo.SerialNumber;
            }
        }
    }
}
