// Helpers the plug-in's files name and no file declares: the plug-in's host and importer, its licence
// check and log lines, and the request managers' and user managers' set-up.
using System;
using System.Collections.Generic;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace AzureADPlugin
{
    /// <summary>The host the plug-in was initialised with.</summary>
    internal static class Activator
    {
        internal static IHostInterface m_hostInterface => AzurePluginDescription.HostInterface;
    }

    /// <summary>The importer the host hands the plug-in (ICanImportEntities.InitiatliseEntityImporter).</summary>
    internal static class ApiFactory
    {
        internal static IEntityImporter GetApi() => AzurePluginDescription.EntityImporter;
    }

    /// <summary>The version licence check (044 Licensing).</summary>
    internal static class LicenseHelper
    {
        internal static void VerifyLicense(IHostInterface hostInterface, int requiredVersionNumber, bool initialisingPlugin)
            => Licensing.EnsureVersionLicensed(hostInterface, requiredVersionNumber, initialisingPlugin);
    }

    /// <summary>The kinds of log line the plug-in writes (numbered in order: nothing gives their numbers).</summary>
    internal enum LogFeed
    {
        IntegrationEvent = 0,
        LogWarning = 1,
    }

    /// <summary>Log lines to the host's trace or a device's logging oracle; LogWarning lines are warnings.</summary>
    internal static class Logger
    {
        internal static void Log(IHostInterface hostInterface, string message, int feed = (int)LogFeed.IntegrationEvent, bool review = true)
            => hostInterface?.LogMessage(feed == (int)LogFeed.LogWarning ? LoggingLevel.Warning : LoggingLevel.Message, message);

        internal static void Log(LoggingOracle loggingOracle, string message, int feed, bool review = true)
            => loggingOracle.WriteToLog(feed == (int)LogFeed.LogWarning ? IXLAVO.Logging.LogLevel.Warning : IXLAVO.Logging.LogLevel.Message, message);

        internal static void Warn(IHostInterface hostInterface, string message, Exception exception)
            => hostInterface?.LogMessage(LoggingLevel.Warning, message + ": " + exception);
    }

    /// <summary>
    /// A device's Graph request manager (connected on creation) and its user sync, the connection
    /// context that the persisted connection starts and cleans up.
    /// </summary>
    internal static class AzureUtility
    {
        internal static AzureRequestManager CreateAzureRequestManager(AzureDeviceData deviceData, DeviceInfo deviceInfo, LoggingOracle loggingOracle)
            => new AzureRequestManager(deviceData, deviceInfo, loggingOracle);

        internal static void InitializeAPI(AzureRequestManager requestManager) => requestManager.Connect();

        internal static bool IsAPIInitialized(AzureRequestManager requestManager) => requestManager.Connected;

        internal static AzureUserManager CreateConnectionContext(IApi api, IHostInterface hostInterface, LoggingOracle loggingOracle,
            DeviceInfo deviceInfo, AzureDeviceData deviceData, IntegrationMappingImportSettings importSettings)
            => new AzureUserManager(api, hostInterface, deviceData, deviceInfo, loggingOracle, importSettings);

        internal static void StartConnectionContext(AzureUserManager userManager) => userManager.Start();

        internal static void CleanupConnectionContext(AzureUserManager userManager) => userManager.Stop();
    }

    /// <summary>The device settings' XML form (IntegrationSerializeHelper), as the description reads and writes it.</summary>
    internal static class SerializeExtensions
    {
        internal static T DeserializeItem<T>(this string xmlString) where T : class => IntegrationSerializeHelper.DeserializeItem<T>(xmlString);

        internal static string SerializeItem<T>(this T item) where T : class => IntegrationSerializeHelper.SerializeItem(item);
    }
}
