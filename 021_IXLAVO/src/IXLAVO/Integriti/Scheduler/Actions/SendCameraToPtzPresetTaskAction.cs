/*
 * Sends one or more cameras to a PTZ preset when the scheduled task runs. GetDevices picks the
 * targets. A camera chosen on the action yields one entry pairing that camera with PtzPresetId.
 * With no camera, the context's associated items go to the scheduler environment, which returns
 * the devices with their presets. Execute opens a session, gets that list and broadcasts one
 * go-to-preset message per entry.
 */
using Scheduling;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public class SendCameraToPtzPresetTaskAction : TaskAction, IDynamicPropertyVisibility
    {
        public SendCameraToPtzPresetTaskAction()
        {
        }

        [IRDescription("Select the Ptz Preset to send the selected Camera to.")]
        [IRDisplayName("PTZ Preset ID")]
        [IRCategory("Configuration")]
        [DisplayFormat(NullDisplayText = "Use From Context")]
        public string PtzPresetId { get; set; }

        [IRDescription("Optionally specify the Camera to send to a PTZ Preset. If left blank, the camera/s and PTZ Preset/s to will automatically " +
                       "be determined from the context.")]
        [IRDisplayName("Camera (Optional)")]
        [IRCategory("Configuration")]
        [DisplayFormat(NullDisplayText = "Use From Context")]
        [TypeFilter(typeof(CCTVCamera))]
        public SerializedIntegritiObjectRef<IntegratedDevice> Camera { get; set; }

        /// <summary>
        /// Exposes Camera's ID as a plain Guid, returning Guid.Empty when no camera or no ID is
        /// set. The setter creates the Camera reference if it is null, so assigning any Guid leaves
        /// Camera non-null.
        /// </summary>
        public Guid DeviceID
        {
            get
            {
                var c = this.Camera;
                var x = c == null ? null : c.ID;
                if (!(x is Guid id))
                    return Guid.Empty;

                return id;
            }
            set
            {
                this.Camera =
                    this.Camera ?? new SerializedIntegritiObjectRef<IntegratedDevice>();
                this.Camera.ID = value;
            }
        }


        public override TaskActionType ActionType => TaskActionType.SendCameraToPtzPreset;


        public override bool Execute(ContextBase context)
        {
            using (var s = ApplicationDbConnection.Instance.CreateSessionNoCache())
            {
                var goToPresetMsg = GetDevices(s, context);

                // Return true only if at least one command was sent
                if (!goToPresetMsg.Any())
                {
                    return false;
                }

                foreach (var camera in goToPresetMsg)
                {
                    // Each entry becomes one message. A device with no associated server is sent
                    // with Guid.Empty as its integration instance, and a null preset is sent as an
                    // empty string.
                    var cmd = new IntegrationGoToPresetMsg()
                    {
                        IntegrationInstanceID = camera.Device.AssociatedServer?.ID ?? Guid.Empty,
                        PresetId = camera.PtzPresetId ?? string.Empty,
                        DeviceID = camera.Device.ID
                    };
                    SchedulerService.Instance.SchedulerEnvironment.Messaging.BroadcastMessage(cmd);
                }
                return true;
            }
        }

        public List<IntegratedDeviceWithAssociation> GetDevices(ISession s, ContextBase context)
        {
            var deviceID = this.Camera?.ID;

            // A missing or empty camera ID falls back to the context. On this path PtzPresetId is
            // not read, and each returned entry carries its own preset.
            if (!(deviceID is Guid id) || id == Guid.Empty)
            {
                return
                    SchedulerService.Instance.SchedulerEnvironment.GetIntegratedDevices(context.ExtractAssociatedItems()
                            .Select(db => new TypedIdentifier(db))
                            .ToList(), false)
                        .ToList();
            }

            // A chosen camera ID that does not load gives an empty list, so Execute returns false
            // without broadcasting anything.
            var device = s.GetObject<IntegratedDevice>(deviceID);
            if (device == null)
                return new List<IntegratedDeviceWithAssociation>();

            var result = new List<IntegratedDeviceWithAssociation>();
            result.Add(new IntegratedDeviceWithAssociation(device, this.PtzPresetId));
            return result;
        }

        public override string ActionTypeName()
        {
            return base.ActionTypeName().Replace("Integrated Device", "Camera");
        }

        public override string ToString()
        {
            return string.Format("Send Camera to PTZ Preset");
        }

        public bool IsPropertyVisible(string propertyName)
        {
            if (propertyName == nameof(PtzPresetId))
            {
                // The preset field is shown only once a camera is set, which matches GetDevices
                // reading PtzPresetId only on the explicit-camera path.
                return DeviceID != Guid.Empty;
            }
            return true;
        }
    }

}
