/*
 * Exports a recorded clip from one camera into memory. ExportVideo connects to the parent recorder
 * through the Cameo SDK, starts an MP4 or MOV export into a uniquely named temporary folder, and
 * waits up to two minutes for the completion event. On success, SlurpFileAndCleanDirectory reads
 * the exported file's bytes and extension into the result. Whatever the outcome, the finally block
 * calls CleanUpDirectory to delete the folder and any sibling .zip, then shuts the SDK connection
 * down.
 */
using Ixdalin.Vms.CameoSdk;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace IxdalinPlugin.PluginDescription
{
    /// <summary>
    /// Holds no state; each ExportVideo call creates its own SDK connection, temporary folder and
    /// completion event.
    /// </summary>
    public class IxdalinFootageExporter
    {
        public IxdalinFootageExporter()
        {
        }

        /// <summary>
        /// Only ExportVideo requests are accepted; other commands throw before anything connects.
        /// The camera's parent supplies the recorder settings, and the camera's Id string supplies
        /// the server and device IDs. A caller-supplied logger is used as is; otherwise one is
        /// created at the recorder's verbosity.
        /// </summary>
        public ExportCCTVFootageResult ExportVideo(ExportCCTVFootageRequest request, LoggingOracle loggingOracle = null)
        {
            if (request.ExportCommand != ExportCommand.ExportVideo)
            {
                throw new Exception($"Ixdalin Footage Exporter Received the wrong type of Footage Export Request:{request.ExportCommand}, Extra Display:{request.CameraDeviceInfo.ID}");
            }
            var recorderData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(request.CameraDeviceInfo.ParentDevice.Attributes);
            var desiredCameraInstanceId = IntegrationSerializeHelper.DeserializeItem<IxdalinInstanceId>((string)request.CameraDeviceInfo.Id);
            if (loggingOracle == null)
            {
                loggingOracle = new LoggingOracle(IxdalinPluginDescription.IntegrationName, IxdalinPluginDescription.HostInterface, recorderData.DeviceConfigurationAttributes.LogVerbosity);
            }
            string tempPath = Path.GetTempPath();
            // The GUID makes the name unique per call, so two exports never share a folder;
            // Path.Combine then yields the full path that is later listed and deleted.
            var exportFileName = "DLE_Export_Video_" + Guid.NewGuid().ToString();
            var combinedFileName = Path.Combine(tempPath, exportFileName);
            // This connection is made before the try block, so a connection failure skips both
            // cleanup and Shutdown.
            ICameoSdk cameo = IxdalinSDKManager.EnsureRecorderConnected(request.CameraDeviceInfo.ParentDevice, "DLE CCTV Video_Export", true);
            try
            {
                // A device that is missing or is not an ICamera skips to the ArgumentException
                // after this block.
                if (cameo.DeviceManager.GetDevice(new Ixdalin.Vms.CameoSdk.InstanceId(desiredCameraInstanceId.ServerId, desiredCameraInstanceId.DeviceId)) is ICamera exportSourceCamera)
                {
                    // Asf and any unrecognised format throw ArgumentException before the export
                    // starts; the finally block still runs.
                    IExporter exporter = recorderData.DeviceConfigurationAttributes.VideoFormat switch
                    {
                        ExportVideoFormat.MP4 => cameo.ExporterFactory.CreateMp4Exporter(),
                        ExportVideoFormat.Mov => cameo.ExporterFactory.CreateMovExporter(),
                        ExportVideoFormat.Asf => throw new ArgumentException("Export Format not supported! Only MP4 and Mov are supported!"),
                        _ => throw new ArgumentException("Export Format not Recognised/Supported"),
                    };
                    using AutoResetEvent doneEvent = new AutoResetEvent(false);
                    bool isSuccess = false;
                    exporter.ProgressChanged += delegate (object sender, ProgressChangedEventArgs e)
                    {
                        loggingOracle.WriteToLog(LogLevel.Debug, string.Format("Export progress: {0}", e.ProgressPercent));
                    };
                    exporter.ExportComplete += delegate (object sender, ExportCompleteEventArgs e)
                    {
                        // Any() counts the export as successful if at least one item is reported
                        // in Succeeded. The flag is written before Set, so the waiting thread
                        // reads it only after the handler has set it.
                        isSuccess = e.Succeeded.Any();
                        _ = doneEvent.Set();
                    };
                    exporter.AddCamera(cameo.DeviceManager.GetDevice(new Ixdalin.Vms.CameoSdk.InstanceId(desiredCameraInstanceId.ServerId, desiredCameraInstanceId.DeviceId)) as ICamera);
                    // The exporter is given tempPath and exportFileName separately, and
                    // combinedFileName is later listed as a folder for the exported files.
                    exporter.StartExportAsync(request.StartTime.UtcDateTime, request.EndTime.UtcDateTime, tempPath, exportFileName);
                    // 1200 waits of 100 ms give a ceiling of about 120 seconds. Between waits,
                    // Application.DoEvents processes pending Windows messages on this thread.
                    for (int wait = 0; wait < 1200; wait++)
                    {
                        if (doneEvent.WaitOne(100))
                        {
                            if (!isSuccess)
                            {
                                throw new Exception("CCTV Export Was Unsuccessful");
                            }
                            // The bytes are read into the result before finally deletes the
                            // folder, so cleanup does not affect what is returned.
                            return SlurpFileAndCleanDirectory(request, combinedFileName, loggingOracle);
                        }
                        Application.DoEvents();
                    }
                    // On timeout the export is cancelled and TimeoutException is thrown, and
                    // finally still removes whatever was written.
                    exporter.Cancel();
                    throw new TimeoutException();
                }
                throw new ArgumentException(string.Format("Footage Export camera's device info is not a camera? deviceInfo: {0}", request.CameraDeviceInfo.ID));
            }
            finally
            {
                // Runs on success, failure and timeout alike. An IOException inside is only
                // logged, but any other exception from cleanup or Shutdown replaces the one
                // already propagating.
                CleanUpDirectory(request, combinedFileName, loggingOracle);
                cameo.Shutdown();
            }
        }

        /// <summary>
        /// Expects tempFolderPath to be the export folder. With no files it throws
        /// FileNotFoundException, and a single file is returned as is. With several, the largest by
        /// byte length wins: for example, given files of 5,242,880 and 2,048 bytes, it takes the
        /// first.
        /// </summary>
        private static ExportCCTVFootageResult SlurpFileAndCleanDirectory(ExportCCTVFootageRequest exportRequest, string tempFolderPath, LoggingOracle loggingOracle)
        {
            string[] allFilesInFolder = Directory.GetFiles(tempFolderPath);
            if (allFilesInFolder.Length == 0)
            {
                throw new FileNotFoundException("Export Succeeded, but there is no file to slurp!");
            }
            string fileToReturn;
            if (allFilesInFolder.Length == 1)
            {
                fileToReturn = allFilesInFolder[0];
            }
            else
            {
                loggingOracle.WriteToLog(LogLevel.Warning, "FootageRequest FullId: " + exportRequest.CameraDeviceInfo.ID + " More than one file found for exported Video! Taking the biggest one!");
                fileToReturn = allFilesInFolder.OrderByDescending((string f) => new FileInfo(f).Length).First();
            }
            ExportCCTVFootageResult result = new ExportCCTVFootageResult();
            result.VideoData = File.ReadAllBytes(fileToReturn);
            // GetExtension keeps the leading dot, so a file ending in .mp4 yields ".mp4".
            result.VideoFormat = Path.GetExtension(fileToReturn);
            return result;
        }

        /// <summary>
        /// Removes the export folder recursively and deletes a same-named .zip beside it if one
        /// exists. Only IOException, such as a file still held open, is caught and logged as a
        /// warning; other exceptions propagate.
        /// </summary>
        private static void CleanUpDirectory(ExportCCTVFootageRequest exportRequest, string tempFolderPath, LoggingOracle loggingOracle)
        {
            try
            {
                if (Directory.Exists(tempFolderPath))
                {
                    Directory.Delete(tempFolderPath, true);
                }
                if (File.Exists(tempFolderPath + ".zip"))
                {
                    File.Delete(tempFolderPath + ".zip");
                }
            }
            catch (IOException e)
            {
                loggingOracle.WriteExceptionToLog(LogLevel.Warning, "FootageRequest FullId: " + exportRequest.CameraDeviceInfo.ID + " Is still locked.", e);
            }
        }
    }
}
