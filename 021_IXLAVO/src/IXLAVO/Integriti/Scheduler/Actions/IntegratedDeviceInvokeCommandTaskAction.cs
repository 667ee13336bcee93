/*
 * Scheduled task action that sends an integration command to one integrated device, or to every
 * device in the run's context that shares that device's plugin. Execute opens a session and gets
 * its targets from GetDevices. It resolves CommandData against the context and fills a single
 * IntegrationInvokeCommandMsg with the plugin, server and log-review values. That message object
 * is then broadcast once per device, with the command and device IDs replaced before each send.
 * GetDevices writes ReferencePluginId as a side effect, so the plugin in the message follows the
 * loaded device.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.UI;
using IXLAVO.ORM;
using IXLAVO.Util;
using Scheduling;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public class IntegratedDeviceInvokeCommandTaskAction : TaskAction
    {
        public IntegratedDeviceInvokeCommandTaskAction()
        {
        }

        public override TaskActionType ActionType => TaskActionType.InvokeIntegratedDeviceCommand;

        private IntegratedDevice m_destination;

        [TypeFilter(typeof(IntegratedDevice),
            typeof(CCTVRecorder),
            typeof(CCTVCamera),
            typeof(IntercomSystemDevice),
            typeof(IntercomPointDevice),
            typeof(LockerSystemDevice),
            typeof(LockerDevice),
            typeof(RTLSSystemDevice),
            typeof(BiometricSystemDevice),
            typeof(ScannerDevice),
            typeof(GenericIntegratedDevice),
            typeof(MobileCredentialPool),
            typeof(MobileCredentialSystem),
            typeof(IntegratedSensorDevice)
        )]
        [IRDisplayName("Target Device")]
        [IRCategory("Configuration")]
        [XmlIgnore]
        public IntegratedDevice Destination
        {
            get { return m_destination; }
            // Keeps DeviceID in step with the chosen device; clearing it sets Guid.Empty, which
            // makes Execute return false.
            set { m_destination = value; DeviceID = value == null? Guid.Empty : value.ID; }
        }
        /// <summary>
        /// Destination is excluded from XML serialization, so this ID is what identifies the target
        /// after the action is stored and reloaded, when Destination may be null.
        /// </summary>
        public Guid DeviceID { get; set; }

        private Guid m_referencePluginId;
        [IRCategory("Configuration")]
        [IRDisplayName("Plugin")]
        public Guid ReferencePluginId
        {
            get
            {
                // Only in context mode does a stored plugin ID take precedence; otherwise the
                // plugin follows the current Destination, or the stored ID when none is loaded.
                if (UseDevicesFromContext && m_referencePluginId != Guid.Empty)
                {
                    return m_referencePluginId;
                }

                IntegratedDevice device = Destination;
                if (device == null)
                {
                    return m_referencePluginId;
                }

                return device.PluginGuid;
            }
            set { m_referencePluginId = value; }
        }

        [IRDisplayName("Use Device From Context")]
        [IRCategory("Configuration")]
        public bool UseDevicesFromContext { get; set; }

        [IRDescription("")]
        [IRCategory("Configuration")]
        [IRDisplayName("Log Review")]
        public bool LogReview { get; set; }

        /// <summary>
        /// Format string resolved against the execution context on every run, so the sent text can
        /// vary per run.
        /// </summary>
        public string CommandData { get; set; }
        public long CommandID { get; set; }

        protected override void SetInitialConfig()
        {
            base.SetInitialConfig();
            // New actions log review unless the user turns it off.
            LogReview = true;
        }

        public override bool Execute(ContextBase context)
        {
            // With no target configured, nothing is sent and the run reports failure.
            if (DeviceID == Guid.Empty)
            {
                return false;
            }

            using (ISession ses = SchedulerService.Instance.SchedulerEnvironment.GetSession())
            {
                List<IntegratedDevice> devices = GetDevices(ses, context);
                // Empty when the stored device no longer exists, or in context mode when no
                // context item maps to a device of the same plugin.
                if (!devices.Any())
                {
                    return false;
                }

                IntegrationInvokeCommandMsg msg = new IntegrationInvokeCommandMsg();

                var formatConverter = new FormatStringConverter(context, CommandData);

                msg.CommandData = formatConverter.GetValue();
                // Read after GetDevices has set the stored ID, so it normally equals the loaded
                // device's plugin.
                msg.ReferencePluginID = ReferencePluginId;
                msg.LogReview = LogReview;

                // Uses the environment's server when it is available; otherwise the server is
                // loaded through the session by the environment's Id.
                var p = SchedulerService.Instance.SchedulerEnvironment.Server;
                if (p != null)
                {
                    msg.ReferenceServerID = p.ID;
                }
                else
                {
                    ServerInstance serversi = ses.GetObject<ServerInstance>(SchedulerService.Instance.SchedulerEnvironment.Id);
                    msg.ReferenceServerID = serversi.ID;
                }

                foreach (var device in devices)
                {
                    // The same message instance is reused, so only these two fields differ between
                    // sends; three devices give three broadcasts with three distinct command IDs.
                    msg.CommandID = Guid.NewGuid();
                    msg.DeviceID = device.ID;

                    SchedulerService.Instance.SchedulerEnvironment.Messaging.BroadcastMessage(msg);
                }
            }

            return true;
        }

        public List<IntegratedDevice> GetDevices(ISession s, ContextBase context)
        {
            var device = s.GetObject<IntegratedDevice>(DeviceID);

            if (device == null)
            {
                return new List<IntegratedDevice>();
            }

            // Side effect relied on by Execute and by the getter's context-mode branch.
            ReferencePluginId = device.PluginGuid;

            if (UseDevicesFromContext)
            {
                // In context mode the configured device only supplies the plugin. The targets are
                // the context's associated items, resolved to integrated devices and filtered to
                // that plugin.
                return SchedulerService.Instance.SchedulerEnvironment
                    .GetIntegratedDevices(context.ExtractAssociatedItems().Select(db => new TypedIdentifier(db)).ToList(), false)
                    .Select(d => d.Device).Where(d => d.PluginGuid == ReferencePluginId).ToList();
            }

            // Without context mode the configured device is the only target.
            List<IntegratedDevice> result = new List<IntegratedDevice>();
            result.Add(device);

            return result;
        }

        public override string ActionTypeName()
        {
            // Display name is read from the translated string resources.
            return StringResourceReader.ReadString(1404);
        }

        public override string ToString()
        {
            return string.Format("Invoke Plugin Command");
        }
    }
}
