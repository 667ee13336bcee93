using System;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace GuardRfidPlugin
{
    public static class GuardRfidCommandInvoker
    {
        public static bool InvokeCommand(DeviceInfo deviceInfo, GuardRfidCommandType commandType, BaseCommand commandData) 
        {
            IntegrationContext.Current.SetRegularDebug(23, false);

            var systemData = deviceInfo.Attributes.DeserializeItem<GuardRfidSystemData>();
            var loggingOracle = LoggingOracle.CreateDeviceOracle(ConstantText.GuardRfidPluginName, IntegrationContext.Current, systemData.Logging.LogPath);

            switch (commandType)
            {
                case GuardRfidCommandType.PageTag:
                    var pageCommandData = (GuardRfidPageCommandData)commandData;
                    var tag = pageCommandData.GetAssemblyCardNumber(deviceInfo.DeviceId, systemData);
                    loggingOracle.LogInit(deviceInfo, commandType.GetName(), ConstantText.PageTagCommandSuccessLogMessage + tag);
                    // Any exception from the command propagates to the caller, so true is returned
                    // only when the command completed.
                    InvokeGuardRfidCommand(loggingOracle, deviceInfo, (session =>
                    {
                        session.PageTag(pageCommandData.ZoneCode, tag, pageCommandData.AlertMessage);
                    }));

                    return true;
                case GuardRfidCommandType.StopPagingTag:
                    var commandTagData = (GuardRfidTagNumberCommandData)commandData;
                    // The tag variable declared in the PageTag case is reused here; each lambda
                    // captures the value assigned in its own case.
                    tag = commandTagData.GetAssemblyCardNumber(deviceInfo.DeviceId, systemData);
                    // The stop-paging case logs with the same message prefix as paging.
                    loggingOracle.LogInit(deviceInfo, commandType.GetName(), ConstantText.PageTagCommandSuccessLogMessage + tag);
                    InvokeGuardRfidCommand(loggingOracle, deviceInfo, (session =>
                    {
                        session.StopPagingTag(tag);
                    }));

                    return true;
                default:
                    // Only PageTag and StopPagingTag are handled; any other command type throws.
                    throw new ArgumentException(nameof(commandData) + " Command Doesn't Exist with Name " + commandType.GetName());
            }
        }

        /// <summary>
        /// The session is always released in finally, even when the command throws, so the pool
        /// does not keep it checked out.
        /// </summary>
        private static void InvokeGuardRfidCommand(LoggingOracle connectionOracle, DeviceInfo deviceInfo, Action<GuardRfidSession> commandAction)
        {
            try
            {
                var session = GuardRfidSessionPool.Instance.GetSession(deviceInfo);
                connectionOracle.LogOpenConnection(deviceInfo);

                commandAction(session);

                connectionOracle.LogCloseConnection(deviceInfo);
            }
            finally
            {
                // Passing false releases the session without the pool's alternate handling for
                // this flag.
                GuardRfidSessionPool.Instance.ReleaseSession(deviceInfo.DeviceId, false);
            }
        }

    }
}
