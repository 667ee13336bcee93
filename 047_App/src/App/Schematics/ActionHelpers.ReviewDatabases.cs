/*
 * Static UI action handlers for a desktop client: each method takes the user's selection or input,
 * asks for confirmation or a file through dialogs, and then calls server services reached through
 * ClientContext.ClientSession. Evidence methods move file bytes between the local disk and the
 * evidence store. Most review-database commands first pass through ConfirmReviewDbAction, which
 * guards the main database and asks the user to confirm. The remaining helpers cover XML layout
 * patching, spreadsheet column letters, device-type availability by reflection, SVG rendering and
 * schematic version upgrades. State is shared only through the client session and
 * NavigationState.Instance.FocussedSite.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {

        /// <summary>
        /// Adds a DockedAsTabbedDocument=false property to each item0 child of the property named
        /// RootItemType and returns the re-serialised XML; if no such property exists, the XML
        /// comes back unchanged apart from formatting.
        /// </summary>
        public static string AddDockedAsTabbedDocument(string xml)
        {
            var document = System.Xml.Linq.XDocument.Parse(xml);
          // SingleOrDefault throws if more than one property element is named RootItemType.
          var rootItemType =  document.Descendants("property").SingleOrDefault(s => s.Attribute("name")?.Value == "RootItemType");
          if (rootItemType != null)
          {
              foreach (var item in rootItemType.Elements().Where(item => item.Name == "item0"))
              {
                  item.Add(new System.Xml.Linq.XElement("property",
                      new System.Xml.Linq.XAttribute("name", "DockedAsTabbedDocument"), false));
              }
          }
            return document.ToString();
        }

	    public static void OpenEvidenceFile(EvidenceItem evidence)
        {
            if(evidence == null)
                return;

            // The evidence object passed in is used only for its ID; the name, extension and bytes
            // come from the freshly retrieved item.
            var item = ClientContext.ClientSession.Services.UtilityServices.RetrieveEvidence(evidence.ID);

            // GetFileName keeps only the last path segment, so directory parts in the stored name
            // are dropped before the file is placed in the temp folder.
            string fileName = System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(item.FileName, item.FileExtension));
            if (string.IsNullOrEmpty(fileName))
                return;

            string tempPath = System.IO.Path.GetFullPath(System.IO.Path.GetTempPath());
            string exportPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(tempPath, fileName));
            // Writing goes ahead only if the full path resolves strictly inside the temp folder; a
            // name that resolves to the folder itself or outside it ends the method with nothing
            // written.
            if (exportPath.Length <= tempPath.Length || !exportPath.StartsWith(tempPath, StringComparison.OrdinalIgnoreCase))
                return;

            System.IO.File.WriteAllBytes(exportPath, item.FileData);
            // Failure to open the file with its associated program is ignored; the exported copy
            // stays in the temp folder.
            try
            {
                System.Diagnostics.Process.Start(exportPath);
            }
            catch (Exception)
            {
            }
        }

        public static void ValidateEvidenceSelection(IEnumerable<EvidenceItem> targetItems)
        {
            // A null sequence gives a null list, and the null-propagated comparison is then false,
            // so the early return applies only to an empty selection.
            var targetIds = targetItems?.Select(it => it.ID).ToList();
            if (targetIds?.Count <= 0)
                return;

            // Only the first selected ID is acted on; the object is reloaded by ID before the
            // forms are cleared and it is handed to DeleteEntity.
            EvidenceItem evidence = ClientContext.ClientSession.DataServices.GetObjectById<EvidenceItem>(targetIds[0]);

            IntegritiWindowsUI.ClearApplicationForms();

            UIManager.DeleteEntity((EvidenceItem)evidence);
        }

        public static void SaveEvidenceAs(EvidenceItem evidence)
        {
            if(evidence == null)
                return;

            using (var dlg = new DevExpress.XtraEditors.XtraSaveFileDialog())
            {
                var item = ClientContext.ClientSession.Services.UtilityServices.RetrieveEvidence(evidence.ID);

                // The save filter is built from the stored extension, so the dialog offers only
                // that file type.
                dlg.Filter = "File Type|*." + item.FileExtension; ;
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dlg.FileName = System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(item.FileName, item.FileExtension));
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                string exportPath = dlg.FileName;
                // WriteAllBytes overwrites any existing file at the chosen path.
                System.IO.File.WriteAllBytes(exportPath, item.FileData);
                try
                {
                    System.Diagnostics.Process.Start(exportPath);
                }
                catch (Exception)
                {
                }

                // Opening the file and revealing it in Explorer are separate try blocks, so a
                // failure in one does not stop the other.
                try
                {
                    String arguments = "/select, \"" + exportPath + "\"";
                    System.Diagnostics.Process.Start("explorer.exe", arguments);
                }
                catch (Exception)
                {
                }
            }
        }

        public static void ImportEvidenceFromFile()
        {
            using (var dlg = new System.Windows.Forms.OpenFileDialog())
            {
                // Configure dialog box
                dlg.Title = TS.Translate("Select an Image");

                dlg.Filter = "Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg;*.svg|Doc Files |*.doc;*.txt;*.csv;*.xls;*.docx;*.xlsx|Video Files|*.mkv;*.avi;*.mov;*.mp4;*.wmv|All files (*.*)|*.*";

                // Show open file dialog box
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                // The whole file is read into memory before the evidence record is built and
                // saved.
                byte[] fileBytes = System.IO.File.ReadAllBytes(dlg.FileName);

                EvidenceItem evidenceItem = new EvidenceItem()
                {
                    Site = NavigationState.Instance.FocussedSite,
                    FileName = System.IO.Path.GetFileNameWithoutExtension(dlg.FileName)
                };
                evidenceItem.Name = evidenceItem.FileName;
                // Path.GetExtension keeps the leading dot, for example ".png", and an empty string
                // is stored for a file without an extension.
                evidenceItem.FileExtension = System.IO.Path.GetExtension(dlg.FileName);
                evidenceItem.Type = EvidenceType.Misc;

                // The record and its bytes are passed together in one service call; the new item
                // belongs to the currently focused site.
                ClientContext.ClientSession.Services.UtilityServices.SaveEvidence(evidenceItem, fileBytes);
            }
        }

        public static void SendLogoutToClients(IEnumerable<DBObject> targetItems)
        {
            // Only ClientConnection items in the selection contribute IDs; other object types are
            // silently skipped.
            var targets = targetItems.OfType<ClientConnection>().Select(item => item.ID).ToList();

            ClientControlLogoutCommand cmd = LogoutCommandDialog.ShowLogoutDialog(targets);
            // A null command from the dialog ends the method without notifying any client.
            if (cmd == null)
                return;

            ClientContext.ClientSession.Services.NotificationServices.SendClientControlCommand(cmd);
        }

        #region Review DB

        /// <summary>
        /// Returns true only when at least one target has a non-blank DumpsterID and, if an action
        /// text is given, the user presses OK; a target named Main raises an exception instead of
        /// returning.
        /// </summary>
        private static bool ConfirmReviewDbAction(IEnumerable<ReviewDB> targetItems, string action)
        {
            if (targetItems.Any(it => it.Name == "Main"))
                throw new Exception(TS.TranslateFS("The '{0}' cannot be edited because it is part of the main Database.", targetItems.First(it=>it.Name == "Main").Name));

            int count = targetItems.Count(it => !string.IsNullOrWhiteSpace(it.DumpsterID));
            if (count <= 0)
                return false;

            // With one qualifying item the prompt names the first target, otherwise it shows a
            // count, for example "3 Review Databases".
            string exampleItem = count == 1 ? targetItems.First().Name : string.Format("{0} Review Databases",count);

            // A null or blank action skips the prompt entirely, which is how SetReviewDbQuota
            // confirms without a dialog.
            if (!string.IsNullOrWhiteSpace(action) && DialogResult.OK !=
                MessageBox.Show(TS.TranslateFS("Do you want to {0}:\r\n  {1}?", action, exampleItem),
                    TS.Translate("Action Confirmation"), MessageBoxButtons.OKCancel))
                return false;

            return true;
        }

        internal static void GoToPresetOnDevice(IntegratedDevice device, string preset = null)
        {
            string presetId = preset;
            // The prompt appears only when no preset was passed in; an empty answer to it cancels
            // the call.
            if (string.IsNullOrEmpty(presetId))
                presetId = TextEntryDialog.Prompt(TS.Translate("Enter PTZ Preset ID"), "", null);

            if (string.IsNullOrEmpty(presetId))
                return;

            ClientContext.ClientSession.Services.IntegrationServices.GoToPreset(device, presetId);
        }

        public static void EnableReviewDatabases(IEnumerable<ReviewDB> targetItems)
        {
            if (!ConfirmReviewDbAction(targetItems, TS.Translate("Enable")))
                return;

            ClientContext.ClientSession.Services.UtilityServices.EnableReviewDBs(targetItems.Select(it=>it.ID).ToList());
        }

        public static void DisableReviewDatabases(IEnumerable<ReviewDB> targetItems)
        {
            if (!ConfirmReviewDbAction(targetItems, TS.Translate("Disable")))
                return;

            ClientContext.ClientSession.Services.UtilityServices.DisableReviewDBs(targetItems.Select(it=>it.ID).ToList());
        }

        public static void ConsolidateReviewDatabases(IEnumerable<ReviewDB> targetItems)
        {
            // Targets must share one DumpsterID: "A","A","B" gives two distinct values and throws,
            // while "A","A" passes.
            var dateRanges = targetItems.Select(it => it.DumpsterID).Distinct().ToList();

            if (dateRanges.Count != 1)
                throw new Exception("All selected databases must be in the same date range.");

            var targetIDs = targetItems.Where(it => it.DumpsterID == dateRanges[0]).Select(it=>it.ID).ToList();

            // Because every target has the same DumpsterID at this point, this count equals the
            // size of the selection.
            if (targetIDs.Count < 2)
                throw new Exception("At least 2 databases from the same date range must be selected.");

            if (!ConfirmReviewDbAction(targetItems, TS.Translate("Consolidate")))
                return;

            ClientContext.ClientSession.Services.UtilityServices.ConsolidateReviewDatabases(targetIDs);
        }

        public static void ReOrganiseReviewStore(IEnumerable<ReviewDB> targetItems)
        {
            // Confirmation is asked before the single-selection check, so the user may confirm and
            // then still get the exception below.
            if (!ConfirmReviewDbAction(targetItems, TS.Translate("Re Organise")))
                return;

            if (targetItems.Count() != 1 || string.IsNullOrWhiteSpace(targetItems.First().DumpsterID))
                throw new Exception("To Re-Organise a Review Store, select ONE active database it contains.");

            ClientContext.ClientSession.Services.UtilityServices.DefragReviewDumpster(targetItems.First().DumpsterID);
        }

        public static void ReProcessReviewDatabases(IEnumerable<ReviewDB> targetItems)
        {
            if (!targetItems.Any())
                return;

            // Sizes are summed as int for the record count shown in the prompt.
            int total = targetItems.Select(it => it.Size).Sum();

            // Placeholder {1} is the database count and {0:n0} the record total, so 1234567
            // records display with group separators, for example "1,234,567".
            if (DialogResult.OK != MessageBox.Show(TS.TranslateFS("Do you want to Re-Process {1} Review Databases containing {0:n0} Records?\r\n\r\nRe-Processing review allocates new categories to old review.  In some circumstances this can help report accuracy over old data.\r\n\r\nThis is a slow operation that cannot be cancelled.\r\nResults / progress can be found in the application server's diagnostic log.", total,targetItems.Count()),
                    TS.Translate("Action Confirmation"), MessageBoxButtons.OKCancel))
                return;

            // The wait form stays up for the duration of the blocking ReProcessReview call and is
            // closed when the scope is disposed.
            using(new WaitFormScope(TS.Translate( "Processing Review"), ""))
                    ClientContext.ClientSession.Services.UtilityServices.ReProcessReview(targetItems.Select(it => it.ID).ToList());
        }

        public static void SetReviewDbQuota(IEnumerable<ReviewDB> targetItems)
        {
            if (!ConfirmReviewDbAction(targetItems, null))
                return;

            // The input box is prefilled with the first target's quota; an empty or whitespace
            // answer cancels the change.
            string newValue = Microsoft.VisualBasic.Interaction.InputBox(TS.Translate("Enter the new quota"), TS.Translate("Quota"), targetItems.First().Quota.ToString());

            if (string.IsNullOrWhiteSpace(newValue))
                return;

            // Each database is reloaded by ID and saved separately; int.Parse throws on
            // non-numeric input before the first save.
            foreach(ReviewDB item in targetItems)
            {
                var source = ClientContext.ClientSession.DataServices.GetObjectById<ReviewDB>(item.ID);
                // The parse runs on every pass of the loop, so the same value is assigned to each
                // database.
                source.Quota = int.Parse(newValue);
                ClientContext.ClientSession.DataServices.SaveEntity(source);
            }
        }

        public static void DeleteReviewDatabases(IEnumerable<ReviewDB> targetItems)
        {
            if (!ConfirmReviewDbAction(targetItems, TS.Translate("DELETE")))
                return;

            foreach (ReviewDB item in targetItems)
            {
                // Each entity is deleted through its ORM identity, and the review view is
                // regenerated once, after all deletions.
                ClientContext.ClientSession.Services.DataServices.Delete(item.GetType(), IXLAVO.ORM.ORMUtilities.GetEntityIdentity(item));
            }

            ClientContext.ClientSession.Services.UtilityServices.RegenerateReviewView();
        }

        #endregion Review DB

        public static SiteDefaults GetSiteDefaults()
        {
            // Falls back to the highest visible site when no site has focus.
            var site = NavigationState.Instance.FocussedSite ?? ClientContext.ClientSession.Services.NavigationServices.RetrieveHighestVisibleSite();
            return ClientContext.ClientSession.GetSiteDefaults(site.ID);
        }

        /// <summary>
        /// Converts a 1-based column number to spreadsheet letters in bijective base 26; 0 or a
        /// negative number gives an empty string.
        /// </summary>
        public static string ToColumnName(int targetColumn)
        {
            int columnNumber = targetColumn;
            string columnName = string.Empty;
            while (columnNumber > 0)
            {
                // Subtracting 1 maps 1..26 to 0..25, so 26 becomes "Z" rather than carrying. Trace
                // for 28: modulo 1 gives 'B' and 28 becomes 1, then modulo 0 gives 'A', so the
                // result is "AB".
                int modulo = (columnNumber - 1) % 26;
                columnName = Convert.ToChar(65 + modulo) + columnName;
                columnNumber = (int) ((columnNumber - modulo) / 26);
            }

            return columnName;
        }

        public static void RestartCommunication(DBObject target)
        {
            // Targets that are not a CommunicationService are ignored without error.
            var communicationService = target as CommunicationService;
            if (communicationService != null)
                ClientContext.ClientSession.Services.UtilityServices.RestartCommunicationHandler(communicationService.ID);
        }

        #region Devices

        public static bool IsDeviceTypeAvailable(Type type)
        {
            // An abstract type with no derived types ends up false, since the result starts false
            // and the loop never runs.
            if (type.IsAbstract)
            {
                // consider the device active if it has sub types that are loaded
                bool result = false;
                var subTypes = ReflectionHelper.GetDerivedTypes(type);
                foreach (Type subType in subTypes)
                {
                    // The recursion descends until it reaches concrete types, which are checked by
                    // the integration and model tests below.
                    result |= IsDeviceTypeAvailable(subType);
                }
                return result;
            }

            if (IsIntegrationLoaded(type)) 
                return true;

            // A concrete type without a loaded integration still counts as available if it is an
            // IntegratedDevice with at least one stored model.
            bool hasDevices = typeof (IntegratedDevice).IsAssignableFrom(type)
                              && ClientContext.ClientSession.DataServices.GetModelsOfType(type).Count() > 0;

            return hasDevices;
        }

        public static bool IsIntegrationLoaded(Type type)
        {
            // An integrated device type counts as loaded only if its TypeIdAttribute holds an
            // IntegratedDeviceType whose integration the plugin manager reports as loaded;
            // otherwise it is false.
            if (typeof(IntegratedDevice).IsAssignableFrom(type)) // Handle IntegratedDevices that are not abstracts
            {
                var typeAttrib = AttributeHelper.GetFirstCustomAttribute<TypeIdAttribute>(type, true);
                if (typeAttrib?.Value is IntegratedDeviceType)
                {
                    var reqType = (IntegratedDeviceType)typeAttrib.Value;
                    return IntegrationManager.Instance.PluginsManager.IsRequiredIntegrationLoaded(reqType);
                }
                return false;
            }

            var attrib = AttributeHelper.GetFirstCustomAttribute<RequiredIntegrationAttribute>(type, true);
            if (attrib == null)
                return true; // quick exit path
            // Other types pass if either the required device type or the required integration ID
            // is loaded.
            return IntegrationManager.Instance.PluginsManager.IsRequiredIntegrationLoaded(attrib.RequiredIntegratedDeviceType) || IntegrationManager.Instance.PluginsManager.IsRequiredIntegrationLoaded(attrib.RequiredIntegrationId);
        }
        #endregion Devices

        /// <summary>
        /// Extension method that renders the SVG at the requested size; a null image gives null
        /// instead of throwing.
        /// </summary>
        public static Bitmap ToBitmap(this SvgImage image, Size size)
        {
            if (image == null)
            {
                return null;
            }
            var svgImage = new SvgBitmap(image);
            // The rendered image is passed to the Bitmap constructor, which draws it into a new
            // Bitmap object.
            return new Bitmap(svgImage.Render(size, null, DefaultBoolean.Default, DefaultBoolean.Default));
        }

        #region Schematics

        /// <summary>
        /// Returns true only when an existing presenter was upgraded and now reports the latest
        /// version. New presenters are stamped with the latest version, and presenters already at
        /// that version are left as they are; both cases return false.
        /// </summary>
        public static bool UpgradeSchematicVersion(SchematicBaseElementPresenter presenter)
        {
            const int latestVersion = 1;
            if (presenter.Version == latestVersion) return false;  // nothing to do

            if(presenter.IsNew())
            {
                presenter.Version = latestVersion;
                return false;
            }

            // Only versions below 1 are upgraded, so a version above latestVersion stays unchanged
            // and the method returns false.
            if (presenter.Version < 1) UpgradePresenterRulesToVersion1(presenter);

            return presenter.Version == latestVersion;
        }

        #endregion Schematics
    }

}
