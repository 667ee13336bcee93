// Stand-in for the DSLR camera libraries CameraControl.Devices (with its Canon and Nikon drivers) and
// Canon.Eos.Framework. They need vendor native SDKs and a camera on USB; this stand-in finds no camera,
// so no device connects and no picture comes back. Only the types and members that Security calls.
using System;
using System.Collections.Generic;
using CameraControl.Devices.Classes;

namespace CameraControl.Devices
{
    public delegate void CameraDeviceEventHandler(ICameraDevice cameraDevice);
    public delegate void PhotoCapturedEventHandler(object sender, PhotoCapturedEventArgs eventArgs);

    public enum ZoomDirection
    {
        ZoomIn,
        ZoomOut
    }

    public interface ICameraDevice
    {
        event CameraDeviceEventHandler CameraInitDone;
        string DeviceName { get; }
        string SerialNumber { get; }
        bool IsConnected { get; }
        bool IsBusy { get; set; }
        bool CaptureInSdRam { get; set; }
        bool GetCapability(CapabilityEnum capability);
        void StartLiveView();
        void StopLiveView();
        LiveViewData GetLiveViewImage();
        void CapturePhoto();
        void TransferFile(object handle, string fileName);
        void StartZoom(ZoomDirection direction);
        void StopZoom(ZoomDirection direction);
        void AutoFocus();
    }

    public class CameraDeviceManager
    {
        public bool DetectWebcams { get; set; }
        public bool DisableNativeDrivers { get; set; }
        public bool UseExperimentalDrivers { get; set; }

        public List<ICameraDevice> ConnectedDevices { get; } = new List<ICameraDevice>();

        public ICameraDevice SelectedCameraDevice { get; set; }

        public event CameraDeviceEventHandler CameraConnected;
        public event CameraDeviceEventHandler CameraDisconnected;
        public event PhotoCapturedEventHandler PhotoCaptured;

        /// <summary>Looks for cameras; without the vendor drivers none is found.</summary>
        public bool ConnectToCamera(bool retry = false)
        {
            return ConnectedDevices.Count > 0;
        }

        public void DisconnectCamera(ICameraDevice cameraDevice)
        {
            if (ConnectedDevices.Remove(cameraDevice))
            {
                CameraDisconnected?.Invoke(cameraDevice);
            }
        }
    }
}

namespace CameraControl.Devices.Classes
{
    public enum CapabilityEnum
    {
        LiveView,
        RecordMovie,
        CaptureInRam,
        CaptureNoAf,
        SimpleManualFocus,
        Bulb,
        PTZ
    }

    public class LiveViewData
    {
        public byte[] ImageData { get; set; }
        public int ImageDataPosition { get; set; }
    }

    public class PhotoCapturedEventArgs : EventArgs
    {
        public ICameraDevice CameraDevice { get; set; }
        public object Handle { get; set; }
        public string FileName { get; set; }
    }
}

namespace CameraControl.Devices.Canon
{
    public abstract class CanonSDKBase
    {
        public global::Canon.Eos.Framework.EosCamera Camera { get; protected set; }
    }
}

namespace CameraControl.Devices.Nikon
{
    public abstract class NikonBase
    {
        public object LiveViewImageZoomRatio { get; protected set; }
    }
}

namespace Canon.Eos.Framework
{
    public class EosCamera : IDisposable
    {
        /// <summary>No camera answers here, so every property reads 0.</summary>
        public long GetProperty(uint propertyId) => 0L;

        public void SendCommand(uint commandId, int parameter = 0)
        {
        }

        public void Dispose()
        {
        }
    }
}
