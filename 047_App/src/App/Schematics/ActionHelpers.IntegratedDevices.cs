/*
 * Gathers action helpers for schematic and entity screens. They upgrade stored presenter rules,
 * change and save mobile device states, ask the server to send external credentials, build a
 * password-set support data zip, create integrated devices for a chosen plugin, draw badge images
 * and resolve plugin logos. The support export reads issue details from a dialog and asks the
 * server for a summary plus zipped server logs. It then writes the encrypted summary, the server
 * log entries and recent client log files into one zip. Device creation runs AddIntegratedDevice,
 * then SaveIntegratedDevice, then CreateIntegratedDevice, which builds and fills the entity before
 * the editor opens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.SharedTypes.SupportData;
using IXLAVO.Logging;
using IXLAVO.Util;
using Newtonsoft.Json;

namespace App.Schematics {
    
    public static partial class ActionHelpers {
        /// <summary>
        /// Password set on the zip output stream in ExportSupportDataPackage; every entry written
        /// there also requests a 256-bit AES key size.
        /// </summary>
        private const string SupportDataZipPassword = "<SUPPORT_DATA_ZIP_PASSWORD>";
        /// <summary>
        /// Parsed as a Guid to construct the EasyCrypto instance that encrypts the serialized
        /// support summary.
        /// </summary>
        private const string SupportDataEncryptionKey = "{00000000-0000-0000-0000-000000000000}";
        /// <summary>
        /// Passphrase handed to EasyCrypto.Encrypt together with the JSON summary.
        /// </summary>
        private const string SupportDataEncryptionPassphrase = "<SUPPORT_DATA_PASSPHRASE>";

        /// <summary>
        /// Migrates a presenter's serialized rule list to version 1. Multi-item presenters upgrade
        /// each rule against their deserialized entity types and single map presenters against
        /// their DBObjectType. Any other presenter type keeps its rules unchanged but is still
        /// marked version 1. An exception is logged as a warning, and if it happens before the
        /// version is set, Version and PresenterRules keep their old values.
        /// </summary>
        private static void UpgradePresenterRulesToVersion1(SchematicBaseElementPresenter presenter) {
            try
            {
                var rules = SerializeHelper.DeserializeItem<List<PresenterRule>>(presenter.PresenterRules);
                // With no rule list to convert, the presenter is marked upgraded without rewriting
                // PresenterRules.
                if (rules == null)
                {
                    presenter.Version = 1;
                    return;
                }
                if (presenter is SchematicMapMultiItemElementPresenter multi)
                {
                    var entityTypes = SerializeHelper.DeserializeItem<List<SchematicMapMultiItemEntity>>(multi.EntityTypes);
                    foreach (var rule in rules)
                    {
                        rule.PerformVersionUpgradeTo1(entityTypes);
                    }
                }
                else
                {
                    if (presenter is SchematicMapElementPresenter single)
                    {
                        foreach (var rule in rules)
                        {
                            rule.PerformVersionUpgradeTo1(single.DBObjectType);
                        }
                    }
                }
                // upgrade was successful, set version flags
                presenter.Version = 1;
                // Rules are serialized back only after every rule has been upgraded in memory, so
                // PresenterRules changes in a single assignment.
                presenter.PresenterRules = SerializeHelper.SerializeItem<List<PresenterRule>>(rules);
                
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.WARNING, e, "Unable to perform presenter version upgrade to 1 for element presenter Name:{0} ID:{1}", presenter.Name, presenter.ID);
            }
        }

        /// <summary>
        /// Sets each MobileDevice found among the items to Activated; other DBObject types in the
        /// sequence are dropped by OfType.
        /// </summary>
        internal static void SetMobileDevicesState(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
        {
            var devices = items.OfType<MobileDevice>();

            foreach (var device in devices)
            {
                device.State = MobileDevice.DeviceState.Activated;
                // Each device is saved with its own SaveEntity call, so an exception partway
                // through leaves the earlier devices already saved.
                ClientContext.ClientSession.DataServices.SaveEntity(device);
            }
        }

        internal static void DeactivateMobileDevices(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
        {
            // Asks the user for a deactivation reason, defaulting to Archived and limiting the
            // choices with DeactivatedDeviceStates.Contains.
            var state = ShowEnumInputBox(TS.Translate("Please select the reason for de-activating the selected Mobile Device/s"), TS.Translate("De-Activate Mobile Device/s"), MobileDevice.DeviceState.Archived, MobileDevice.DeactivatedDeviceStates.Contains);
            // Any returned state outside DeactivatedDeviceStates ends the method before a single
            // device is changed.
            if(!MobileDevice.DeactivatedDeviceStates.Contains(state))
                return;

            var devices = items.OfType<MobileDevice>();

            foreach (var device in devices)
            {
                device.State = state;
                ClientContext.ClientSession.DataServices.SaveEntity(device);
            }
        }

        /// <summary>
        /// For a non-null card, asks the integration services to send each external credential
        /// whose CanSendCredential is true, passing the generating device's ID and the credential
        /// ID.
        /// </summary>
        internal static void SendExternalCredentials(Card card)
        {
            if (card == null)
                return;

            foreach (var exCreds in card.ExternalCredentials)
            {
                if (exCreds.CanSendCredential)
                {
                    ClientContext.ClientSession.Services.IntegrationServices.SendExternalCredential(exCreds.GeneratedBy_ID, exCreds.ID);
                }
            }
        }

        /// <summary>
        /// Flow: the options dialog, server-side generation under a wait form, zip writing, then
        /// Explorer opens with the file selected. Any exception along the way is shown to the user
        /// and logged instead of propagating; cancelling the dialog exits silently.
        /// </summary>
        public static void ExportSupportDataPackage()
        {
            try
            {
                // These defaults are always replaced by the dialog values; the variables are
                // declared here only because they are used after the dialog is disposed.
                DateTimeOffset issueDateTime = DateTimeOffset.Now;
                string issueDescription = "";
                string saveLocation = "";
                using (var frm = new SupportDataOptionsForm())
                {
                    if (frm.ShowDialog() != DialogResult.OK)
                        return;

                    issueDateTime = frm.IssueTime;
                    issueDescription = frm.IssueDescription;
                    saveLocation = frm.SaveLocation;
                }

                // Client logs are limited to a two-day window around the issue time; an issue at
                // 10:00 takes files last written from 10:00 the day before to 10:00 the day after.
                var startDate = issueDateTime.AddDays(-1);
                var endDate = issueDateTime.AddDays(1);

                using (new WaitFormScope(TS.Translate("Generating Support Data"), TS.Translate("Generating Support Data, please wait...")))
                {
                    // One server call returns both the summary object and the server logs as a zip
                    // byte array.
                    var summaryResult = ClientContext.ClientSession.Services.UtilityServices.GenerateSupportData(issueDateTime);
                    var summary = summaryResult.SupportDataSummary;

                    summary.IssueDescription = issueDescription;
                    summary.ClientSystemInfo = SupportDataSystemInfo.GenerateSystemInfo();
                    summary.InstalledPluginsServer = ClientContext.ClientSession.Services.IntegrationServices.KnownPlugins().Select(FormatIdAndName).ToList();
                    summary.InstalledPluginsClient = IntegrationManager.Instance.GetPlugins(false).Select(FormatPluginLabel).ToList();

                    // File.Create replaces any existing file at saveLocation.
                    using (var zip = new ZipOutputStream(File.Create(saveLocation)))
                    {
                        // One 4096-byte buffer is shared by the server and client log copies.
                        byte[] buffer = new byte[4096];
                        zip.SetLevel(9); //max compression
                        zip.Password = SupportDataZipPassword;

                        // The summary is the first entry; the server_logs/ entries follow, then
                        // client_logs/.
                        var entry = new ZipEntry("SupportDataSummary");
                        entry.AESKeySize = 256;
                        zip.PutNextEntry(entry);

                        EasyCrypto crypto = new EasyCrypto(new Guid(SupportDataEncryptionKey));
                        // The summary is serialized to JSON and encrypted before it is written, so
                        // this entry holds ciphertext rather than readable JSON.
                        string jsonData = crypto.Encrypt(JsonConvert.SerializeObject(summary), SupportDataEncryptionPassphrase, null);

                        // The encrypted string is written to the entry as ASCII bytes.
                        byte[] jsonBytes = ASCIIEncoding.ASCII.GetBytes(jsonData);

                        zip.Write(jsonBytes, 0, jsonBytes.Length);

                        // The server's zip bytes are opened as an in-memory archive so that each
                        // entry can be re-packed into the output zip.
                        using (var ms = new MemoryStream(summaryResult.ServerLogs))
                        {
                            var serverLogsZipArchive = new ZipArchive(ms);

                            try
                            {
                                // Each server log entry is stored under server_logs/ with only its
                                // file name, dropping any folder path inside the server archive.
                                foreach (var archiveEntry in serverLogsZipArchive.Entries)
                                {
                                    entry = new ZipEntry("server_logs/" + archiveEntry.Name);
                                    entry.AESKeySize = 256;
                                    zip.PutNextEntry(entry);

                                    using (var sr = new StreamReader(archiveEntry.Open()))
                                        StreamUtils.Copy(sr.BaseStream, zip, buffer);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while copying server logs is logged, and the export
                                // carries on with the client logs, so a package is still produced.
                                Log.WriteException(LogLevel.ERROR, ex, "GenerateSupportData: Error processing server logs");
                            }

                            // Client support data
                            foreach (var logPath in Log.LogDirectories)
                            {
                                // Each directory in Log.LogDirectories is scanned without
                                // recursion, and only files accepted by IsFileWithinDateRange are
                                // added.
                                foreach(var logFile in Directory.GetFiles(logPath).Where(x => IsFileWithinDateRange(x, startDate, endDate)))
                                {
                                    entry = new ZipEntry("client_logs/" + Path.GetFileName(logFile));
                                    entry.AESKeySize = 256;
                                    zip.PutNextEntry(entry);

                                    using (FileStream fs = File.OpenRead(logFile))
                                    {                                    
                                        int sourceBytes;
                                        // Copies in buffer-sized chunks until Read returns 0.
                                        do
                                        {
                                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                            zip.Write(buffer, 0, sourceBytes);
                                        } while (sourceBytes > 0);
                                    }
                                }
                            }

                            // Finish writes the zip's central directory, and Close then closes the
                            // underlying file stream.
                            zip.Finish();
                            zip.Close();
                        }
                    }
                }

                // Opens Explorer with the new package selected.
                Process.Start("explorer.exe", string.Format("/select,\"{0}\"", saveLocation));
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, TS.Translate("Unable to generate support data"));
                Log.WriteException(LogLevel.ERROR, ex, "Error generating support data");
            }
        }

        /// <summary>
        /// Decides whether a client log file goes into the package. A file is rejected when its
        /// last write time falls outside the inclusive startDate to endDate window or when it is
        /// empty. The local LastWriteTime is compared with the DateTimeOffset bounds using the
        /// local offset.
        /// </summary>
        private static bool IsFileWithinDateRange(string filePath, DateTimeOffset startDate, DateTimeOffset endDate)
        {
            try
            {
                FileInfo fi = new FileInfo(filePath);

                // filter by date and skip empty files
                if (fi.LastWriteTime < startDate || fi.LastWriteTime > endDate || fi.Length <= 0)
                    return false;
            }
            catch (Exception) { }
            return true;
        }

        /// <summary>
        /// Lets the user pick a plugin, maps the device type it returns to an entity type and opens
        /// an editor for a new device. A null plugin in the result returns without creating
        /// anything; a type string that cannot be mapped throws, with the string included in the
        /// message.
        /// </summary>
        public static void AddIntegratedDevice(SiteKeyword site = null)
        {
            var values = PluginSelectionForm.ShowPluginSelection(null);
            if (values.Item1 == null)
                return;

            var type = IntegratedDevice.ConvertDeviceType(values.Item2);
            if (type == null)
                throw new Exception(TS.TranslateFS("Unknown integrated device type returned from the plugin. Type was {0}", values.Item2));

            SaveIntegratedDevice(new DeviceCreationRequest(type, values.Item1), site, true);
        }

        /// <summary>
        /// Returns null when the request has no plugin or when the metadata holder does not produce
        /// an IntegratedDevice for the requested type. Otherwise it returns the new entity with its
        /// name, plugin, site, server and feature flags filled in.
        /// </summary>
        public static IntegratedDevice CreateIntegratedDevice(DeviceCreationRequest request, SiteKeyword site = null)
        {
            if (request.PluginDescription == null)
                return null;

            var device = ClientMetadataHolder.Instance.CreateEntity(request.IntegratedDeviceType, 0) as IntegratedDevice;
            if (device == null)
                return null; //error creating type.

            // For example, a plugin named "X" and a device type described as "Reader" give the
            // name "X Reader".
            device.Name = IntegrationHelper.GetPluginName(request.PluginDescription) + " " + device.DeviceType.Description();
            device.PluginGuid = request.PluginDescription.PluginId;
            device.PluginNameAndVersion = request.PluginDescription.PluginName;
            if(site != null)
                device.Site = site;

            // Endpoints created through this path are flagged as standalone devices.
            var endpointDevice = device as IntegratedDeviceEndpoint;
            if (endpointDevice != null)
                endpointDevice.IsStandaloneDevice = true;

            // Server instances are sorted by Heartbeat in ascending order. The current server is
            // preferred; failing that, the first in this order is used, and with no instances
            // AssociatedServer is null.
            var serverInstances = ClientContext.ClientSession.DataServices.Query<ServerInstance>().OrderBy(si => si.Heartbeat).ToList();
            device.AssociatedServer = serverInstances.FirstOrDefault(s => (s.ID == ClientContext.ClientSession.CurrentServer.ID)) //local server if exists
                                      ?? serverInstances.FirstOrDefault(); //first provisioned server found

           
            // Feature flags are filled only when the plugin implements IPopulateFeatureSupport and
            // the device info is an ExternalReaderDeviceInfo. Otherwise the device keeps its
            // defaults, and each converted flag falls back to None.
            var customFeaturesPlugin = request.PluginDescription as IPopulateFeatureSupport;
            if (customFeaturesPlugin != null)
            {
                var deviceInfo = device.ConvertDeviceInfo();
                if (deviceInfo is ExternalReaderDeviceInfo extInfo)
                {
                    // PopulateFeatures fills deviceInfo, the same object as extInfo, so the values
                    // read below are the ones the plugin supplied.
                    customFeaturesPlugin.PopulateFeatures(deviceInfo);

                    device.MobileCustomFieldSupport = extInfo.MobileCustomFieldSupport.ConvertPropertySupportMode(DevicePropertySupportMode.None);
                    device.EmailCustomFieldSupport = extInfo.EmailCustomFieldSupport.ConvertPropertySupportMode(DevicePropertySupportMode.None);
                    device.AssociatedCardTemplateSupport = extInfo.AssociatedCardTemplateSupport.ConvertPropertySupportMode(DevicePropertySupportMode.None);
                    device.RandomisedCardNumbersSupport = extInfo.RandomiseGeneratedCardNumbersSupport.ConvertPropertySupportMode(DevicePropertySupportMode.None);
                    device.AssociationsSupport = extInfo.AssociationsSupport.ConvertPropertySupportMode(DevicePropertySupportMode.None);
                    device.SyncSettingsSupport = extInfo.SyncSettingsSupport.ConvertPropertySupportMode(DevicePropertySupportMode.None);
                }
            }            

            return device;
        }

        /// <summary>
        /// Creates the device and hands it to the entity editor, passing openAfterCreate through
        /// unchanged; nothing happens when creation returns null.
        /// </summary>
        public static void SaveIntegratedDevice(DeviceCreationRequest request, SiteKeyword site = null, bool openAfterCreate = true)
        {
            var device = CreateIntegratedDevice(request, site);
            if (device == null)
                return;

            ClientMetadataHolder.Instance.OpenEntityEditor(device, openAfterCreate);
        }

        /// <summary>
        /// Draws the title in bold above the subtitle, both starting at the border offset, on a
        /// filled ellipse sized to the text. Returns null only when both strings are null or
        /// whitespace.
        /// </summary>
        public static Image CreateCircleBadgeImage(string title, string subTitle, Color titleColour, Color backgroundColor, int border = 0)
        {
            if (string.IsNullOrWhiteSpace(subTitle) && string.IsNullOrWhiteSpace(title))
                return null;
            
            // A throwaway 1x1 bitmap provides a Graphics for measuring the text before the real
            // canvas size is known.
            Bitmap measureBmp = new Bitmap(1, 1);
            Graphics measureGraphics = Graphics.FromImage(measureBmp);
            var titleSize = string.IsNullOrEmpty(title) ? Size.Empty : measureGraphics.MeasureString(title, new Font(WindowsFormsSettings.DefaultFont, FontStyle.Bold));
            var subTitleSize = string.IsNullOrEmpty(subTitle) ? Size.Empty : measureGraphics.MeasureString(subTitle, WindowsFormsSettings.DefaultFont);
            // The canvas is the wider text width by the summed text heights, each plus the border
            // on both sides. For example, a 60x15 title, an 80x13 subtitle and a border of 2 give
            // an 84x32 bitmap.
            measureBmp.Dispose();
            measureGraphics.Dispose();

            //Create a drawing zone
            Bitmap  bitmap = new Bitmap((int)Math.Max(titleSize.Width, subTitleSize.Width) + border * 2, (int)(titleSize.Height + subTitleSize.Height) + border * 2);
            Graphics graphics = Graphics.FromImage(bitmap);
            // Clearing to transparent keeps the corners outside the ellipse see-through.
            graphics.Clear(Color.Transparent);
            //Draw a filled ellipse
            graphics.DrawEllipse(new Pen(backgroundColor), border, border, bitmap.Width - border * 2, bitmap.Height - border * 2);
            graphics.FillEllipse(new SolidBrush(backgroundColor), border, border, bitmap.Width - border * 2, bitmap.Height - border * 2);
            
            //Drawing text
            Brush textBrush = new SolidBrush(titleColour);
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            if (!string.IsNullOrEmpty(title))
                graphics.DrawString(title, new Font(WindowsFormsSettings.DefaultFont, FontStyle.Bold), textBrush, border, border);
            // The subtitle starts below the measured title height, so with no title it sits at the
            // top border.
            if (!string.IsNullOrEmpty(subTitle))
                graphics.DrawString(subTitle, WindowsFormsSettings.DefaultFont, textBrush, border, titleSize.Height + border);
            
            graphics.Save();
            textBrush.Dispose();
            graphics.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Returns the company logo unchanged when it is already an SvgImage or Image. A string is
        /// parsed as SVG markup, and any other type yields null.
        /// </summary>
        public static object GetCompanyLogo(IIntegrationSummary summary)
        {
            if (summary == null || summary.CompanyLogo == null)
                return null;

            switch (summary.CompanyLogo)
            {
                //handled types
                case DevExpress.Utils.Svg.SvgImage _:
                case Image _:
                    return summary.CompanyLogo;
            }

            // The string is handed to LoadSvgFromString as SVG markup.
            if (summary.CompanyLogo is string url)
                return LoadSvgFromString(url);

            return null;
        }

        /// <summary>
        /// Applies the same type handling as GetCompanyLogo to the logo that the summary chooses
        /// for the given device info; a null summary or device info gives null.
        /// </summary>
        public static object GetProductLogo(IIntegrationSummary summary, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            if (summary == null || deviceInfo == null)
                return null;

            var logo = summary.GetProductLogo(deviceInfo);

            switch (logo)
            {
                //handled types
                case DevExpress.Utils.Svg.SvgImage _:
                case Image _:
                    return logo;
            }

            if (logo is string url)
                return LoadSvgFromString(url);

            return null;
        }

        private static DevExpress.Utils.Svg.SvgImage LoadSvgFromString(string svgContent)
        {
            // The UTF-8 bytes of the markup are wrapped in a MemoryStream, which the SvgImage
            // constructor reads.
            return new DevExpress.Utils.Svg.SvgImage(new MemoryStream(Encoding.UTF8.GetBytes(svgContent)));
        }

        /// <summary>
        /// Pairs the entity type to create with the plugin that supplies it; CreateIntegratedDevice
        /// reads both, and a null plugin makes creation return null.
        /// </summary>
        public class DeviceCreationRequest
        {
            private System.Type integratedDeviceTypeValue;
            private IXLAVO.Integriti.Integration.Interface.IPluginDescription pluginDescriptionValue;
            public DeviceCreationRequest(System.Type integratedDeviceType, IXLAVO.Integriti.Integration.Interface.IPluginDescription pluginDescription)
            {
                this.IntegratedDeviceType = integratedDeviceType;
                this.PluginDescription = pluginDescription;
            }
            public System.Type IntegratedDeviceType 
            { 
                set 
                { 
                    this.integratedDeviceTypeValue = value; 
                } 
                get 
                { 
                    return this.integratedDeviceTypeValue; 
                } 
            }
            public IXLAVO.Integriti.Integration.Interface.IPluginDescription PluginDescription 
            { 
                set 
                { 
                    this.pluginDescriptionValue = value; 
                } 
                get 
                { 
                    return this.pluginDescriptionValue; 
                } 
            }
        }

        /// <summary>
        /// Adapts a DbObjectGetter session to IAccessDataBase, with queries limited to
        /// IntegratedDeviceEndpoint rows that match the filter given at construction.
        /// </summary>
        public class EndpointDataAccess : IXLAVO.Integriti.Integration.Common.DTO.IAccessDataBase
        {
            private global::Singletons.DbObjectGetter dataSession;
            private IXLAVO.ORM.Criteria.FilterExpression endpointFilter;
            public EndpointDataAccess(global::Singletons.DbObjectGetter session, IXLAVO.ORM.Criteria.FilterExpression filter)
            {
                this.dataSession = session;
                this.endpointFilter = filter;
            }
            public object CreateQuery()
            {
                // The null-conditional chain falls back to an empty endpoint list when any step
                // returns null, so the result is a list in every case.
                return this.dataSession.CreateQuery<IXLAVO.Integriti.DbObjects.IntegratedDeviceEndpoint>()?.Where(this.endpointFilter)?.List() ?? new System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.IntegratedDeviceEndpoint>();
            }
            public void Delete(object entity)
            {
                this.dataSession.DeleteObject(entity);
            }
            public T GetObject<T>(object Id)
            {
                // The session result is cast to T, so an object of another type throws
                // InvalidCastException.
                return (T)this.dataSession.GetObject(typeof(T), Id);
            }
            public void Save(object entity)
            {
                this.dataSession.SaveEntity(entity);
            }
        }
    }
}
