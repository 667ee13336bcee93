/*
 * Runs context-menu actions on the current selection: building and flattening permission groups,
 * opening alarm-communication and list-contents reports, sending users their PINs, linking and
 * unlinking users and RTLS assets, and granting amnesty. Each public method takes the selected DB
 * objects and narrows them by type with OfType, skipping anything of another type. Results either
 * go into an entity editor for the operator to review, or are saved straight through
 * ClientContext.ClientSession.DataServices. The public FlattenPermissionGroup chooses between an
 * interactive single edit and a confirmed batch save, and hands the in-memory work to the private
 * overload. SendUserPins uses FormatPinMessage to render a custom template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {
        /// <summary>
        /// Collects the permission rows of every selected permission container into a new group,
        /// which is not saved here but opened in the entity editor.
        /// </summary>
        public static void AddPermissionsToNewGroup(IEnumerable<DBObject> selection)
        {
            var permissionContainers = selection.OfType<IPermissionContainer>().Cast<IPermissionContainer>().ToList();

            var permissions = permissionContainers.SelectMany(x => x.PermissionRows).ToList();

            // With no rows at all the action ends silently, before any name prompt.
            if (!permissions.Any())
                return;

            var groupName = TextEntryDialog.Prompt(TS.Translate("New Permission Group Name"), TS.Translate("Permission Group Name"), null);

            // A cancelled prompt or an empty name aborts, and no group is built.
            if (string.IsNullOrEmpty(groupName))
            {
                return;
            }

            // The site comes from the first Entity in the selection, so rows gathered from
            // containers on different sites all land in that one site's group.
            PermissionGroup newGroup = new PermissionGroup()
            {
                Site = selection.OfType<Entity>().First().Site,
                Name = groupName
            };

            foreach (var p in permissions)
            {
                PermissionGroupPermission newPerm = new PermissionGroupPermission();
                newPerm.CloneFrom(p);

                // Duplicates are matched on What.ID, and the first row seen wins. If two
                // containers both grant door 5, only the first container's row, with its settings,
                // is kept.
                if (newGroup.Permissions.Find(x => x.What.ID.Equals(newPerm.What.ID)) == null)
                {
                    newGroup.Permissions.Add(newPerm);
                }
            }

            ClientMetadataHolder.Instance.OpenEntityEditor(newGroup, true);
        }

        /// <summary>
        /// Flattens one level of nested permission groups in each selected group.
        /// </summary>
        public static void FlattenPermissionGroup(IEnumerable<DBObject> selection)
        {
            var selectedPGList = selection.OfType<PermissionGroup>().Cast<PermissionGroup>().ToList();

            if (!selectedPGList.Any())
            {
                MessageBox.Show(TS.TranslateFS("No Permission Groups selected"));
                return;
            }

            // A single group is flattened in memory and opened in the editor, so the operator can
            // review it before saving. Several groups are flattened and saved directly after one
            // confirmation.
            if (selectedPGList.Count == 1)
            {
                PermissionGroup selectedPG = selectedPGList.First();
                FlattenPermissionGroup(selectedPG);
                ClientMetadataHolder.Instance.OpenEntityEditor(selectedPG, true);
            }
            else
            {
                // Any answer other than Yes returns before any group is changed.
                if (DialogResult.Yes != MessageBox.Show(TS.TranslateFS("Proceeding will flatten 1 level of permissions for {0} selected permission groups.", selectedPGList.Count), TS.Translate("Confirm Flatten Permissions"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }

                foreach (var pg in selectedPGList)
                {
                    FlattenPermissionGroup(pg);
                    ClientContext.ClientSession.DataServices.SaveEntity(pg);
                }
            }
        }

        /// <summary>
        /// Replaces each permission whose target is a QPairGroup entity with that group's own rows.
        /// Groups nested inside those rows are copied as group permissions and not expanded, so
        /// each call removes exactly one level.
        /// </summary>
        private static void FlattenPermissionGroup(PermissionGroup groupWithPG)
        {
            //Find All the PGs
            var allPGPermissions = groupWithPG.Permissions.Where(x => x.What is Entity && ((Entity)x.What).IsA(EntityType.QPairGroup)).ToList();

            //Remove all the Permission Groups from the main list of permissions
            foreach (var pg in allPGPermissions)
            {
                // The group entries are removed before anything is added, so the duplicate check
                // below compares only against the direct permissions and rows already merged.
                groupWithPG.Permissions.Remove(pg);
            }

            //Apply all the permissions that were in the PGs to this grop
            foreach (var filterPermission in allPGPermissions.Select(x => (PermissionGroup)x.What).SelectMany(x => x.PermissionRows))
            {
                PermissionGroupPermission newPerm = new PermissionGroupPermission();
                // Direct permissions take precedence. If this group has door 5 directly plus group
                // G holding doors 5 and 6, the result is the direct door 5 and G's door 6, with G
                // removed.
                newPerm.CloneFrom(filterPermission);

                //Not adding duplicates
                if (groupWithPG.Permissions.Find(x => x.What.ID.Equals(newPerm.What.ID)) == null)
                {
                    groupWithPG.Permissions.Add(newPerm);
                }
            }
        }

        /// <summary>
        /// Shows the options dialog, then opens the alarm-communications report limited to the
        /// selected objects.
        /// </summary>
        public static void ShowAlarmCommsReport(IEnumerable<DBObject> selection)
        {
            // The options dialog is disposed when this block ends, but the report window is shown
            // modeless with the main form as owner, so it stays open.
            using (var frm = new CommissioningReportOptionsForm())
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                XtraReport selectedXR;

                // The CSV option switches to the extended layout, and the basic layout is used
                // otherwise.
                if (!frm.CsvOutput)
                {
                    selectedXR = new AlarmCommunicationsReport();
                }
                else
                {
                    selectedXR = new AlarmCommsReportExtended();
                }

                var selectedConfig = frm.Report;
                // The area filter is restricted to the identities of everything selected, whatever
                // its type.
                selectedConfig.AreaFilter =
                    Filter.Or(Filter.AnyOf("ID", selection.Select(x => x.GetIdentity()).ToList()));

                var selectedReportDefinition = new ReportDefinition()
                {
                    Configuration = selectedConfig
                };

                // Get the report to be printed
                var coreReport = ClientContext.ClientSession.Services.ReportingServices.CreateAlarmTransmissionReport(frm.Report);


                // Wrap Report as Wizard Report
                var wizardReport = new ReportForm(selectedReportDefinition, selectedXR, coreReport);

                // Display Report
                wizardReport.Show(ClientMetadataHolder.Instance.MainForm);
            }
        }

        /// <summary>
        /// Same flow as the alarm-communications report, but the selection IDs become the list
        /// filter of a list-contents report.
        /// </summary>
        public static void ShowListContentsReport(IEnumerable<DBObject> selection)
        {
            using (var frm = new ListContentsReportOptionsForm())
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                XtraReport selectedXR;

                if (!frm.CsvOutput)
                {
                    selectedXR = new ListContentsReportBasic();
                }
                else
                {
                    selectedXR = new ListContentsReportExtended();
                }

                var selectedConfig = frm.Report;
                selectedConfig.ListFilter = 					Filter.Or(Filter.AnyOf("ID", selection.Select(x => x.GetIdentity()).ToList()));

                var selectedReportDefinition = new ReportDefinition()
                {
                    Configuration = selectedConfig
                };

                // Get the report to be printed
                var coreReport = ClientContext.ClientSession.Services.ReportingServices.CreateListContentsReport(frm.Report);


                // Wrap Report as Wizard Report
                var wizardReport = new ReportForm(selectedReportDefinition, selectedXR, coreReport);

                // Display Report
                wizardReport.Show(ClientMetadataHolder.Instance.MainForm);
            }
        }

        /// <summary>
        /// Sends each selected user their PINs over the messaging channels enabled in system
        /// settings, and reports how many sends succeeded.
        /// </summary>
        public static void SendUserPins(IEnumerable<DBObject> selection)
        {
            if ((selection == null) || selection.Count() == 0) return;

            // The feature permission is checked before settings are loaded or any message is
            // built.
            if (!ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.CanSendPINs))
            {
                MessageBox.Show(TS.TranslateFS("Permission Required.  See your system administrator to be granted permission to perform this action"));
                return;
            }

            //Get System Settings
            var settings = ClientContext.ClientSession.DataServices.ListAll<SystemSettings>().First();

            //System Settings Check
            if (!settings.UserMessageViaEmail && !settings.UserMessageViaSMS)
            {
                MessageBox.Show(TS.TranslateFS("No Messages sent:\r\nEnable 'Send User Messages via Email' or 'Send User Messages via SMS' in the System Settings and try again."));
                return;
            }

            //Get All Of The Users
            IEnumerable<User> allUsers = selection.OfType<User>();

            // Counts every send that returned true, whether it went by email or SMS.
            int emailsSentCount = 0;

            foreach (var user in allUsers)
            {
                // This default text is also the fallback if the custom template fails to render.
                String noticationText = TS.TranslateFS("Attention {0}, \r\n\r\nThese are your PIN(s) for the security system:\r\n  Primary: {1}\r\n  Qualification: {2}", user.Name, user.SecurityPin, user.QualifyPin);

                //If there is a custom message, replace this
                if (settings != null && !String.IsNullOrWhiteSpace(settings.CustomSendPINToUsersMessage))
                {
                    // The custom template replaces the default text only when it has
                    // non-whitespace content.
                    noticationText = FormatPinMessage(user, settings.CustomSendPINToUsersMessage, noticationText);
                }

                if (ClientContext.ClientSession.Services.UtilityServices.SendMessageToUser(user, noticationText, TS.Translate("Security System PIN Notification"))) //Send PIN
                {
                    emailsSentCount++;
                }
            }

            // When zero sends succeeded, a checklist of likely configuration causes is shown
            // instead of a count.
            if (emailsSentCount == 0)
            {
                MessageBox.Show(TS.TranslateFS("No Messages sent.  Make sure that:\r\n\r\nThe Users you chose have a populated custom field of either Email or Phone Number\r\n\r\nYou have permission to see a correctly configured Communication Sender that is currently running"));
                return;
            }

            MessageBox.Show(TS.TranslateFS("PINs sent to {0} Users", emailsSentCount));
        }

        /// <summary>
        /// Detaches the user from every selected RTLS asset and saves each asset.
        /// </summary>
        public static void ClearRtlsAssetUsers(IEnumerable<DBObject> selection)
        {
            if (selection != null ? !selection.Any() : true)
                return;

            var assets = selection.OfType<RTLSAsset>();

            foreach (var asset in assets)
            {
                asset.User = null;
            }

            // The OfType query is enumerated again here. Every asset is cleared in memory before
            // the first save.
            foreach (var asset in assets) ClientContext.ClientSession.DataServices.SaveEntity(asset);
            
        }

        /// <summary>
        /// Finds every RTLS asset currently linked to any selected user, clears that link, and
        /// saves the asset.
        /// </summary>
        public static void ClearUserFromAssets(IEnumerable<DBObject> selection)
        {
            if (selection != null ? !selection.Any() : true)
                return;

            IEnumerable<User> users = selection.OfType<User>();

            // ToList is required. A deferred query would be re-run in the save loop after User was
            // set to null, match nothing, and save nothing.
            var assets = ClientContext.ClientSession.DataServices.ListAll<RTLSAsset>().Where(rA => users.Contains(rA.User)).ToList();

            foreach (var asset in assets)
            {
                asset.User = null;
            }

            foreach (var asset in assets) ClientContext.ClientSession.DataServices.SaveEntity(asset);
        }

        /// <summary>
        /// Asks for one user in a picker and assigns that user to every selected RTLS asset.
        /// </summary>
        public static void AssignUserToAssets(IEnumerable<DBObject> selection)
        {
            if (selection != null ? !selection.Any() : true)
                return;

            User selectedUser = FindEntityForm.SelectObject<User>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            // Cancelling the picker leaves all assets untouched.
            if (selectedUser == null)
            {
                return;
            }

            IEnumerable<RTLSAsset> selectionAssets = selection.OfType<RTLSAsset>();

            foreach (var asset in selectionAssets)
            {
                asset.User = selectedUser;
            }

            foreach (var asset in selectionAssets) ClientContext.ClientSession.DataServices.SaveEntity(asset);
        }

        /// <summary>
        /// The reverse of AssignUserToAssets: the selection is a single object, and the picker
        /// chooses the asset.
        /// </summary>
        public static void AssignUserToAsset(DBObject selection)
        {
            if (selection == null)
                return;

            RTLSAsset selectedAsset = FindEntityForm.SelectObject<RTLSAsset>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);

            if (selectedAsset == null)
                return;

            var newVal = selection as User;

            // If the selection is not a User, the asset keeps its current user but is still saved.
            if (newVal != null)
                selectedAsset.User = newVal;

            ClientContext.ClientSession.DataServices.SaveEntity(selectedAsset);
        }

        /// <summary>
        /// Grants amnesty to each selected user through one reused GrantAmnestyAction.
        /// </summary>
        public static void ApplyAmnestyToUsers(IEnumerable<DBObject> selection)
        {
            if (selection == null || selection.Count() == 0)            
                return;            

            if (!ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.AllowGrantAmnestyFromContextMenu))
            {
                MessageBox.Show(TS.TranslateFS("Permission Required.  See your system administrator to be granted permission to perform this action"));
                return;
            }

            GrantAmnestyAction amnestyAction = new GrantAmnestyAction()
            {
                OnAssert = ActionPredicate.ASSERT
            };

            foreach (var user in selection.OfType<User>())
            {
                amnestyAction.User = user;

                // The affected object is reset for each user, so a module set for the previous
                // user does not carry over.
                amnestyAction.SetAffectedObject(null);

                var state = user.State;
                if (state != null)
                {
                    // A target module is chosen only when the user's current state places them in
                    // an Area. Otherwise the action goes out with no affected object.
                    if (state.AreaOrLocation is Area area)
                    {
                        //not holding ctrl means amnesty applied to the main access control module for the area's site-controller
                        if(!(Control.ModifierKeys & Keys.Control).HasFlag(Keys.Control))
                        {
                            // The modifier keys are read for each user at the moment of sending.
                            // Holding Ctrl leaves the affected object null, and otherwise it is
                            // the controller's main control module for that area.
                            amnestyAction.SetAffectedObject(new ControlModule((Controller)area.Controller, (int)IXLAVO.Integriti.DbObjects.ModuleType.ControlModule));
                        }
                        
                    }
                }

                // Each user's action is raised separately, in selection order.
                ClientContext.ClientSession.Services.ControlContext.InvokeAction(amnestyAction, ActionEdgeType.OnAssertRaise);
            }


        }

        /// <summary>
        /// Gets the custom PIN message for a user
        /// </summary>
        private static string FormatPinMessage(User user, string customMessage, string fallback)
        {
            // The template can refer to the user and the current operator through this context.
            try
            {
                var context = new UserPinMessageContext()
                {
                    User = user,
                    Operator = ClientContext.ClientSession.CurrentOperator
                };

                FormatStringConverter converter = new FormatStringConverter(context, customMessage);
                return converter.GetValue();
            }
            catch (Exception)
            {
                // Any exception while building the context or converting the template yields the
                // default PIN text, so one bad template never stops a send.
                return fallback;
            }

        }
    }
}
