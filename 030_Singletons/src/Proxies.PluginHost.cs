using System;
using System.Collections;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>Call proxy: the devices an event names (EventData.DetailInfo).</summary>
    internal static partial class SentinelBadger
    {
        internal static IEnumerable<DeviceInfo> Invoke(EventData data) => data.DetailInfo;
    }

    /// <summary>Call proxy: a plug-in's event as the server's handlers read it (IntegrationEventDetails.FromEventData).</summary>
    internal static partial class Sentinel90
    {
        internal static IntegrationEventDetails Call(EventData data) => IntegrationEventDetails.FromEventData(data);
    }

    /// <summary>Call proxy: the plug-in an event came from (IntegrationEventDetails.SourcePluginDesc).</summary>
    internal static partial class SharedHolder0232
    {
        internal static void Invoke(IntegrationEventDetails details, IPluginDescription plugin) => details.SourcePluginDesc = plugin;
    }

    /// <summary>Call proxy: the device a state belongs to (IntegratedDeviceState.Device).</summary>
    internal static partial class StateDeviceGetter
    {
        internal static IntegratedDevice Invoke(IntegratedDeviceState state) => state.Device;
    }

    /// <summary>Call proxy: a fresh state of a device (new IntegratedDeviceState(device)).</summary>
    internal static partial class Sentinel84
    {
        internal static IntegratedDeviceState Call(IntegratedDevice device) => new IntegratedDeviceState(device);
    }

    /// <summary>Call proxy: a state's status text (IntegratedDeviceState.Status).</summary>
    internal static partial class SharedHolder003
    {
        internal static void Invoke(IntegratedDeviceState state, string status) => state.Status = status;
    }

    /// <summary>Call proxy: a state's device state, as the plug-in reports it (IntegratedDeviceState.State; both enums share their values).</summary>
    internal static partial class SharedHolder0962
    {
        internal static void Invoke(IntegratedDeviceState state, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState value) => state.State = (IXLAVO.Integriti.DbObjects.DeviceState)value;
    }

    /// <summary>Call proxy: a state's plug-in cache (IntegratedDeviceState.StateData).</summary>
    internal static partial class SingletonHolder136
    {
        internal static string Invoke(IntegratedDeviceState state) => state.StateData;
    }

    /// <summary>Call proxy: a state's plug-in cache (IntegratedDeviceState.StateData =).</summary>
    internal static partial class SentinelZorro
    {
        internal static void Invoke(IntegratedDeviceState state, string data) => state.StateData = data;
    }

    /// <summary>Call proxy: whether an endpoint is enabled (not IntegratedDeviceEndpoint.Disabled).</summary>
    internal static partial class EndpointEnabledGetter
    {
        internal static bool Invoke(IntegratedDeviceEndpoint endpoint) => !endpoint.Disabled;
    }

    /// <summary>Call proxy: a device's persisted connection run mode.</summary>
    internal static partial class SingletonHolder004
    {
        internal static PersistedConnectionRunMode Invoke(IntegratedDevice device) => device.PersistedConnectionRunMode;
    }

    /// <summary>Call proxy: a warning about a device (new IntegrationWarning(device, type)).</summary>
    internal static partial class WarningFactory
    {
        internal static IntegrationWarning Call(IntegratedDevice device, WarningType type) => new IntegrationWarning(device, type);
    }

    /// <summary>Call proxy: a warning's text (SystemWarning.Text).</summary>
    internal static partial class Sentinel81
    {
        internal static void Invoke(SystemWarning warning, string text) => warning.Text = text;
    }

    /// <summary>Call proxy: a warning's details (SystemWarning.Details).</summary>
    internal static partial class SentinelVireo
    {
        internal static void Invoke(SystemWarning warning, string details) => warning.Details = details;
    }

    /// <summary>Call proxy: raises a warning (WarningCache.AddOrUpdateWarning).</summary>
    internal static partial class SingletonHolder0062
    {
        internal static void Invoke(WarningCache warnings, SystemWarning warning) => warnings.AddOrUpdateWarning(warning);
    }

    /// <summary>Call proxy: clears a warning (WarningCache.ClearWarnings).</summary>
    internal static partial class SingletonToken141
    {
        internal static void Invoke(WarningCache warnings, SystemWarning warning) => warnings.ClearWarnings(warning);
    }

    /// <summary>Call proxy: string.Format with two arguments.</summary>
    internal static partial class FormatProxy
    {
        internal static string Call(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
    }

    /// <summary>Call proxy: string.Format with an argument array.</summary>
    internal static partial class SingletonToken142
    {
        internal static string Call(string format, object[] args) => string.Format(format, args);
    }

    /// <summary>Call proxy: a value as text (ToString).</summary>
    internal static partial class SentinelCivet
    {
        internal static string Call(object value) => value.ToString();
    }

    /// <summary>Call proxy: the exception for a missing argument.</summary>
    internal static partial class SingletonHolder1172
    {
        internal static ArgumentNullException Call(string paramName) => new ArgumentNullException(paramName);
    }

    /// <summary>Call proxy: the exception for an argument out of range.</summary>
    internal static partial class OutOfRangeFactory
    {
        internal static ArgumentOutOfRangeException Call(string paramName, string message) => new ArgumentOutOfRangeException(paramName, message);
    }

    /// <summary>Call proxy: the number of child devices (ICollection.Count).</summary>
    internal static partial class SingletonHolder066
    {
        internal static int Invoke(ICollection<DeviceInfo> devices) => devices.Count;
    }

    /// <summary>Call proxy: a plug-in device's Integriti id (DeviceInfo.ID).</summary>
    internal static partial class Sentinel74
    {
        internal static Guid Invoke(DeviceInfo device) => device.ID;
        internal static Guid Call(DeviceInfo device) => device.ID;
    }

    /// <summary>Call proxy: IEnumerator.MoveNext.</summary>
    internal static partial class MoveNextHelper
    {
        internal static bool Invoke(IEnumerator enumerator) => enumerator.MoveNext();
    }

    /// <summary>Call proxy: the enumerator of named sensor values.</summary>
    internal static partial class PairEnumeratorGetter
    {
        internal static IEnumerator<KeyValuePair<string, double>> Invoke(IEnumerable<KeyValuePair<string, double>> values) => values.GetEnumerator();
    }

    /// <summary>Call proxy: the current named sensor value.</summary>
    internal static partial class Sentinel138
    {
        internal static KeyValuePair<string, double> Invoke(IEnumerator<KeyValuePair<string, double>> enumerator) => enumerator.Current;
    }

    /// <summary>Call proxy: a sensor value's name (KeyValuePair.Key).</summary>
    internal static partial class PairKeyGetter
    {
        internal static string Call(ref KeyValuePair<string, double> pair) => pair.Key;
    }

    /// <summary>Call proxy: a sensor value (KeyValuePair.Value).</summary>
    internal static partial class SharedHolder1122
    {
        internal static double Call(ref KeyValuePair<string, double> pair) => pair.Value;
    }

    /// <summary>Call proxy: the enumerator of sensor values.</summary>
    internal static partial class SingletonHolder0152
    {
        internal static IEnumerator<double> Invoke(IEnumerable<double> values) => values.GetEnumerator();
    }

    /// <summary>Call proxy: the current sensor value.</summary>
    internal static partial class SingletonHolder0942
    {
        internal static double Invoke(IEnumerator<double> enumerator) => enumerator.Current;
    }

    // Sensor names and values of a device state (IntegratedDeviceState.SensorLabelN / SensorValueN).
    internal static partial class SingletonHolder116 { internal static string Invoke(IntegratedDeviceState s) => s.SensorLabel1; }
    internal static partial class SentinelJabiru { internal static void Invoke(IntegratedDeviceState s, string name) => s.SensorLabel1 = name; }
    internal static partial class Sensor1ValueSetter { internal static void Invoke(IntegratedDeviceState s, double value) => s.SensorValue1 = value; }
    internal static partial class SentinelMarmot { internal static string Invoke(IntegratedDeviceState s) => s.SensorLabel2; }
    internal static partial class SingletonHolder135 { internal static void Invoke(IntegratedDeviceState s, string name) => s.SensorLabel2 = name; }
    internal static partial class SingletonHolder0352 { internal static void Invoke(IntegratedDeviceState s, double value) => s.SensorValue2 = value; }
    internal static partial class Willow { internal static string Invoke(IntegratedDeviceState s) => s.SensorLabel3; }
    internal static partial class Sensor3NameSetter { internal static void Invoke(IntegratedDeviceState s, string name) => s.SensorLabel3 = name; }
    internal static partial class SingletonHolder1102 { internal static void Invoke(IntegratedDeviceState s, double value) => s.SensorValue3 = value; }
    internal static partial class SingletonHolder050 { internal static string Invoke(IntegratedDeviceState s) => s.SensorLabel4; }
    internal static partial class SingletonToken065 { internal static void Invoke(IntegratedDeviceState s, string name) => s.SensorLabel4 = name; }
    internal static partial class SharedHolder117 { internal static void Invoke(IntegratedDeviceState s, double value) => s.SensorValue4 = value; }
    internal static partial class Sensor5NameGetter { internal static string Invoke(IntegratedDeviceState s) => s.SensorLabel5; }
    internal static partial class SentinelGecko { internal static void Invoke(IntegratedDeviceState s, string name) => s.SensorLabel5 = name; }
    internal static partial class SingletonHolder0322 { internal static void Invoke(IntegratedDeviceState s, double value) => s.SensorValue5 = value; }

    /// <summary>Call proxy: whether two ids are the same (Guid equality).</summary>
    internal static partial class SharedHolder012 { internal static bool Call(Guid a, Guid b) => a == b; }

    /// <summary>Call proxy: the encoder keyed by a secret (new EasyCrypto(secret)).</summary>
    internal static partial class SingletonHolder072 { internal static IXLAVO.Util.EasyCrypto Call(Guid secret) => new IXLAVO.Util.EasyCrypto(secret); }

    /// <summary>Call proxy: encrypts a text (EasyCrypto.Encrypt).</summary>
    internal static partial class SentinelJerboa { internal static string Invoke(IXLAVO.Util.EasyCrypto crypto, string src, string key, string iv) => crypto.Encrypt(src, key, iv); }

    /// <summary>Call proxy: whether a device takes part (IntegratedDevice.DeviceValid: licensed and enabled).</summary>
    internal static partial class SharedHolder1042 { internal static bool Invoke(IntegratedDevice device) => device.DeviceValid; }

    /// <summary>Call proxy: a device's run mode, as the warning text shows it (IntegratedDevice.PersistedConnectionRunMode).</summary>
    internal static partial class SharedHolder1102 { internal static PersistedConnectionRunMode Invoke(IntegratedDevice device) => device.PersistedConnectionRunMode; }

    /// <summary>Call proxy: echoes the plug-in's request number (FeatureBox.RequestToken).</summary>
    internal static partial class Fern { internal static void Invoke(FeatureBox feature, int keyNumber) => feature.RequestToken = keyNumber; }

    /// <summary>Call proxy: the encoder's timecoded header (EasyCrypto.UseTimecodedHeader; the plug-ins read it with that header off).</summary>
    internal static partial class CryptoOptionSetter { internal static void Invoke(IXLAVO.Util.EasyCrypto crypto, bool value) => crypto.UseTimecodedHeader = value; }

    /// <summary>Call proxy: a device's Integriti API operator (IntegratedDevice.IntegritiAPIOperator).</summary>
    internal static partial class Sentinel120 { internal static Operator Invoke(IntegratedDevice device) => device.IntegritiAPIOperator; }
}
