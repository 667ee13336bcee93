/*
 * Implements ICameraManager by passing every call unchanged to a wrapped manager, except SendData,
 * which can go through a device control service instead. SendData opens the service connection the
 * first time it needs one, reads the service's version, and keeps both in two fields for later
 * calls. Both fields are cleared together whenever either one is missing. Servers reporting
 * version 2.7 or later get camera data through the service; older ones get it through the wrapped
 * manager. A communication failure on a kept connection leads to one reconnect and retry, and
 * service faults become SdkException.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Ixdalin.Vms.SDK.ServerApi;
using Ixdalin.Vms.SDK.WcfServicesAccess.DeviceControlService;
using Ixdalin.Vms.SDK.WcfServicesAccess.SharedItems;

namespace Ixdalin.Vms.SDK.Internal
{
    internal class CameraManagerWrapper : ICameraManager
    {
        /// <summary>
        /// Target of every pass-through call; the constructor stores it without a check, so a null
        /// only fails when a method is first called.
        /// </summary>
        private readonly ICameraManager wo;
        /// <summary>
        /// Creates device control connections; used only by SendData when no connection is kept.
        /// </summary>
        private readonly WcfServicesAccess.WcfServiceProvider<IDeviceControlService> deviceControlServiceProvider;

        /// <summary>
        /// Null until the first SendData and again after a communication failure; the finally block
        /// in SendData resets it whenever the version is null.
        /// </summary>
        private WcfServicesAccess.DeviceControlService.IDeviceControlService deviceControlService;
        /// <summary>
        /// Version reported by the kept connection; it decides between the service and the wrapped
        /// manager.
        /// </summary>
        private Version deviceControlServiceVersion;

        internal CameraManagerWrapper(ICameraManager wrappedObject, WcfServicesAccess.WcfServiceProvider<IDeviceControlService> deviceControlServiceProvider)
        {
            this.wo = wrappedObject;
            this.deviceControlServiceProvider = deviceControlServiceProvider;
        }

        public Device GetDeviceById(Guid id)
        {
            return wo.GetDeviceById(id);
        }

        public Device GetDeviceByName(string name)
        {
            return wo.GetDeviceByName(name);
        }

        public string GetName(Device device)
        {
            return wo.GetName(device);
        }

        public ConnectionState GetConnectionState(Device device)
        {
            return wo.GetConnectionState(device);
        }

        public IList<DeviceInfo<Device>> GetDeviceInfoList()
        {
            return wo.GetDeviceInfoList();
        }

        public void GetInitialStates()
        {
            wo.GetInitialStates();
        }

        public Camera GetCameraById(Guid id)
        {
            return wo.GetCameraById(id);
        }

        public Camera GetCameraByName(string name)
        {
            return wo.GetCameraByName(name);
        }

        public Camera GetCameraByLogicalNumber(int logicalNumber)
        {
            return wo.GetCameraByLogicalNumber(logicalNumber);
        }

        public IList<DeviceInfo<Camera>> GetCameraInfoList()
        {
            return wo.GetCameraInfoList();
        }

        public IList<DeviceInfo<Camera>> GetCameraInfoList(CameraFilter cameraFilter)
        {
            return wo.GetCameraInfoList(cameraFilter);
        }

        public int GetLogicalNumber(Camera camera)
        {
            return wo.GetLogicalNumber(camera);
        }

        public int GetVideoInputNumber(Camera camera)
        {
            return wo.GetVideoInputNumber(camera);
        }

        public void StartManualRecording(Camera camera)
        {
            wo.StartManualRecording(camera);
        }

        public RecordingMode StartRecordingInManualMode(Camera camera, Guid recordingId)
        {
            return wo.StartRecordingInManualMode(camera, recordingId);
        }

        public void StopManualRecording(Camera camera)
        {
            wo.StopManualRecording(camera);
        }

        public void StartAlarmRecording(Camera camera, bool protect, Guid alarmId, object metadata)
        {
            wo.StartAlarmRecording(camera, protect, alarmId, metadata);
        }

        public RecordingMode StartRecordingInAlarmMode(Camera camera, Guid recordingId, bool isProtected)
        {
            return wo.StartRecordingInAlarmMode(camera, recordingId, isProtected);
        }

        public void StopAlarmRecording(Camera camera)
        {
            wo.StopAlarmRecording(camera);
        }

        public bool StartRecording(Camera[] cameras, Guid recordingId, RecordingType recordingType, out Camera[] failedCameras)
        {
            return wo.StartRecording(cameras, recordingId, recordingType, out failedCameras);
        }

        public bool StopRecording(Guid recordingId, out Camera[] stillRecordingCameras)
        {
            return wo.StopRecording(recordingId, out stillRecordingCameras);
        }

        public IEnumerable<TriggeredRecordingData> FindRecordings(Guid recordingId)
        {
            return wo.FindRecordings(recordingId);
        }

        public RecordingMode GetRecordingMode(Camera camera)
        {
            return wo.GetRecordingMode(camera);
        }

        public bool IsSignalKnown(Camera camera)
        {
            return wo.IsSignalKnown(camera);
        }

        public bool IsSignalPresent(Camera camera)
        {
            return wo.IsSignalPresent(camera);
        }

        public bool IsSignalTooBright(Camera camera)
        {
            return wo.IsSignalTooBright(camera);
        }

        public bool IsSignalTooDark(Camera camera)
        {
            return wo.IsSignalTooDark(camera);
        }

        public bool IsSignalTooNoisy(Camera camera)
        {
            return wo.IsSignalTooNoisy(camera);
        }

        public bool IsSignalTooBlurry(Camera camera)
        {
            return wo.IsSignalTooBlurry(camera);
        }

        public bool IsGlobalChange(Camera camera)
        {
            return wo.IsGlobalChange(camera);
        }

        public void ExportNative(Camera[] cameras, DateTime from, DateTime to, string targetDirectory, string name)
        {
            wo.ExportNative(cameras, from, to, targetDirectory, name);
        }

        public void ExportNative(Camera[] cameras, DateTime from, DateTime to, string targetDirectory, string name, string encryptionPassword)
        {
            wo.ExportNative(cameras, from, to, targetDirectory, name, encryptionPassword);
        }

        public void ExportAsf(Camera[] cameras, DateTime from, DateTime to, string targetDirectory, string name, AsfQuality quality)
        {
            wo.ExportAsf(cameras, from, to, targetDirectory, name, quality);
        }

        public void ExportMov(Camera[] cameras, DateTime from, DateTime to, string targetDirectory, string name)
        {
            wo.ExportMov(cameras, from, to, targetDirectory, name);
        }

        public IEnumerable<RecordingInfo> FindRecordingById(Guid recordingId)
        {
            return wo.FindRecordingById(recordingId);
        }

        /// <summary>
        /// Sends camera data and retries at most once. hasCommunicationError starts false and is
        /// only ever set to true, and once true, a further CommunicationException is thrown instead
        /// of retried. Example: a kept connection whose channel has dropped throws from
        /// SendCameraData while the flag is still false. Both fields are cleared and the loop runs
        /// again. The flag turns true before reconnecting, so a second failure is wrapped in
        /// SdkException.
        /// </summary>
        public virtual void SendData(Camera camera, string application, DateTime dateTimeUtc, params string[] data)
        {
            bool hasCommunicationError = false;

            while (true)
            {
                try
                {
                    // A new connection sets the flag first, so a failure to connect or to read the
                    // version is never retried.
                    if (this.deviceControlService == null)
                    {
                        hasCommunicationError = true;
                        this.deviceControlService = deviceControlServiceProvider.CreateConnection();
                        this.deviceControlServiceVersion = this.deviceControlService.GetVersion();
                    }

                    // Version(2, 7) has no build part and compares lower than any 2.7.x, so 2.7.0
                    // and later take this path and 2.6.x takes the else branch.
                    if (this.deviceControlServiceVersion >= new Version(2, 7))
                    {
                        // camera.Id is read here, so a null camera ends in the general catch as
                        // SdkException. The flag is set only after this call, which makes a
                        // CommunicationException here the one retried case.
                        this.deviceControlService.SendCameraData(camera.Id, application, dateTimeUtc, data, null);
                        hasCommunicationError = true;
                    }
                    else
                    {
                        // The flag is set before the wrapped manager is called, so that call is
                        // never retried.
                        hasCommunicationError = true;
                        wo.SendData(camera, application, dateTimeUtc, data);
                    }

                    // Success leaves the loop; the finally block still runs first.
                    break;
                }
                catch (FaultException<Ixdalin.Vms.SDK.WcfServicesAccess.SharedItems.InvalidArgumentFault> e)
                {
                    // The typed fault handlers must stay ahead of the CommunicationException
                    // handler. FaultException<T> derives from CommunicationException, so otherwise
                    // a fault would be treated as a lost connection and retried.
                    throw new SdkException(e.Detail.Message);
                }
                catch (FaultException<DeviceControlFault> e)
                {
                    throw new SdkException(e.Detail.Message);
                }
                catch (FaultException<AuthorizationFault>)
                {
                    // The authorization fault's detail is not read; a fixed message is reported
                    // instead.
                    throw new SdkException("Not permitted to perform SendData");
                }
                catch (CommunicationException e)
                {
                    if (hasCommunicationError)
                    {
                        throw new SdkException(e);
                    }

                    // Clearing both fields makes the next loop pass create a new connection.
                    this.deviceControlService = null;
                    this.deviceControlServiceVersion = null;
                }
                catch (Exception e)
                {
                    // Any other failure, including one from the wrapped manager, ends the loop as
                    // SdkException with no retry.
                    throw new SdkException(e);
                }
                finally
                {
                    // Catches a half-built state, for example when CreateConnection succeeded but
                    // GetVersion threw. The connection is dropped so the next call reconnects
                    // instead of comparing against a null version.
                    if (null == this.deviceControlService || this.deviceControlServiceVersion == null)
                    {
                        this.deviceControlService = null;
                        this.deviceControlServiceVersion = null;
                    }
                }
            }
        }

        public bool ProtectRecordings(Camera camera, DateTime from, DateTime to)
        {
            return wo.ProtectRecordings(camera, from, to);
        }

        public bool UnprotectRecordings(Camera camera, DateTime from, DateTime to)
        {
            return wo.UnprotectRecordings(camera, from, to);
        }

        public bool IsAttachedToLogicalTree(Camera camera)
        {
            return wo.IsAttachedToLogicalTree(camera);
        }

        public bool IsBypassed(Camera camera)
        {
            return wo.IsBypassed(camera);
        }

        public string GetComment(Camera camera)
        {
            return wo.GetComment(camera);
        }
    }
}
