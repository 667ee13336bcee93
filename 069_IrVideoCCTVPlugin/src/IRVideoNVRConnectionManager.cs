/*
 * Connects the integration's base SDK manager to IRVideo recorders. Recorder details are
 * deserialized from the device's attributes, checked for a password, and used to build an HTTP
 * request client. Disposing that client is the whole of disconnecting.
 */
using System;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IrVideoCCTVPlugin.IrVideoNvrCore;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using IrVideoCCTVPlugin.PluginDescription;

namespace IrVideoCCTVPlugin
{
    public class IRVideoNVRConnectionManager : BaseSDKManager<IRVideoHttpRequestClient, RecorderConnectionDetails>
    {
        protected override IRVideoHttpRequestClient CreateConnection(LoggingOracle loggingOracle,
            DeviceInfo deviceInfo, RecorderConnectionDetails details)
        {
            // The logging oracle and device info are not used; the client is built from the
            // details alone.
            return new IRVideoHttpRequestClient(details);
        }

        protected override LoggingOracle CreateLoggingOracle(RecorderConnectionDetails deviceDetails,
            DeviceInfo deviceInfo)
        {
            return new LoggingOracle("IRVideo-CCTV", IRVideoNVRPluginDescription.HostInterface, deviceDetails.LogVerbosity);
        }

        protected override void Disconnect(IRVideoHttpRequestClient connection)
        {
            // The null-conditional call makes disconnecting a null connection do nothing.
            connection?.Dispose();
        }

        protected override string GetConnectionAddress(RecorderConnectionDetails details)
        {
            // Returns null when no details are given, instead of throwing.
            return details?.Address;
        }

        protected override string GetConnectionAddress(IRVideoHttpRequestClient connection)
        {
            return connection?.Address;
        }

        protected override RecorderConnectionDetails GetDeviceDetails(DeviceInfo deviceInfo)
        {
            // Returns null when the deserialized recorder data is null.
            return IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(deviceInfo.Attributes)?.Details;
        }

        protected override string GetUsername(RecorderConnectionDetails details)
        {
            // The username is taken from the details' Name property.
            return details?.Name;
        }

        protected override bool IsConnected(IRVideoHttpRequestClient connection)
        {
            // Returns true for every connection, null included, so connection state is never
            // probed here.
            return true;
        }

        protected override void ValidateConnectionDetails(RecorderConnectionDetails connection)
        {
            base.ValidateConnectionDetails(connection);
            // Runs after the base checks; a null, empty or whitespace-only password is rejected
            // with an ArgumentException.
            if (string.IsNullOrWhiteSpace(connection.Password))
            {
                throw new ArgumentException("Password Not Provided", nameof(connection));
            }
        }
    }
}
