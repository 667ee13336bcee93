using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace TrakaPlugin
{
    /// <summary>
    /// Each code has an explicit number, so reordering or adding members leaves existing values
    /// unchanged. The numbers are not sequential. A new code must not reuse a listed number, or the
    /// two names would compare equal.
    /// </summary>
    public enum TrakaEventCode
    {
        UserLoggedIn = 1142,
        UserLoggedOut = 1143,
        DoorOpened = 1010,
        DoorClosed = 1013,
        ItemRemoved = 1120,
        ItemReturned = 1100,
        DuressViaPinPlusMinus = 1160,
        DoorLeftOpened = 1012,
        LockerOpen = 2130,
        LockerClosed = 2162,
        DoorNotOpened = 1014,
        DoorEmergencyOpened = 1015,
        EmergencyOpenActivated = 1169,
        LockerDoorFailedToOpen = 1225,
        ItemReturnedToWrongSlot = 1101,
        ItemRemovedFromWrongSlot = 1121,
        MultipleIncorrectPinAttempts = 1901
    }

    /// <summary>
    /// Interface for the TrakaConnection class, defines the methods available for the Plugin
    /// </summary>
    public interface ITrakaConnection
    {
       
        TrakaConnectionType ConnectionType { get; }
        bool Connected { get; }

        /// <summary>
        /// Connects to the device and logs the connection
        /// </summary>
        void Connect(TrakaDeviceData deviceData);


        /// <summary>
        /// Disconnects from device and logs the disconnection
        /// </summary>
        void Disconnect();


        /// <summary>
        /// Gets the version number of the api
        /// </summary>
        string GetVersion();


        /// <summary>
        /// Checks if a user already exists on the Traka server
        /// </summary>
        bool CheckUserExists(string userID);

        /// <summary>
        /// Gets all Item Access Groups on device
        /// </summary>
        List<TrakaItemAccessGroup> GetAllItemAccessGroups();

        /// <summary>
        /// Gets all Regions on device
        /// </summary>
        List<TrakaRegion> GetAllRegions();

        /// <summary>
        /// Gets all Event Definitions on device
        /// </summary>
        List<TrakaEventDefinition> GetAllEventDefinitions();

        /// <summary>
        /// Gets all Cabinets on device
        /// </summary>
        List<TrakaCabinetSystem> GetAllCabinets();

        /// <summary>
        /// Gets all Item Access Groups in Traka System according to the specified Region
        /// </summary>
        List<TrakaItemAccessGroup> GetItemAccessGroupsByRegion(string regionID);

        
        void AddOrUpdateUser(TrakaUser user);

        void DeleteUser(string userID);

        /// <summary>
        /// Sends module name, heartbeat interval and traka events to device
        /// </summary>
        void RegisterIntegrationModule(TrakaModule module);
        void RemoveIntegrationModule(string moduleName);

        void PingIntegrationModule(string moduleName);

    }

    /// <summary>
    /// Traka is the only member and has the value 0, so any unset value of this type is Traka.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaConnectionType
    {
        [IRDescription("Traka")]
        Traka
    }

    /// <summary>
    /// These members have no explicit values, so they are numbered 0, 1, 2 in declaration order.
    /// Inserting or reordering a member changes the number of every member after it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaCardIDContent
    {
        [IRDescription("Card Number")]
        CardNumber,
        [IRDescription("Full Card Data")]
        FullCardData,
        [IRDescription("Card Data Converted by Card Format")]
        SpecifiedCardFormat
    }

    /// <summary>
    /// Numbered 0 to 2 by position. IntegratedDeviceSettings is 0, so an unset field or
    /// default(TrakaUserPinOptions) yields it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaUserPinOptions
    {
        [IRDescription("Default (Integrated Device Settings)")]
        IntegratedDeviceSettings,
        [IRDescription("Synchronise PIN")]
        SyncPin,
        [IRDescription("Do Not Synchronise PIN")]
        DoNotSyncPin
    }
}
