/*
 * Connects a plugin to the server through the host-side interfaces: it relays plugin log messages,
 * events, device state and status, sensor readings, state-cache strings, license data, API objects
 * and child devices. Most device-facing methods open a session from SingletonToken038.Call(),
 * resolve the device's IntegratedDeviceState through TryGetDeviceState, change it, and hand it to
 * the StateUpdateTransaction returned by SingletonHolder1402 through its Update method. Each of
 * these methods gives its session to SharedHolder030 in a finally block, so that step runs whether
 * the method returns early or throws. RaiseEvent and NotifyState catch their exceptions and log
 * them; the other methods let exceptions reach the plugin.
 */
namespace Singletons
{
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Messages;
    using IXLAVO.Integriti.Integration.Common;
    using IXLAVO.Integriti.Integration.Common.DTO;
    using IXLAVO.Integriti.Integration.Interface;
    using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.Integriti.Integration.IntegritiInterface;
    using IXLAVO.Integriti.Scheduler;
    using IXLAVO.Integriti.ServerCommon;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using IXLAVO.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    /// <summary>
    /// Host object for one plugin; the plugin description given to the constructor is passed along
    /// with events, device-disabled and device-reset handling, and error logs.
    /// </summary>
    public sealed class PluginHost : 
        IHostInterface, 
        IAPIProvider, 
        IDynamicallyCreateChildDevices, 
        ISensorDeviceInterface
    {
        /// <summary>
        /// Not checked for null in the constructor, so both catch handlers test it before reading
        /// from it for their log arguments.
        /// </summary>
        private readonly IPluginDescription _plugin;
        public PluginHost(IPluginDescription plugin)
        {
            _plugin = plugin;
        }
        public void LogMessage(InterfaceTypes.LoggingLevel level, string message)
        {
            // Plugin messages carry no format arguments, so an empty argument array is passed.
            SingletonHolder1312.Call(level, message, Array.Empty<object>());
        }
        public void RaiseEvent(EventData data)
        {
            try
            {
                // If any DeviceInfo that SentinelBadger extracts from the event fails the
                // Sentinel73 check, the whole event is dropped without logging; an event yielding
                // no DeviceInfo passes.
                if (SentinelBadger.Invoke(data).Any(delegate (InterfaceTypes.DeviceInfo info)
                {
                    return !Sentinel73.Invoke(info);
                }))
                {
                    return;
                }
                // The converted details go to SharedHolder0232 together with this plugin before
                // they are dispatched, so that step sees them first.
                IntegrationEventDetails details = Sentinel90.Call(data);
                SharedHolder0232.Invoke(details, _plugin);
                EventRelayGetter.Invoke(SingletonToken038.Call()).DispatchEvent(details);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failing event never throws back into the
                // plugin.
                SingletonToken043.Call(LogLevel.LOG_ERROR, ex, StringTable.ReadString(4296), new object[] { _plugin == null ? null : SharedHolder0402.Invoke(_plugin) });
            }
        }
        /// <summary>
        /// Resolves a state in three steps: a pending state already queued in the shared
        /// transaction, then the stored state, then a state made by Sentinel84 from the stored
        /// device. Returns false only when neither a state nor a device exists for the id.
        /// </summary>
        private static bool TryGetDeviceState(ISession session, Guid deviceId, out IntegratedDeviceState state)
        {
            //
            // Someone can inject status setting into states. So search that first.
            DBObject pending;
            if (SingletonHolder1402.Invoke(SingletonToken038.Call()).TryGetPending(deviceId, out pending))
            {
                // A pending object of another type is ignored and the lookup falls through to the
                // session.
                IntegratedDeviceState pendingState = pending as IntegratedDeviceState;
                if (pendingState != null)
                {
                    state = pendingState;
                    return true;
                }
            }
            state = session.GetObject<IntegratedDeviceState>(deviceId);
            if (state == null)
            {
                IntegratedDevice device = session.GetObject<IntegratedDevice>(deviceId);
                if (device == null) return false;
                // A device with no stored state still succeeds here, so callers can write to a
                // state that is not yet persisted.
                state = Sentinel84.Call(device);
            }
            return true;
        }
        public void NotifyState(Guid deviceId, InterfaceTypes.DeviceState state, String status)
        {
            try
            {
                ISession session = SingletonToken038.Call().OpenSession();
                try
                {
                    IntegratedDeviceState deviceState;
                    // An unknown device ends the call here, before any update, warning or
                    // disabled/reset handling.
                    if (!TryGetDeviceState(session, deviceId, out deviceState)) return;
                    SharedHolder003.Invoke(deviceState, status);
                    SharedHolder0962.Invoke(deviceState, state);
                    StateUpdateTransaction stateUpdateTransaction = SingletonHolder1402.Invoke(SingletonToken038.Call());
                    // The status and state are written into the transaction before the warning
                    // checks, so the update stands even if the warning code throws.
                    stateUpdateTransaction.Update(deviceState);
                    //
                    // Log warnings
                    IntegratedDevice device = StateDeviceGetter.Invoke(deviceState);
                    IntegratedDeviceEndpoint ep = device as IntegratedDeviceEndpoint;
                    // Only an endpoint device can turn off the warning check; any other device is
                    // checked.
                    bool checkWarnings = true;
                    if (ep != null)
                    {
                        Boolean enabled = EndpointEnabledGetter.Invoke(ep);
                        if (!enabled) checkWarnings = false;
                    }
                    //
                    if (checkWarnings)
                    {
                        // The warning is raised only when the device reports Disabled while its
                        // run mode is not Disabled. Any other combination clears it, so a later
                        // matching report withdraws an earlier warning.
                        if (state == InterfaceTypes.DeviceState.Disabled && SingletonHolder004.Invoke(StateDeviceGetter.Invoke(deviceState)) != PersistedConnectionRunMode.Disabled)
                        {
                            // Example: a report of Disabled for a device whose run mode is Running
                            // adds this warning; a later report of any other state, or Disabled
                            // once the run mode is Disabled, takes the else branch and passes an
                            // equal warning to SingletonToken141.
                            IntegrationWarning warning = WarningFactory.Call(StateDeviceGetter.Invoke(deviceState), WarningType.IntegratedInterfaceNotRunning);
                            Sentinel81.Invoke(warning, FormatProxy.Call(StringTable.ReadString(4353), StateDeviceGetter.Invoke(deviceState), SentinelCivet.Call(SharedHolder1102.Invoke(StateDeviceGetter.Invoke(deviceState)))));
                            SentinelVireo.Invoke(warning, SingletonToken142.Call(StringTable.ReadString(4368), new object[] { SentinelCivet.Call(SharedHolder1102.Invoke(StateDeviceGetter.Invoke(deviceState))), StateDeviceGetter.Invoke(deviceState), status }));
                            SingletonHolder0062.Invoke(WarningCache.Instance, warning);
                        }
                        else
                        {
                            SingletonToken141.Invoke(WarningCache.Instance, WarningFactory.Call(StateDeviceGetter.Invoke(deviceState), WarningType.IntegratedInterfaceNotRunning));
                        }
                    }
                    //
                    if (state == InterfaceTypes.DeviceState.Disabled) SingletonHolder059.Invoke(SingletonToken038.Call()).HandleDeviceDisabled(_plugin, deviceId);
                    else SingletonHolder059.Invoke(SingletonToken038.Call()).HandleDeviceReset(_plugin, deviceId);
                }
                finally
                {
                    if (session != null) SharedHolder030.Invoke(session);
                }
            }
            catch (Exception ex)
            {
                SingletonToken043.Call(LogLevel.LOG_ERROR, ex, StringTable.ReadString(4421), new object[] { _plugin == null ? null : SharedHolder0402.Invoke(_plugin) });
            }
        }
        /// <summary>
        /// Returns null when no license feature is found; otherwise the feature is passed with
        /// keyNumber to Fern, serialized, and the text is given with the unlocker to
        /// SentinelJerboa, whose result is returned.
        /// </summary>
        public string RequestLicenseInfo(int keyNumber)
        {
            // Pass to host
            FeatureBox feature = LicenseFeatureLookup.GetFeature(LicenseSourceGetter.Invoke(SingletonToken038.Call()));
            if (feature == null)
            {
                // No license
                return null;
            }
            Fern.Invoke(feature, keyNumber);
            // Encode
            EasyCrypto unlocker = SingletonHolder072.Call(new Guid(StringTable.ReadString(4482)));
            // The option is set on the unlocker before it is used to produce the returned string.
            CryptoOptionSetter.Invoke(unlocker, false);
            string keyData = SerializeHelper.SerializeItem(feature);
            return SentinelJerboa.Invoke(unlocker, keyData, StringTable.ReadString(4555), null);
        }
        /// <summary>
        /// Returns null for an unknown device; otherwise the string SingletonHolder136 reads from
        /// the resolved state.
        /// </summary>
        public string RetrieveStateCache(Guid deviceId)
        {
            ISession session = SingletonToken038.Call().OpenSession();
            try
            {
                IntegratedDeviceState deviceState;
                if (!TryGetDeviceState(session, deviceId, out deviceState)) return null;
                return SingletonHolder136.Invoke(deviceState);
            }
            finally
            {
                if (session != null) SharedHolder030.Invoke(session);
            }
        }
        /// <summary>
        /// Data for an unknown device is dropped without error; otherwise it is stored on the state
        /// and the state is queued for update.
        /// </summary>
        public void SetStateCache(Guid deviceId, string data)
        {
            ISession session = SingletonToken038.Call().OpenSession();
            try
            {
                IntegratedDeviceState deviceState;
                if (!TryGetDeviceState(session, deviceId, out deviceState)) return;
                SentinelZorro.Invoke(deviceState, data);
                SingletonHolder1402.Invoke(SingletonToken038.Call()).Update(deviceState);
            }
            finally
            {
                if (session != null) SharedHolder030.Invoke(session);
            }
        }
        /// <summary>
        /// Returns null when the plugin description is not an IIntegritiPluginDescription or when
        /// no license feature is found for it.
        /// </summary>
        public Object GetAPI(Guid deviceId)
        {
            IIntegritiPluginDescription driver = _plugin as IIntegritiPluginDescription;
            if (driver == null) return null;
            bool multipleDevicePerPlugin;
            if (!IntegratedDeviceSyncService.TryGetLicenseFeature(SharedHolder1132.Invoke(driver), out multipleDevicePerPlugin)) return null;
            //
            if (SharedHolder012.Call(deviceId, Guid.Empty))
            {
                if (multipleDevicePerPlugin) return null;
                return ApiFactory.Call(SharedHolder0602.Invoke(SingletonToken038.Call()), SingletonHolder1402.Invoke(SingletonToken038.Call()));
            }
            //
            ISession session = SingletonToken038.Call().OpenSession();
            try
            {
                IntegratedDevice device = session.GetObject<IntegratedDevice>(deviceId);
                // Returns null for a device id with no stored device.
                if (device == null) return null;
                Api api = ApiFactory.Call(SharedHolder0602.Invoke(SingletonToken038.Call()), SingletonHolder1402.Invoke(SingletonToken038.Call()));
                ApiMultiDeviceSetter.Invoke(api, multipleDevicePerPlugin);
                //
                if (Sentinel120.Invoke(device) != null)
                {
                    ApiScopeSetter.Invoke(api, Sentinel120.Invoke(device));
                }
                return api;
            }
            finally
            {
                if (session != null) SharedHolder030.Invoke(session);
            }
        }
        public void AddChildDevices(Guid parentDeviceId, ICollection<InterfaceTypes.DeviceInfo> childDevices, Boolean restartParent = false)
        {
            // A null collection throws before anything changes; an empty one still adjusts the
            // count and refreshes children.
            if (childDevices == null) throw SingletonHolder1172.Call(StringTable.ReadString(4574));
            IntegratedDeviceSyncService host = SharedHolder100.Invoke(SingletonToken038.Call());
            // With restartParent true the endpoint count is left as it is and only the children
            // are refreshed and registered.
            if (!restartParent)
            {
                host.AdjustEndpointCount(parentDeviceId, SingletonHolder066.Invoke(childDevices));
            }
            // The full child refresh runs before the registration loop, so each endpoint is
            // registered only after the refresh call has returned.
            IntegrationBridge.RefreshChildDevices(parentDeviceId, null, childDevices, RefreshChildDevicesBehaviour.Full);
            foreach (InterfaceTypes.DeviceInfo info in childDevices)
            {
                host.RegisterEndpoint(Sentinel74.Invoke(info), parentDeviceId);
            }
        }
        /// <summary>
        /// Sensor numbers are 1 to 5; a null name falls back to the value the matching getter
        /// returns for the state, so only the value is replaced.
        /// </summary>
        public void SetSensorValue(Guid deviceId, Int32 sensorNumber, String name, Double value)
        {
            ISession session = SingletonToken038.Call().OpenSession();
            try
            {
                IntegratedDeviceState dev;
                if (TryGetDeviceState(session, deviceId, out dev))
                {
                    //
                    // Ignore sensor values for devices that wont process them
                    if (!SharedHolder1042.Invoke(StateDeviceGetter.Invoke(dev))) return;
                }
                else return;
                //
                switch (sensorNumber)
                {
                    case 1:
                        {
                            SentinelJabiru.Invoke(dev, name ?? SingletonHolder116.Invoke(dev));
                            Sensor1ValueSetter.Invoke(dev, value);
                        }
                        break;
                    case 2:
                        {
                            SingletonHolder135.Invoke(dev, name ?? SentinelMarmot.Invoke(dev));
                            SingletonHolder0352.Invoke(dev, value);
                        }
                        break;
                    case 3:
                        {
                            Sensor3NameSetter.Invoke(dev, name ?? Willow.Invoke(dev));
                            SingletonHolder1102.Invoke(dev, value);
                        }
                        break;
                    case 4:
                        {
                            SingletonToken065.Invoke(dev, name ?? SingletonHolder050.Invoke(dev));
                            SharedHolder117.Invoke(dev, value);
                        }
                        break;
                    case 5:
                        {
                            SentinelGecko.Invoke(dev, name ?? Sensor5NameGetter.Invoke(dev));
                            SingletonHolder0322.Invoke(dev, value);
                        }
                        break;
                    default:
                        // The throw happens before the Update call below, so an out-of-range
                        // sensor number queues no update.
                        throw OutOfRangeFactory.Call(StringTable.ReadString(4599), StringTable.ReadString(4624));
                }
                //
                SingletonHolder1402.Invoke(SingletonToken038.Call()).Update(dev);
            }
            finally
            {
                if (session != null) SharedHolder030.Invoke(session);
            }
        }
        public void SetSensorValue(Guid deviceId, Int32 sensorNumber, Double value)
        {
            // Passes this host, the arguments and a null name to SingletonToken127.
            SingletonToken127.Call(this, deviceId, sensorNumber, null, value);
        }
        /// <summary>
        /// Assigns pairs in order to sensors 1 to 5; a null key falls back to the current sensor
        /// name, and pairs after the fifth are never read.
        /// </summary>
        public void SetSensorValues(Guid deviceId, IEnumerable<KeyValuePair<String, Double>> values)
        {
            ISession session = SingletonToken038.Call().OpenSession();
            try
            {
                IntegratedDeviceState dev;
                if (TryGetDeviceState(session, deviceId, out dev))
                {
                    //
                    // Ignore sensor values for devices that wont process them
                    if (!SharedHolder1042.Invoke(StateDeviceGetter.Invoke(dev))) return;
                }
                else return;
                //
                try
                {
                    IEnumerator<KeyValuePair<String, Double>> enumerator = PairEnumeratorGetter.Invoke(values);
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    //
                    KeyValuePair<String, Double> pair = Sentinel138.Invoke(enumerator);
                    SentinelJabiru.Invoke(dev, PairKeyGetter.Call(ref pair) ?? SingletonHolder116.Invoke(dev));
                    // The pair is read again from the enumerator before its value is taken, rather
                    // than reusing the pair read for the name.
                    pair = Sentinel138.Invoke(enumerator);
                    Sensor1ValueSetter.Invoke(dev, SharedHolder1122.Call(ref pair));
                    //
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    //
                    pair = Sentinel138.Invoke(enumerator);
                    SingletonHolder135.Invoke(dev, PairKeyGetter.Call(ref pair) ?? SentinelMarmot.Invoke(dev));
                    pair = Sentinel138.Invoke(enumerator);
                    SingletonHolder0352.Invoke(dev, SharedHolder1122.Call(ref pair));
                    //
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    //
                    pair = Sentinel138.Invoke(enumerator);
                    Sensor3NameSetter.Invoke(dev, PairKeyGetter.Call(ref pair) ?? Willow.Invoke(dev));
                    pair = Sentinel138.Invoke(enumerator);
                    SingletonHolder1102.Invoke(dev, SharedHolder1122.Call(ref pair));
                    //
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    //
                    pair = Sentinel138.Invoke(enumerator);
                    SingletonToken065.Invoke(dev, PairKeyGetter.Call(ref pair) ?? SingletonHolder050.Invoke(dev));
                    pair = Sentinel138.Invoke(enumerator);
                    SharedHolder117.Invoke(dev, SharedHolder1122.Call(ref pair));
                    //
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    //
                    pair = Sentinel138.Invoke(enumerator);
                    SentinelGecko.Invoke(dev, PairKeyGetter.Call(ref pair) ?? Sensor5NameGetter.Invoke(dev));
                    pair = Sentinel138.Invoke(enumerator);
                    SingletonHolder0322.Invoke(dev, SharedHolder1122.Call(ref pair));
                }
                finally
                {
                    SingletonHolder1402.Invoke(SingletonToken038.Call()).Update(dev);
                }
            }
            finally
            {
                if (session != null) SharedHolder030.Invoke(session);
            }
        }
        /// <summary>
        /// Like the keyed overload, but the values fill sensors 1 to 5 in order and the sensor
        /// names are left unchanged.
        /// </summary>
        public void SetSensorValues(Guid deviceId, IEnumerable<Double> values)
        {
            ISession session = SingletonToken038.Call().OpenSession();
            try
            {
                IntegratedDeviceState dev;
                if (TryGetDeviceState(session, deviceId, out dev))
                {
                    //
                    // Ignore sensor values for devices that wont process them
                    if (!SharedHolder1042.Invoke(StateDeviceGetter.Invoke(dev))) return;
                }
                else return;
                //
                try
                {
                    IEnumerator<Double> enumerator = SingletonHolder0152.Invoke(values);
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    Sensor1ValueSetter.Invoke(dev, SingletonHolder0942.Invoke(enumerator));
                    //
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    SingletonHolder0352.Invoke(dev, SingletonHolder0942.Invoke(enumerator));
                    //
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    SingletonHolder1102.Invoke(dev, SingletonHolder0942.Invoke(enumerator));
                    //
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    SharedHolder117.Invoke(dev, SingletonHolder0942.Invoke(enumerator));
                    //
                    if (!MoveNextHelper.Invoke(enumerator)) return;
                    SingletonHolder0322.Invoke(dev, SingletonHolder0942.Invoke(enumerator));
                }
                finally
                {
                    SingletonHolder1402.Invoke(SingletonToken038.Call()).Update(dev);
                }
            }
            finally
            {
                if (session != null) SharedHolder030.Invoke(session);
            }
        }
    }
}
