/*
 * Sends health events as SNMP v2 traps and Windows application event log entries, and exports an
 * HTML table of the predefined event definitions. Initialize registers a service as the
 * process-wide handler and records the start time that traps report as uptime. Until then, each
 * read of Instance returns a new HealthMonitorLogEventListener. HandleHealthEvent does nothing
 * until LoadSettings has found a settings row. Each send attempt records a time for its event
 * type, and further events of that type are dropped until TimeBetweenEvents has passed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using SnmpSharpNet;
namespace Singletons
{
    public class HealthMonitorService : IHealthEventHandler
    {
        /// <summary>
        /// Stays null until Initialize runs, and is also null if Instance is ever set to a handler
        /// of another type.
        /// </summary>
        private static HealthMonitorService instance;
        private static DateTime monitorStartupTime;
        /// <summary>
        /// Matches the last arc of EnterpriseOid and is written as the header row of the exported
        /// definitions.
        /// </summary>
        private const int EnterpriseNumber = 46224;
        private const string EnterpriseOid = "1.3.6.1.4.1.46224";
        /// <summary>
        /// Each trap OID is this prefix plus the event type's integer value, so type 3 gives
        /// "1.3.6.1.4.1.46224.1.0.3".
        /// </summary>
        private const string EventOidPrefix = "1.3.6.1.4.1.46224.1.0.";
        /// <summary>
        /// Holds the time of the latest send attempt for each event type, keyed by type.
        /// </summary>
        private Dictionary<HealthMonitorLogEventTypes, DateTime> lastSentTimes;
        private HealthMonitorSettings settings;
        private DatabaseManager serverConnection;
        public HealthMonitorService(DatabaseManager databaseManager)
        {
            serverConnection = databaseManager;
            lastSentTimes = new Dictionary<HealthMonitorLogEventTypes, DateTime>();
        }

        public static IHealthEventHandler Instance
        {
            get =>
            (IHealthEventHandler)instance ?? new HealthMonitorLogEventListener();

            private set { instance = value as HealthMonitorService; }
        }

        public static DateTime MonitorStartupTime { get => monitorStartupTime; private set => monitorStartupTime = value; }

        public static void Initialize(HealthMonitorService service)
        {
            Instance = service;
            // Trap uptime is measured from this moment, not from process start.
            MonitorStartupTime = DateTime.Now;
        }

        public void HandleHealthEvent(HealthMonitorLogEventTypes eventType)
        {
            try
            {
                // Reads the field once, so the rest of the call uses one settings object even if
                // LoadSettings replaces it meanwhile.
                var currentSettings = settings;
                if (currentSettings == null)
                {
                    return;
                }
                // Throttles by type: with TimeBetweenEvents of 30 s and a send at 10:00:00, an
                // event at 10:00:20 is dropped and one at 10:00:31 goes out.
                if (lastSentTimes.Any(sent => sent.Key == eventType && sent.Value + currentSettings.TimeBetweenEvents > DateTime.Now))
                {
                    return;
                }
                // If several entries share the type, only the first in the sorted list is used.
                var eventInfo = currentSettings.LogEventInfo.Where(info => info.LogEventType == eventType).FirstOrDefault();

                if (eventInfo == null)
                {
                    return;
                }
                if (!(eventInfo.TriggersSNMPTrap ||
                      eventInfo.TriggersWindowsAppLog))
                {
                    return;
                }
                // Reached only when an event would really be sent; any exception here is logged by
                // the catch below and nothing is sent.
                LicenseManager2.Instance.RequireFeature(FeatureType.IntegriPushHealthMonitor);

                // Both outputs may fire for one event, and each marks the type as sent.
                if (eventInfo.TriggersSNMPTrap)
                {
                    SendTrap(eventInfo);
                }
                if (eventInfo.TriggersWindowsAppLog)
                {
                    WriteEventLogEntry(eventInfo);
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.ERROR, e, "Failed sending health event notification");
            }
        }

        public void LoadSettings()
        {
            using (var session = serverConnection.GetSession())
            {
                var systemSettings = session.CreateQuery<SystemSettings>().FirstResult();
                // With no settings row the previous settings stay in place, which are null on the
                // first call.
                if (systemSettings == null) return;
                settings = systemSettings.HealthMonitorSettings;
                settings.LogEventInfo = settings.LogEventInfo.OrderBy(info => info.LogEventType).ToList();
            }
        }

        private void SendTrap(HealthMonitorLogEventInfo eventInfo)
        {
            var trapAgent = new TrapAgent();
            var variables = new VbCollection();

            // A fresh GUID gives each trap a unique value bound to the enterprise OID.
            variables.Add(new Oid(EnterpriseOid), new OctetString(Guid.NewGuid().ToString()));

            // Returning here skips MarkEventSent, so a bad address or port does not throttle the
            // type and the next event tries again.
            if (!IPAddress.TryParse(settings.SNMPServerIPAddress, out var address))
            {
                Log.Write(LogLevel.ERROR, "Could not parse ip \"{0}\"", eventInfo.EventTypeString);
                return;
            }
            if (!int.TryParse(settings.SNMPServerPort, out var port))
            {
                Log.Write(LogLevel.ERROR, "Could not parse port \"{0}\"", eventInfo.EventTypeString);
                return;
            }
            var trapOid = EventOidPrefix + ((int)eventInfo.LogEventType).ToString();
            // Sent as tenths of a second, so 90 s of uptime becomes 900.
            var uptime = DateTime.Now.Subtract(MonitorStartupTime);

            try
            {
                trapAgent.SendV2Trap(new IpAddress(address),
                    port, settings.SNMPCommunityString ?? string.Empty,
                    Convert.ToUInt32(uptime.TotalSeconds * 10),
                    new Oid(trapOid),
                    variables);
                Log.Write(LogLevel.DEBUG, "Trap sent: {0} to address: {1} on port: {2}", eventInfo.EventTypeString, address, port);
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.ERROR, e, "Could not send trap: {0}", eventInfo.EventTypeString);
            }

            // Runs even when the send threw, so a failed trap still starts the throttle window.
            MarkEventSent(eventInfo.LogEventType);
        }

        private void WriteEventLogEntry(HealthMonitorLogEventInfo eventInfo)
        {
            // Every entry is written under the fixed source name set on the next line.
            var eventLog = new EventLog();

            eventLog.Source = "Integriti Proxy Driver";

            try
            {
                eventLog.WriteEntry(string.Format("Scenario triggered: {0}", eventInfo.EventTypeString));
                Log.Write(LogLevel.DEBUG, "Trap sent: {0}", eventInfo.EventTypeString);
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.ERROR, e, "Could not send trap: {0}", eventInfo.EventTypeString);
            }

            // As with traps, a failed write still marks the type as sent.
            MarkEventSent(eventInfo.LogEventType);
        }

        private void MarkEventSent(HealthMonitorLogEventTypes eventType)
        {
            // The indexer adds or overwrites, so each type keeps only its latest time.
            lastSentTimes[eventType] = DateTime.Now;
        }

        public void ExportEventDefinitions(string path)
        {
            // The output is bare table rows with no enclosing table element, starting with the
            // enterprise number.
            string xml = "<tr><td style=\"width:100px;text-align:center\"><b>" + EnterpriseNumber.ToString() + "</b></td></tr>";
            foreach (HealthMonitorLogEventInfo lie in HealthMonitorSettings.PreDefiniedLogEvents)
            {
                string text = lie.LogEventType.ToString();
                // Lowercases only the first letter of the enum name, so "AbcDef" becomes "abcDef".
                xml += "<tr><td style=\"width:100px;text-align:center\">" + char.ToLower(text[0]).ToString() + text.Substring(1) +
                       "</td><td style=\"width:100px;text-align:center\">" + lie.EventTypeString +
                       "</td><td style=\"width:100px;text-align:center\">" + ((int)lie.LogEventType).ToString() +
                       "</td></tr>";
            }
            xml += "<tr><td style=\"width:100px;text-align:center\">";
            // A final cell lists every event name in bold, separated by commas.
            foreach (HealthMonitorLogEventInfo lie in HealthMonitorSettings.PreDefiniedLogEvents)
            {
                string text = lie.LogEventType.ToString();
                xml += "<b>" + char.ToLower(text[0]).ToString() + text.Substring(1) + "</b>, ";
            }
            xml = xml.Remove(xml.Length - 2); // remove trailing ", "
            xml += "</td></tr>";
            // Replaces any existing file at the path.
            File.WriteAllText(path, xml);
        }
    }
}
