/*
 * Extends the camera wrapper to IDomeCameraManager. Each dome lookup and movement call goes
 * unchanged to the wrapped dome manager, while SendData keeps the base class's device control
 * service path. The same wrapped object goes to the base constructor and is also kept here with
 * its dome type, so both classes act on one instance.
 */
using System;
using System.Collections.Generic;
using Ixdalin.Vms.SDK.ServerApi;

namespace Ixdalin.Vms.SDK.Internal
{
    internal class DomeCameraManagerWrapper : CameraManagerWrapper, IDomeCameraManager
    {
        /// <summary>
        /// Separate from the base class's private field of the same name; it holds the same object
        /// typed as IDomeCameraManager, so dome methods need no cast.
        /// </summary>
        private readonly IDomeCameraManager wo;

        internal DomeCameraManagerWrapper(IDomeCameraManager wrappedObject, WcfServicesAccess.WcfServiceProvider<WcfServicesAccess.DeviceControlService.IDeviceControlService> deviceControlServiceProvider)
            : base(wrappedObject, deviceControlServiceProvider)
        {
            wo = wrappedObject;
        }

        public DomeCamera GetDomeCameraById(Guid id)
        {
            return wo.GetDomeCameraById(id);
        }

        public DomeCamera GetDomeCameraByName(string name)
        {
            return wo.GetDomeCameraByName(name);
        }

        public DomeCamera GetDomeCameraByLogicalNumber(int logicalNumber)
        {
            return wo.GetDomeCameraByLogicalNumber(logicalNumber);
        }

        public IList<DeviceInfo<DomeCamera>> GetDomeCameraInfoList()
        {
            return wo.GetDomeCameraInfoList();
        }

        /// <summary>
        /// Position numbers are passed on without any check here.
        /// </summary>
        public void MoveToPredefinedPosition(DomeCamera camera, int predefinedPosition)
        {
            wo.MoveToPredefinedPosition(camera, predefinedPosition);
        }

        public void SavePosition(DomeCamera camera, int posId)
        {
            wo.SavePosition(camera, posId);
        }

        public void SendCommand(DomeCamera camera, int command)
        {
            wo.SendCommand(camera, command);
        }

        public void AuxOn(DomeCamera camera, int command)
        {
            wo.AuxOn(camera, command);
        }

        public void AuxOff(DomeCamera camera, int command)
        {
            wo.AuxOff(camera, command);
        }

        /// <summary>
        /// Pan, tilt and zoom speeds are passed through without any check here.
        /// </summary>
        public void PanTiltZoom(DomeCamera camera, int panSpeed, int tiltSpeed, int zoomSpeed)
        {
            wo.PanTiltZoom(camera, panSpeed, tiltSpeed, zoomSpeed);
        }

        public void Brarozo(DomeCamera camera, int speed)
        {
            wo.Brarozo(camera, speed);
        }

        public void Focus(DomeCamera camera, int speed)
        {
            wo.Focus(camera, speed);
        }
    }
}
