/*
 * Runs a paging command against a device. It checks the license, reads the device's settings from
 * its serialized attributes to build a logger, and resolves the tag number from the command data.
 * It then runs the session call through InvokeGuardRfidCommand, which borrows the device's session
 * from the session manager and hands it back afterwards.
 */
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
            // Runs before anything else, so an unlicensed host fails before any deserialization or
            // network call.
            Licensing.EnsureVersionLicensed(GuardRfidPluginDescription.HostInterface, GuardRfidPluginDescription.REQUIRED_VERSION_NUMBER, false);

            var systemData = IntegrationSerializeHelper.DeserializeItem<GuardRfidSystemData>(deviceInfo.Attributes);
            var loggingOracle = new LoggingOracle(ConstantText.GuardRfidPluginName, GuardRfidPluginDescription.HostInterface, systemData.DeviceData.LogVerbosity);

            switch (commandType)
            {
                case GuardRfidCommandType.PageTag:
                    // The cast throws InvalidCastException if commandData is not the type that
                    // matches commandType; a null commandData passes the cast and fails on the
                    // next call.
                    var pageCommandData = (GuardRfidPageCommandData)commandData;
                    // The tag is resolved before a session is taken, so a failed lookup never
                    // holds a session.
                    var tag = pageCommandData.GetTagNumber(deviceInfo.DeviceId, systemData);
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.ToString(), ConstantText.PageTagCommandSuccessLogMessage + tag);
                    InvokeGuardRfidCommand(loggingOracle, deviceInfo, (session =>
                    {
                        session.PageTag(tag, pageCommandData);
                    }));

                    // True is returned only after the session call completes; a failure in that
                    // call propagates as an exception instead.
                    return true;
                case GuardRfidCommandType.StopPagingTag:
                    var commandTagData = (GuardRfidTagNumberCommandData)commandData;
                    tag = commandTagData.GetTagNumber(deviceInfo.DeviceId, systemData);
                    loggingOracle.LogInvokeCommand(deviceInfo, commandType.ToString(), ConstantText.PageTagCommandSuccessLogMessage + tag);
                    InvokeGuardRfidCommand(loggingOracle, deviceInfo, (session =>
                    {
                        session.StopPagingTag(tag);
                    }));

                    return true;
                default:
                    throw new ArgumentException(nameof(commandData) + " Command Doesn't Exist with Name " + commandType.ToString());
            }
        }

        private static void InvokeGuardRfidCommand(LoggingOracle connectionOracle, DeviceInfo deviceInfo, Action<GuardRfidSession> commandAction)
        {
            try
            {
                // This runs inside try, so the finally block releases the device's session even
                // when GetSession or the command throws.
                var session = GuardRfidPluginDescription.SessionManager.GetSession(deviceInfo);
                connectionOracle.LogInvokeCommandConnected(deviceInfo);

                commandAction(session);

                // Reached only when the command succeeded; on an exception, only the release in
                // finally runs.
                connectionOracle.LogInvokeCommandDisconnected(deviceInfo);
            }
            finally
            {
                // Passing false hands the session back without ending it, so it stays logged in for
                // the device's other users.
                GuardRfidPluginDescription.SessionManager.ReleaseSession(deviceInfo.DeviceId, false);
            }
        }

    }
}
