/*
 * Asks integration servers to export camera footage around the context's playback time and saves
 * each successful export as an evidence item. Execute resolves the file name template and collects
 * the context's associated records. It takes devices from ExportFootageFrom or, when that is
 * unset, from the context, then sends one export message per device and waits for each reply in
 * turn. Missing or failed replies are logged and skipped. The buffer settings are stored through
 * tick properties, and IsPropertyVisible hides editor fields according to Command.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;
using Scheduling;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public class SaveEvidenceToVaultTaskAction : TaskAction, IDynamicPropertyVisibility
    {
        [IRCategory("Export Options")]
        [IRDescription("Select whether to export a Snapshot or a Clip to the Evidence Vault.")]
        [IRDisplayName("Export Type")]
        public ExportCommand Command { get; set; } = ExportCommand.ExportVideo;

        /// <summary>
        /// The values are distinct bits, so combined values are possible, but Execute sends Command
        /// as a plain int and compares it only by equality.
        /// </summary>
        [Flags, TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ExportCommand
        {
            [IRDescription("None")]
            None = 0,
            [IRDescription("Export Video")]
            ExportVideo = 1,
            [IRDescription("Export Snapshot")]
            ExportSnapshot = 2,
            [IRDescription("Export Current Frame")]
            ExportCurrentFrame = 4,
        }

        /// <summary>
        /// With the default buffers, a playback time T exports footage from T minus 5 seconds to T
        /// plus 20 seconds.
        /// </summary>
        public SaveEvidenceToVaultTaskAction()
        {
            PreEventBuffer = TimeSpan.FromSeconds(5);
            PostEventBuffer = TimeSpan.FromSeconds(20);
        }

        public override TaskActionType ActionType => TaskActionType.SaveEvidenceToVault;

        [IRDisplayName("Evidence File Name")]
        [IRCategory("Export Options")]
        [FormatString]
        [IRDescription("The Name to give to the created Evidence Item.")]
        public string EvidenceFileName { get; set; }

        [DisplayFormat(NullDisplayText = "Use From Context")]
        [TypeFilter(typeof(CCTVCamera))]
        [IRDisplayName("Export Footage From")]
        [IRCategory("Export Options")]
        [IRDescription("Select the Integrated Device to Export footage to the Evidence Vault from.\r\nLeave blank to automatically select the Integrated Devices from the context.")]
        public SerializedIntegritiObjectRef<IntegratedDevice> ExportFootageFrom { get; set; }

        /// <summary>
        /// The TimeSpan wrapper is excluded from XML, so PreEventBufferTicks holds the stored
        /// value; the editor limits it to 0–60000 ms.
        /// </summary>
        [IRDescription("Select how long before the command is triggered to start the exported footage from.")]
        [XmlIgnore]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 1000 * 60, EditMask = "ss 'secs'")]
        [IRDisplayName("Pre-Event Buffer")]
        [IRCategory("Export Options")]
        public TimeSpan PreEventBuffer { get => TimeSpan.FromTicks(PreEventBufferTicks); set => PreEventBufferTicks = value.Ticks; }
        /// <summary>
        /// Reading and writing PreEventBuffer goes through this field, so the two always agree.
        /// </summary>
        public long PreEventBufferTicks { get; set; }

        [IRDescription("Select how long after the command is triggered to end the exported footage at.")]
        [IRDisplayName("Post-Event Buffer")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 1000 * 60, EditMask = "ss 'secs'")]
        [IRCategory("Export Options")]
        [XmlIgnore]
        public TimeSpan PostEventBuffer { get => TimeSpan.FromTicks(PostEventBufferTicks); set => PostEventBufferTicks = value.Ticks; }
        /// <summary>
        /// Holds the stored post-event value, in the same way as PreEventBufferTicks.
        /// </summary>
        public long PostEventBufferTicks { get; set; }

        public override bool Execute(ContextBase context)
        {
            // Placeholders in EvidenceFileName are resolved against this context; an empty result
            // falls back to the default template in the device loop.
            FormatStringConverter stringConverter = new FormatStringConverter(context, EvidenceFileName);

            string evidenceFileName = stringConverter.GetValue();

            // Find the Review/Alert/Entity
            List<DBObject> dbc = context.ExtractAssociatedItems();
            // The associated records are wrapped as identifiers so the environment can look up the
            // devices linked to them.
            List<TypedIdentifier> dbObjects = dbc.Select(db => new TypedIdentifier(db)).ToList() ?? new List<TypedIdentifier>();

            List<IntegratedDevice> integratedDevices = new List<IntegratedDevice>();

            // The session is used only for the single-device lookup and is disposed before any
            // export message is sent.
            using (ISession session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
            {
                // No device selected, use the devices associated with the context
                if (ExportFootageFrom == null)
                    integratedDevices = SchedulerService.Instance.SchedulerEnvironment.GetIntegratedDevices(dbObjects).Select(d => d.IntegratedDevice).ToList();
                else
                {
                    // If the configured ID no longer resolves, the list stays empty, no export
                    // happens, and Execute still returns true.
                    var device = session.GetObject<IntegratedDevice>(ExportFootageFrom.ID);
                    if (device != null)
                        integratedDevices.Add(device);
                }
            }

            // This playback time is the centre of the export window and is also stored on each
            // evidence item.
            DateTimeOffset timestamp = context.ExtractCCTVPlaybackTime(true);

            // Only the first review, alert and entity in the context are linked; any others are
            // ignored.
            ReviewBase review = dbc.OfType<ReviewBase>().FirstOrDefault();
            Alert alert = dbc.OfType<Alert>().FirstOrDefault();
            Entity entity = dbc.OfType<Entity>().FirstOrDefault();

            foreach (var device in integratedDevices)
            {
                IntegrationExportFootageMsg msg = new IntegrationExportFootageMsg();
                msg.Command = (int)Command;
                // The message is routed to the device's server, or to Guid.Empty when the device
                // has none.
                msg.RoutingInfo.Destination = device.AssociatedServer?.ID ?? Guid.Empty;
                msg.AddTarget(new TypedIdentifier(device));
                msg.StartTime = timestamp.Subtract(PreEventBuffer);
                msg.EndTime = timestamp.Add(PostEventBuffer);

                // Each call blocks for up to 300000 ms, so three unresponsive devices could hold
                // the task for about 15 minutes.
                IntegrationExportFootageReply reso = SchedulerService.Instance.MessageSync.Transact<IntegrationExportFootageReply>(msg, (int)TimeSpan.FromMinutes(5).TotalMilliseconds);
                if (reso == null)
                {
                    IXLAVO.Logging.Log.Write(LogLevel.Warning, $"{"Task Action".Translate()} {device} {$"Failed to Export Footage to Vault. Reason, Unknown.".Translate()}");
                    continue;
                }
                else if (reso.Status == false)
                {
                    IXLAVO.Logging.Log.Write(LogLevel.Warning, $"{"Task Action".Translate()} {device} {"Failed to Export Footage to Vault. Reason".Translate()} {$"{reso.Status} {reso.Detail}".Translate()}");
                    continue;
                }
                else
                {
                    IXLAVO.Logging.Log.Write(LogLevel.Info, $"{"Task Action".Translate()} {device} {"Requesting Footage be exported to Vault".Translate()}");

                    // A non-empty resolved name is reused for every device; otherwise a template
                    // combining the alert name and the device name is used.
                    string filename = !string.IsNullOrEmpty(evidenceFileName) ? $"{evidenceFileName}" : $"{"{Context:Alert Name}".Translate()} {"{Device Name}".Translate()}";

                    EvidenceItem evidenceItem = new EvidenceItem();
                    // FormatThis receives the context and the device name, so one template can
                    // give a different name per device.
                    evidenceItem.FileName = filename.FormatThis(context, device.Name);
                    evidenceItem.Name = filename.FormatThis(context, device.Name);
                    evidenceItem.AssociatedDevice = device;
                    evidenceItem.AssociatedTime = timestamp;
                    evidenceItem.AssociatedAlert = alert;
                    evidenceItem.AssociatedEntity = entity;
                    // Falls back to the device itself when there is no alert or the alert has no
                    // definition.
                    evidenceItem.CreatedAlert = (alert?.AlertDefinition != null ? new TypedIdentifier(alert.AlertDefinition) : null) ?? new TypedIdentifier(device);
                    evidenceItem.AssociatedReview_ID = review?.ID ?? Guid.Empty;
                    evidenceItem.FileData = reso.ExportDataItems;
                    // Only an exact ExportVideo (1) gives Video; None (0), snapshots, frames or a
                    // combined value such as 3 give Image.
                    evidenceItem.Type = Command == ExportCommand.ExportVideo ? EvidenceType.Video : EvidenceType.Image;
                    Guid id = SchedulerService.Instance.SchedulerEnvironment.SaveEvidenceFile(evidenceItem, evidenceItem.FileData);
                }
            }

            // The result does not reflect per-device failures, which appear only in the log.
            return true;
        }

        public override string ActionTypeName() => "Save Evidence To Vault".Translate();

        public override string ToString()
        {
            return "Save Evidence To Vault".Translate();
        }

        #region Implementation of IDynamicPropertyVisibility

        /// <summary>
        /// ExportFootageFrom is shown for any command other than None, while the buffers are shown
        /// only for exactly ExportVideo; all other properties stay visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            if (propertyName == nameof(ExportFootageFrom))
                return Command != 0x0;

            if (propertyName == nameof(PreEventBuffer) || propertyName == nameof(PostEventBuffer))
                return Command == ExportCommand.ExportVideo;

            return true;
        }
        #endregion
    }
}
