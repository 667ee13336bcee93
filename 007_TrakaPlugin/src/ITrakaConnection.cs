/*
 * Declares what a Traka connection offers: connecting with device data, reading the version,
 * access groups, regions, event definitions and cabinets, checking, adding or deleting users, and
 * registering, pinging or removing integration modules.
 */
using System.Collections.Generic;

namespace TrakaPlugin
{
    public interface ITrakaConnection
    {
        TrakaConnectionType ConnectionType { get; }
        bool Connected { get; }

        void Connect(TrakaDeviceData deviceData);
        void Disconnect();

        string GetVersion();

        bool CheckUserExists(string userID);

        List<TrakaItemAccessGroup> GetAllItemAccessGroups();
        List<TrakaRegion> GetAllRegions();
        List<TrakaEventDefinition> GetAllEventDefinitions();
        List<TrakaCabinetSystem> GetAllCabinets();
        List<TrakaItemAccessGroup> GetItemAccessGroupsByRegion(string regionID);
        void AddOrUpdateUser(TrakaUser user);
        void DeleteUser(string userID);

        /// <summary>
        /// Registration takes a whole module object, but removal and ping identify the module only
        /// by its name.
        /// </summary>
        void RegisterIntegrationModule(TrakaModule module);
        void RemoveIntegrationModule(string moduleName);
        void PingIntegrationModule(string moduleName);
    }
}
