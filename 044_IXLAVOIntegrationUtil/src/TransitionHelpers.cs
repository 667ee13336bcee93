using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Lists the default transitions for each scan device type and reads transitions from
    /// attributes placed on event enum fields.
    /// </summary>
    public static class TransitionHelpers
    {

        /// <summary>
        /// True if the command should use the old event property transitions, instead of the newer replacement.
        /// </summary>
        private static bool? useLegacyEventProperties;

        /// <summary>
        /// Checks the version of the running Integriti and determines if the legacy properties should be used or not.
        /// This should be called before new properties that are to replace these are to be added.
        /// </summary>
        public static bool ShouldUseLegacyEventProperties()
        {
            // The result is cached after the first call, so the entry assembly version is read
            // only once per process.
            if (useLegacyEventProperties != null)
            {
                return useLegacyEventProperties.Value;
            }

            //get the version of the entry assembly.
            Version v = Assembly.GetEntryAssembly().GetName().Version;

            //the legacy properties are used for major versions above 1 and below 19.
            useLegacyEventProperties = v.Major < 19 && v.Major > 1;

            return useLegacyEventProperties.Value;
        }

        #region ScanBase

        /// <summary>
        /// Get a list of the default commands for the CCTV Scan Ap
        /// </summary>
        public static List<Transitions> GetDefaultCCTVTransitions()
        {
            return new List<Transitions>()
            {
                 Transitions.Active,
                 Transitions.Inactive,
                 Transitions.Normal,
                 Transitions.AlarmNoResponse,
                 Transitions.Fault,
                 Transitions.Activated,
                 Transitions.NormalFromTamper,
                 Transitions.Tamper,
                 Transitions.OutputInactive,
                 Transitions.OutputActive,
            };
        }

        /// <summary>
        /// Get a list of the default commands for the Intercom Scan Ap
        /// </summary>
        public static List<Transitions> GetDefaultIntercomTransitions()
        {
            // Red CallInProgress is listed twice. Callers that need unique values should
            // deduplicate.
            return new List<Transitions>()
            {
                 Transitions.ScanAPRedIntercomOutputInactive,
                 Transitions.ScanAPRedIntercomOutputActive,
                 Transitions.ScanAPRedIntercomCallInProgress,
                 Transitions.ScanAPRedIntercomTalk,
                 Transitions.ScanAPRedIntercomCallInProgress,
                 Transitions.ScanAPGreenIntercomOutputInactive,
                 Transitions.ScanAPGreenIntercomOutputActive,
                 Transitions.ScanAPGreenIntercomCallInProgress,
                 Transitions.ScanAPGreenIntercomTalk,
                 Transitions.ScanAPGreenIntercomFault,
                 Transitions.Normal,
                 Transitions.AlarmNoResponse,
                 Transitions.Fault,
                 Transitions.Activated,
                 Transitions.NormalFromTamper,
                 Transitions.Tamper,
                 Transitions.ScanAPIntercomFault,
                 Transitions.ScanAPIntercomEnablePartition
            };
        }


        /// <summary>
        /// Get the default commands for the Generic Integration Scan AP
        /// </summary>
        public static List<Transitions> GetDefaultGenericIntegrationTransitions()
        {
            return new List<Transitions>()
            {
                Transitions.Normal,
                Transitions.AlarmNoResponse,
                Transitions.Fault,
                Transitions.Activated,
                Transitions.NormalFromTamper,
                Transitions.Tamper,
                Transitions.Heartbeat,
                Transitions.HeartbeatV2
            };
        }

        /// <summary>
        /// Get the default commands for the EntitySync Integration Scan AP
        /// </summary>
        public static List<Transitions> GetDefaultEntitySyncIntegrationTransitions()
        {
            var transitions = new List<Transitions>()
            {
                Transitions.EntityAdded,
                Transitions.EntityUpdated,
                Transitions.EntityRemoved,
                Transitions.EntityCustomFieldChanged,
                Transitions.CacheRebuilt
            };

            // EntitySync transitions come first, followed by the generic ones. No generic
            // transition repeats an EntitySync one.
            transitions.AddRange(GetDefaultGenericIntegrationTransitions());

            return transitions;
        }

        /// <summary>
        /// Get the default commands for the RTLS Integration Scan AP
        /// </summary>
        public static List<Transitions> GetDefaultRTLSIntegrationTransitions()
        {
            return new List<Transitions>()
            {
                Transitions.DeviceMonitoringStarted,
                Transitions.DeviceMonitoringFailed,
                Transitions.DeviceMonitoringStopped,
                Transitions.DeviceAdded,
                Transitions.DeviceNormal,
                Transitions.DeviceMovedToTargetLocation,
                Transitions.Normal,
                Transitions.AlarmNoResponse,
                Transitions.Fault,
                Transitions.Activated,
                Transitions.NormalFromTamper,
                Transitions.Tamper
            };
        }

        /// <summary>
        /// Get the default commands for the Fence Integration Scan AP
        /// </summary>
        public static List<Transitions> GetDefaultFenceIntegrationTransitions()
        {
            return new List<Transitions>()
            {
                Transitions.Normal,
                Transitions.AlarmNoResponse,
                Transitions.Fault,
                Transitions.Activated,
                Transitions.NormalFromTamper,
                Transitions.Tamper,
                Transitions.TriggerInput,
                Transitions.SetFenceZone,
                Transitions.SetAlarmZone,
                Transitions.DisableFenceZone,
                Transitions.ResetFenceZone
            };
        }

        /// <summary>
        /// Get the default commands for the Keylocker Integration Scan AP
        /// </summary>
        public static List<Transitions> GetDefaultKeylockerIntegrationTransitions()
        {
            var transitions = new List<Transitions>()
                {
                    Transitions.KeyReturned,
                    Transitions.KeyRemoved
                };
            transitions.AddRange(GetDefaultGenericIntegrationTransitions());

            return transitions;
        }

        /// <summary>
        /// Picks the fallback transition for event enum values whose field has no matching
        /// attribute. Unlisted device types fall to IntegrationDefaultTransition.
        /// </summary>
        public static Transitions GetDefaultTransitionForDeviceType(DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.ScanOutput: //Output
                case DeviceType.ScanDualDigitalOutput: //DualOutput
                    return Transitions.OutputActive;
                case DeviceType.ScanInput: //Input
                case DeviceType.ScanDualInput: //DualInput
                    return Transitions.ScanAPIntercomEnablePartition;
                case DeviceType.ScanGSS://GSS
                case DeviceType.ScanGenericIntegration2Port://TwoPortGeneric
                case DeviceType.ScanAPRedIntercom://RedIntercom
                case DeviceType.ScanAPGreenIntercom://GreenIntercom
                case DeviceType.ScanAperio://ScanAperio
                case DeviceType.ScanKeylocker://Keylocker.
                case DeviceType.ScanMobileLocator://MobileLocator.
                case DeviceType.ScanTabletSmartServices:
                    return Transitions.HeartbeatV2;
                case DeviceType.None:
                default:
                    return Transitions.IntegrationDefaultTransition;
            }
        }

        #endregion ScanBase

        /// <summary>
        /// Collects the transitions from the attributes of every value of the given enum, with
        /// duplicates removed through the set. The order of the result is not defined.
        /// </summary>
        public static List<Transitions> GetTransitionsFromEventEnum(Type enumType, DeviceType deviceType)
        {
            HashSet<Transitions> uniqueList = new HashSet<Transitions>();

            foreach (Enum item in Enum.GetValues(enumType))
            {
                // The default transition is passed on, but GetAllAssociatedTransitions ignores it,
                // so values without attributes add nothing.
                foreach (Transitions transition in (item).GetAllAssociatedTransitions(GetDefaultTransitionForDeviceType(deviceType)))
                {
                    uniqueList.Add(transition);
                }
            }
            return uniqueList.ToList();
        }

        public static List<Transitions> GetAllAssociatedTransitions(this Enum eventType, Transitions defaultTransition)
        {
            // Takes the first member with the value's name. A value with no named field, such as a
            // combined flags value, has no member, and the indexer throws.
            return eventType.GetType()
             .GetMember(eventType.ToString())[0]
             .GetCustomAttributes<AssociatedTransitionAttribute>(false)
             .Select(c => c.AssociatedTransition).ToList();
        }

        /// <summary>
        /// Gets the transition associated with the enum value, preferring the one that matches the argument.
        /// </summary>
        public static Transitions GetAssociatedTransition(this Enum eventType, Transitions defaultTransition, object argument = null)
        {
            //get all associated transition attributes of the enum value.
            var allAtts = eventType?.GetType()?.GetMember(eventType.ToString())?.FirstOrDefault()?.GetCustomAttributes<AssociatedTransitionAttribute>(false);

            //try to find an attribute which explicitly matches the argument.
            var att = allAtts?.FirstOrDefault(c => argument != null && argument.Equals(c.Argument));
            if (att == null)
            {
                //find the first default attribute; with no argument and no default, the first attribute.
                att = allAtts?.FirstOrDefault(c => c.Argument == null) ?? (argument == null ? allAtts?.FirstOrDefault() : null);
            }

            if (att == null)
            {
                return defaultTransition;
            }
            return att.AssociatedTransition;
        }
    }
}
