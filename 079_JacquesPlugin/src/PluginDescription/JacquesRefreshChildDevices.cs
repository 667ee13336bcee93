namespace JacquesPlugin.PluginDescription
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Bindings;
    using IXLAVO.Integration.Util;
    using IXLAVO.Integriti.Integration.Interface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using LogLevel = IXLAVO.Logging.LogLevel;

    //At the heart of the IntegrationAPI executable lurks a refresh device engine.  This is responsible for the user clicking on the refresh device button and that being called more frequently with cached results for a period of time to speed up the refresh process (due to the computers inability to process large amounts of data through alot of encryption within the period of time that a user is likely to wait).
    public static class JacquesRefreshChildDevices
    {
        /// <summary>
        /// Called when Integriti is requesting a list of childdevices for anything deeper than an IC-ES1 processor. You will not be called to update an already known device and for server processors after the parent list has been updated
        /// </summary>
        /// <param name="parentInfo">Contextual information relating to parent processor being requested</param>
        /// <returns>List of all child devices</returns>
        public static List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            // Debug mode is off here, matching BeginPersistedConnection.
            JacquesSDK.InitialiseSDK(new LoggingOracle(JacquesPluginDescription.IntegrationName, JacquesPluginDescription.HostInterface), JacquesPluginDescription.REQUIRED_VERSION_NUMBER, false); //false = not in debug mode 

            List<DeviceInfo> ret = new List<DeviceInfo>();
            
            JacquesIntercomSystemData attributes = IntegrationSerializeHelper.DeserializeItem<JacquesIntercomSystemData>(parentInfo.Attributes);
            // Assumes the parent holds gateway attributes; null attributes would throw here,
            // before any handle is created.
            LoggingOracle logger = new LoggingOracle(JacquesPluginDescription.IntegrationName, JacquesPluginDescription.HostInterface, attributes.LogVerbosity);
            logger.LogRefreshingChildDevices(parentInfo);
            // Reuses an existing handle or opens a new one; the finally block closes it again
            // unless a persisted connection owns it.
            IntPtr jacquesConnection = JacquesSDKManager.GetOrCreateHandle(parentInfo);
            try
            {
                string[][] childDevices;
                // A zero handle skips login, and RetrieveList is still called with it; a null
                // result then raises the exception below.
                if (jacquesConnection != IntPtr.Zero)
                {
                    int loginResult = JacquesSDKWrapper.Login(jacquesConnection, attributes.Password);
                    JacquesSDK.LogMessage(logger, LogLevel.Debug, "Logging in to device " + parentInfo.Id + " to refresh points");
                    // Success is judged by the connected state, not by loginResult, which is only
                    // fetched as error text.
                    if (!JacquesSDKWrapper.CheckIfConnected(jacquesConnection))
                    {
                        //User must be logged in for IntercomPointList to work
                        throw new Exception(string.Format("Failed to connect or login to Jacques device ({0}) to refresh points", parentInfo.Id, JacquesSDKWrapper.GetErrorText(loginResult)));
                    }
                }

                logger.LogRefreshChildDevicesConnected(parentInfo);
                // Each row is expected to hold the two requested fields in order: index 0 as the
                // serial number, index 1 as the name.
                childDevices = JacquesSDKWrapper.RetrieveList(jacquesConnection, "IntercomPointList", new string[] { "SerialNumber", "Name" });
                if (childDevices == null)
                {
                    throw new Exception(string.Format("Failed to retrieve list of child devices from device {0}", parentInfo.Id));
                }
                logger.LogRefreshChildDevicesNumRetrieved(parentInfo, childDevices.Count());
                foreach (var device in childDevices)
                {
                    // Every point is created under the parent as an
                    // IntercomPoint.
                    ret.Add(new DeviceInfo() { ParentDevice = parentInfo, Id = device[0], Name = device[1], DeviceType = DeviceType.IntercomPoint });
                }
                logger.LogRefreshChildDevicesChanges(parentInfo, parentInfo.Children, ret);

                return ret;
            }
            finally
            {
                // Runs on both success and exception, so a connection opened only for this refresh
                // is never left open, while one in use by a persisted connection is kept.
                if(!JacquesPersistedConnection.PersistedConnectionEnabled(parentInfo.DeviceId))
                {
                    logger.LogRefreshChildDevicesDisconnecting(parentInfo);
                    JacquesSDKWrapper.CloseConnection(parentInfo.DeviceId);
                }
            }
        }
    }
}
