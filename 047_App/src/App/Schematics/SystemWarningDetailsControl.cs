/*
 * Shows the details of one selected system warning and offers at most one resolution action for
 * it. SetWarning is the entry point: with null it shows only the 'select a single warning' prompt,
 * otherwise it stores the warning in WarningID and fills the category, type, time, suppression,
 * sync-error, details and resolution labels. GetHint and GetButtonText both switch on
 * WarningID.WarningType to pick the advice text and the button caption, and SetWarning hides each
 * layout item whose text comes back blank. btnResolution_Click switches on the same type to open
 * an editor, list panel or dialog, so SetWarning must have stored a warning before any of those
 * three methods runs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace App.Schematics
{
    public partial class SystemWarningDetailsControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Builds the label and layout tree through InitializeComponent; until SetWarning is called
        /// the labels keep their placeholder captions and WarningID stays null.
        /// </summary>
        public SystemWarningDetailsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the single selected warning, or null when there is none to show. The null path
        /// returns before touching any label or WarningID, so the previous warning's text stays in
        /// the controls, inside the hidden details group with the button.
        /// </summary>
        public void SetWarning(SystemWarning warning)
        {
            // The prompt item and the details group get opposite visibilities, so exactly one
            // shows: null gives the prompt Always and the group Never, and a warning gives the
            // reverse.
            layoutItemMultipleWarningsSelected.Visibility = warning == null ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutGroupWarningDetails.Visibility = warning != null ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            if (warning == null)
            { //none selected.
                return;
            }
            // Placed after the null return so the null path never starts an update with no
            // matching EndUpdate; the many visibility and text changes below are batched into one
            // relayout.
            layoutControl1.BeginUpdate();

            // Set before anything else runs because GetHint, GetButtonText and a later button
            // click all read the warning from this field rather than taking it as a parameter.
            WarningID = warning;

            // Category and Type
            this.lblCategory.Text = warning.WarningCategory.Description();
            this.lblType.Text = warning.WarningType.Description();
            this.lblWarningTime.Text = warning.CreationDate.ToString();

            // All three suppression rows need IsSuppressed; By and Notes also need a value, so a
            // suppressed warning with no SuppressedBy and empty notes shows only the Suppressed
            // Until row, and an unsuppressed one shows none.
            layoutItemSuppressedUntil.Visibility = warning.IsSuppressed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutItemSuppressedBy.Visibility = warning.IsSuppressed && warning.SuppressedBy != null ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutItemSuppressionNotes.Visibility = warning.IsSuppressed && !String.IsNullOrEmpty(warning.SuppressionNotes) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // The labels are filled even when their rows are hidden; the null-coalescing keeps a
            // missing suppressor or note from being written to Text as null.
            this.lblSuppressedUntil.Text = warning.SuppressedUntil.ToString();
            this.lblSuppressedBy.Text = warning.SuppressedBy?.Name ?? "";
            this.lblSuppressionNotes.Text = warning.SuppressionNotes ?? "";

            // Only hardware and integration warnings carry a sync error; HardwareWarning is tested
            // first, and any other subtype keeps ErrorType.None.
            var errorType = ErrorType.None;
            var hWarning = warning as HardwareWarning;
            if (hWarning != null)
            {
                errorType = hWarning.SyncError;
            }
            else
            {
                var iwarning = warning as IntegrationWarning;
                if (iwarning != null)
                    errorType = iwarning.SyncError;
            }

            // Unlike the rows above, this one is hidden on a value: ErrorType.None hides it, and
            // any other error shows it.
            layoutItemSyncError.Visibility = errorType == ErrorType.None ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            // The description is written even for None, where the row is hidden anyway.
            this.lblSyncError.Text = errorType.Description();

            // Resolved only now because GetHint reads the type, source, priority and affected
            // entity from WarningID, which was just assigned.
            var hint = GetHint();

            // Rebuilt from scratch each call; each non-blank part gets its own line, e.g. Text
            // "Drive low" and Details "5% left" give "Drive low\r\n5% left\r\n". With both blank
            // the label is empty but the Details row, which is never hidden here, still shows.
            this.lblDetails.Text = "";
            if (!String.IsNullOrWhiteSpace(warning.Text))
            {
                this.lblDetails.Text += warning.Text + "\r\n";
            }
            if (!String.IsNullOrWhiteSpace(warning.Details))
            {
                this.lblDetails.Text += warning.Details + "\r\n";
            }

            // Cleared first so a blank hint cannot leave the previous warning's resolution text
            // behind.
            this.lblResolution.Text = "";
            if (!String.IsNullOrWhiteSpace(hint))
            {
                this.lblResolution.Text = hint;
            }

            // The Resolution row uses the same blank test as the assignment above, so it shows
            // exactly when the label received a hint.
            layoutItemResolution.Visibility = !String.IsNullOrWhiteSpace(hint) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // A blank caption hides the button row and leaves btnResolution.Text as it was; the
            // click handler never reads the caption, only WarningID.WarningType.
            var buttonText = GetButtonText();
            layoutItemResolutionButton.Visibility = !String.IsNullOrWhiteSpace(buttonText) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            if (!String.IsNullOrWhiteSpace(buttonText))
            {
                btnResolution.Text = buttonText;
            }

            // Ends the update begun above so the layout applies all the visibility changes in one
            // pass.
            layoutControl1.EndUpdate();
        }

        /// <summary>
        /// Maps WarningID.WarningType to translated advice for the Resolution row. Every listed
        /// case returns, so the Information-priority fallback below only applies to types with no
        /// case; any other unlisted type yields an empty string, which SetWarning treats as no hint
        /// and hides the row.
        /// </summary>
        String GetHint()
        {
            switch (WarningID.WarningType)
            {
                case WarningType.Discovery:
                    return TS.Translate("Ensure this server has been started and is able to communicate with the remaining servers.\r\nIf this server is not being used, it may be deleted from the Server Instances list to resolve this warning.");
                case WarningType.ReviewDB:
                    return TS.Translate("If not resolved, this can prevent future Review from being saved.\r\nFor managed systems, ensure Review databases for upcoming quarter have been created.\r\nSee the Review DB list for detected Review Databases.");
                case WarningType.Free:
                    // TranslateFS fills the {0} placeholder with WarningID.Source, the value the
                    // message presents as the drive name.
                    return TS.TranslateFS("Clean up the {0} drive to prevent possible issues running Integriti.", WarningID.Source);
                case WarningType.Performance:
                    return TS.Translate("Ensure sufficient system resources are available for the Integriti services.\r\nWhere resources are being used by the Integriti services, ensure no resource intensive tasks are running on the service (Reports, Alerts, Scheduled Tasks, etc.).\r\nAdditional system resources may be required if warning persists.\r\nSee the Performance History for further details on server performance.");
                case WarningType.SqlSettings:
                    return TS.Translate("Resolve SQL configuration to ensure optimal performance.");
                case WarningType.Version:
                    return TS.Translate("Update to required version to ensure all functionality works as expected.");
                case WarningType.UnsecuredLogin:
                    return TS.Translate("Change credentials from system defaults to improve system security.");
                case WarningType.PasswordPolicy:
                    return TS.Translate("Ensure a Security Policy is enforced for all Operators to ensure all passwords are sufficiently secure.");
                case WarningType.OperatorTypeRequired:
                    return TS.Translate("Ensure all Operators are configured with an Operator Type to ensure Operator permissions are explicitly specified.");
                case WarningType.CommHanderConfigWarning:
                    return TS.Translate("Ensure security options are fully configured for Communication Handlers to help prevent unauthorised access to the system. See Details for specifics.");
                case WarningType.ControllerFirmwareNotPackaged:
                    return TS.Translate("Ensure the packaged Controller Firmware version is installed on all Controllers to avoid potential compatibility issues.");
                case WarningType.ModuleFirmwareOld:
                    return TS.Translate("Ensure all Modules are on the latest packaged Module Firmware to avoid potential compatibility issues.");
                case WarningType.ControllerFirmwareGreaterThanPackaged:
                    return TS.Translate("Downgrade Controller Firmware to the packaged firmware version to avoid potential compatibility issues.");
                case WarningType.HardwareAbout:
                case WarningType.HardwareSynchronisation:
                    // Both hardware types defer to the sync-error overload; if the warning is not
                    // a HardwareWarning the as-cast gives null, the ?? supplies ErrorType.None,
                    // and the overload returns an empty hint.
                    return GetHint((WarningID as HardwareWarning)?.SyncError ?? ErrorType.None);
                case WarningType.HardwareCommunication:
                case WarningType.HardwarePower:
                    return TS.Translate("Check the module to ensure it has power.\r\nIf it doesn't have power, resolve the power issue. If it does, check the LAN connection between the module and the Controller.\r\nThe LAN Modules list can be used to view the live state of the module to aid in resolving the issue.");
                case WarningType.HardwareBatteryError:
                    return TS.Translate("Check the connected battery for potential issues.\r\nThe LAN Modules list can be used to view the live state of the battery to aid in resolving the issue.");
                case WarningType.HardwareComponentError:
                    return TS.Translate("Resolve the issue with the module to resolve this warning.\r\nWhere the reported issue shouldn't be monitored (e.g. a cabinet tamper that isn't wired or a power issue on a module that isn't externally powered) the problem is due to configuration.\r\nEdit the module to disable monitoring of the reported component.");
                case WarningType.License_NotEnoughControllers:
                    return TS.Translate("Contact your DorteVio distributor to arrange additional licenses.\r\nThe License Manager can be used to view current Controller license limits.");
                case WarningType.Level5UserExpansionNotEnabled:
                    return TS.Translate("Ensure Level 5 User Expansion kit is correctly connected to the Controller, and configured correctly.\r\nIf a Level 5 User Expansion kit is not being used, the 'Level 5 User Expansion Enabled' property can be disabled in the Control Module settings.");
                case WarningType.PartitionedNotSupported:
                    return TS.Translate("Update the Controller to the latest packaged Controller firmware to allow Partitions to be configured.");
                case WarningType.IntegrationMonitorWarning:
                    return TS.Translate("Ensure the 3rd party system is online and correctly configured for external connections.\r\nIf it is not, resolve the issues in the 3rd party system. If it is, check the Integrated Device configuration to all settings are correctly configured.");
                case WarningType.IntegrationSynchronisation:
                    // Same delegation for integration warnings, reading
                    // IntegrationWarning.SyncError instead.
                    return GetHint((WarningID as IntegrationWarning)?.SyncError ?? ErrorType.None);
                case WarningType.License_Service:
                    return TS.Translate("Speak to your DorteVio distributor to arrange the required license/s.\r\nThe license Manager can be used to view current Software licenses.");
                case WarningType.Authentication_ExternalAuthenticationMissing:
                    return TS.Translate("Configure an OAuth External Authentication Provider in System Settings, then update the Operator to use the new provider. The Operator can then log in via the external provider rather than by entering their username and password into Integriti.");
            }
            // Reached only by types with no case above; this hint pairs with the Acknowledge
            // caption from GetButtonText and the acknowledge branch of the click handler.
            if (WarningID.Priority == WarningPriority.Information)
            {
                return TS.Translate("Use the 'Acknowledge' button below to clear this Warning.");
            }
            return "";
        }

        /// <summary>
        /// Maps a sync error to advice. ModuleUnsupported returns an empty string directly, and any
        /// value not listed, including ErrorType.None, falls through to the empty string at the
        /// end.
        /// </summary>
        String GetHint(ErrorType type)
        {
            switch (type)
            {
                case ErrorType.ModuleUnsupported:
                    return "";
                case ErrorType.ControllerLicenseInsufficient:
                    return TS.Translate("Speak to your DorteVio distributor to arrange the required license/s for additional doors.");
                case ErrorType.ItemListTooLong:
                    // Still reads WarningID rather than a parameter, so this overload also depends
                    // on SetWarning having stored the warning first.
                    return TS.TranslateFS("Reduce the number of items associated with '{0}' to allow synchronisation to proceed.", WarningID.AffectedEntity);
                case ErrorType.RTEToBig:
                    return TS.Translate("Additional hardware may be required to synchronise entities beyond the maximum allowed for the module.");
                case ErrorType.ParentModuleDefinitionLimit:
                    return TS.Translate("");
                case ErrorType.RecipientPrivilegeInvalid:
                    return TS.Translate("Ensure all Modules are on the latest packaged Firmware to avoid potential compatibility issues.");
                case ErrorType.PermissionNotFound:
                    return TS.Translate("Adjust Permission configuration to ensure compatibility.");
                case ErrorType.InstructionInvalid:
                    return TS.Translate("");
                case ErrorType.ScheduleInvalid:
                    return TS.Translate("Ensure entity is configured correctly.");
                case ErrorType.DayNotFound:
                    return TS.Translate("Ensure entity is configured correctly.");
                case ErrorType.HolidayNotFound:
                    return TS.Translate("Ensure entity is configured correctly.");
                case ErrorType.DefinitionMissing:
                    return TS.Translate("Ensure all Modules are on the latest packaged Firmware to avoid potential compatibility issues.");
                case ErrorType.FeatureNotSupported:
                    return TS.Translate("Ensure all Modules are on the latest packaged Firmware to avoid potential compatibility issues.");
                case ErrorType.OutOfRange:
                    return TS.Translate("Ensure all Modules are on the latest packaged Firmware to avoid potential compatibility issues.");
                case ErrorType.MaxLimitReached:
                    return TS.Translate("Ensure all Modules are on the latest packaged Firmware to avoid potential compatibility issues.");
                case ErrorType.License_InsufficientUsers:
                    return TS.Translate("Speak to your DorteVio distributor to arrange the required license/s for additional users.");
                case ErrorType.InconsistentDefinitions:
                    return TS.Translate("");
            }
            return "";
        }

        /// <summary>
        /// Returns the caption for btnResolution, or an empty string to hide the button. Captions
        /// are gated either on the session's permissions (View on ServerInstance, server
        /// administration, firmware upgrade, licence management) or on the warning naming a target
        /// entity, so one warning type can show a button for one operator and none for another. As
        /// in GetHint, every listed case returns and only unlisted types reach the Information
        /// check.
        /// </summary>
        private String GetButtonText()
        {
            switch (WarningID.WarningType)
            {
                case WarningType.Discovery:
                    // TypePermissionsSummary.ForType checks the View right on ServerInstance, the
                    // same type whose list panel the click opens for Discovery.
                    if (ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(ServerInstance)).View)
                        return IXLAVO.Util.TS.Translate("Show Server Instances");
                    return "";
                case WarningType.ReviewDB:
                    if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.CanAdministerServers))
                        return IXLAVO.Util.TS.Translate("Show Current Review Databases");
                    return "";
                case WarningType.Free:
                    return "";
                case WarningType.Performance:
                    if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.CanAdministerServers))
                        return IXLAVO.Util.TS.Translate("Show System Performance History");
                    return "";
                case WarningType.SqlSettings:
                    return "";
                case WarningType.Version:
                    return "";
                case WarningType.UnsecuredLogin:
                case WarningType.Authentication_ExternalAuthenticationMissing:
                    // AffectedEntity takes precedence over the security warning's
                    // AffectedOperator; the cast only runs after the is check passes, so a
                    // non-security warning with no entity gets no button.
                    if (WarningID.AffectedEntity != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", WarningID.AffectedEntity);
                    if (WarningID is SystemSecurityWarning && ((SystemSecurityWarning)WarningID).AffectedOperator != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", ((SystemSecurityWarning)WarningID).AffectedOperator);
                    return "";
                case WarningType.PasswordPolicy:
                    return "";
                case WarningType.OperatorTypeRequired:
                    if (WarningID is SystemSecurityWarning && ((SystemSecurityWarning)WarningID).AffectedOperator != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", ((SystemSecurityWarning)WarningID).AffectedOperator);
                    return "";
                case WarningType.CommHanderConfigWarning:
                    if (WarningID is SystemSecurityWarning && ((SystemSecurityWarning)WarningID).AffectedCommunicationHandler != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", ((SystemSecurityWarning)WarningID).AffectedCommunicationHandler);
                    return "";
                case WarningType.ControllerFirmwareNotPackaged:
                    if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.UpgradeControllerFirmware))
                        return IXLAVO.Util.TS.Translate("Update Firmware");
                    return "";
                case WarningType.ModuleFirmwareOld:
                    if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.UpgradeControllerFirmware))
                        return IXLAVO.Util.TS.Translate("Update Firmware");
                    return "";
                case WarningType.ControllerFirmwareGreaterThanPackaged:
                    if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.UpgradeControllerFirmware))
                        return IXLAVO.Util.TS.Translate("Update Firmware");
                    return "";
                case WarningType.HardwareAbout:
                case WarningType.HardwareSynchronisation:
                    if (WarningID.AffectedEntity != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", WarningID.AffectedEntity);
                    return "";
                case WarningType.HardwareCommunication:
                case WarningType.HardwarePower:
                    // Shown with no permission or entity check, unlike most captions here.
                    return IXLAVO.Util.TS.Translate("Show LAN Modules");
                case WarningType.HardwareBatteryError:
                    return IXLAVO.Util.TS.Translate("Show LAN Modules");
                case WarningType.HardwareComponentError:
                    if (WarningID.AffectedEntity != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", WarningID.AffectedEntity);
                    return "";
                case WarningType.License_NotEnoughControllers:
                    if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.CanManageLicenses))
                        return IXLAVO.Util.TS.Translate("Show License Manager");
                    return "";
                case WarningType.Level5UserExpansionNotEnabled:
                    // Uses the HardwareWarning's Controller rather than AffectedEntity as the edit
                    // target.
                    if (WarningID is HardwareWarning && ((HardwareWarning)WarningID).Controller != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", ((HardwareWarning)WarningID).Controller);
                    return "";
                case WarningType.PartitionedNotSupported:
                    if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.UpgradeControllerFirmware))
                        return IXLAVO.Util.TS.Translate("Update Firmware");
                    return "";
                case WarningType.IntegrationMonitorWarning:
                    if (WarningID is IntegrationWarning && ((IntegrationWarning)WarningID).AffectedDevice != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", ((IntegrationWarning)WarningID).AffectedDevice);
                    return "";
                case WarningType.IntegrationSynchronisation:
                    if (WarningID.AffectedEntity != null)
                        return IXLAVO.Util.TS.TranslateFS("Edit {0}", WarningID.AffectedEntity);
                    return "";
                case WarningType.License_Service:
                    if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(x => x.CanManageLicenses))
                        return IXLAVO.Util.TS.Translate("Show License Manager");
                    return "";
            }
            // Types without a case and with Information priority get an Acknowledge button; any
            // other priority gets no button.
            if (WarningID.Priority == WarningPriority.Information)
            {
                return IXLAVO.Util.TS.Translate("Acknowledge");
            }
            return "";
        }

        /// <summary>
        /// Runs the resolution action for the stored warning's type, via the Click subscription
        /// made in InitializeComponent. Entity edits go through
        /// ClientMetadataHolder.Instance.EditEntityItem with the target's type and ID, list views
        /// through OpenEntityListPanel; every such call passes false as its last argument. Types
        /// marked no action do nothing, and only types without a case reach the acknowledge branch.
        /// </summary>
        private void btnResolution_Click(object sender, EventArgs e)
        {
            switch (WarningID.WarningType)
            {
                case WarningType.Discovery:
                    ClientMetadataHolder.Instance.OpenEntityListPanel(typeof(ServerInstance), true, false);
                    break;
                case WarningType.ReviewDB:
                    ClientMetadataHolder.Instance.OpenEntityListPanel(typeof(ReviewDB), true, false);
                    break;
                case WarningType.Free:
                    //no action.
                    break;
                case WarningType.Performance:
                    ClientMetadataHolder.Instance.OpenPerformanceHistoryPanel(true);
                    break;
                case WarningType.SqlSettings:
                    //no action.
                    break;
                case WarningType.Version:
                    //no action.
                    break;
                case WarningType.UnsecuredLogin:
                    if (WarningID.AffectedEntity != null)
                        ClientMetadataHolder.Instance.EditEntityItem(WarningID.AffectedEntity.GetType(), WarningID.AffectedEntity.ID, false);
                    else if (WarningID is SystemSecurityWarning && ((SystemSecurityWarning)WarningID).AffectedOperator != null)
                        ClientMetadataHolder.Instance.EditEntityItem(typeof(Operator), ((SystemSecurityWarning)WarningID).AffectedOperator.ID, false);
                    break;
                case WarningType.PasswordPolicy:
                    //no action.
                    break;
                case WarningType.OperatorTypeRequired:
                case WarningType.Authentication_ExternalAuthenticationMissing:
                    // Opens the Operator editor for the security warning's AffectedOperator;
                    // nothing happens when the warning is not a SystemSecurityWarning or has no
                    // operator.
                    if (WarningID is SystemSecurityWarning && ((SystemSecurityWarning)WarningID).AffectedOperator != null)
                        ClientMetadataHolder.Instance.EditEntityItem(typeof(Operator), ((SystemSecurityWarning)WarningID).AffectedOperator.ID, false);
                    break;
                case WarningType.CommHanderConfigWarning:
                    if (WarningID is SystemSecurityWarning && ((SystemSecurityWarning)WarningID).AffectedCommunicationHandler != null)
                        ClientMetadataHolder.Instance.EditEntityItem(typeof(CommunicationService), ((SystemSecurityWarning)WarningID).AffectedCommunicationHandler.ID, false);
                    break;
                case WarningType.ControllerFirmwareNotPackaged:
                    ActionHelpers.ShowCctvMonitorWindow();
                    break;
                case WarningType.ModuleFirmwareOld:
                    ActionHelpers.ShowCctvMonitorWindow();
                    break;
                case WarningType.ControllerFirmwareGreaterThanPackaged:
                    ActionHelpers.ShowCctvMonitorWindow();
                    break;
                case WarningType.HardwareAbout:
                case WarningType.HardwareSynchronisation:
                    if (WarningID.AffectedEntity != null)
                        ClientMetadataHolder.Instance.EditEntityItem(WarningID.AffectedEntity.GetType(), WarningID.AffectedEntity.ID, false);
                    break;
                case WarningType.HardwareCommunication:
                case WarningType.HardwarePower:
                    // Opens the list panel for the affected entity's runtime type rather than an
                    // editor for the entity itself; with no entity the click does nothing.
                    if (WarningID.AffectedEntity != null)
                        ClientMetadataHolder.Instance.OpenEntityListPanel(WarningID.AffectedEntity.GetType(), true, false);
                    break;
                case WarningType.HardwareBatteryError:
                    if (WarningID.AffectedEntity != null)
                        ClientMetadataHolder.Instance.OpenEntityListPanel(WarningID.AffectedEntity.GetType(), true, false);
                    break;
                case WarningType.HardwareComponentError:
                    // Same edit path as the synchronisation types: the affected entity's runtime
                    // type and ID choose the editor.
                    if (WarningID.AffectedEntity != null)
                        ClientMetadataHolder.Instance.EditEntityItem(WarningID.AffectedEntity.GetType(), WarningID.AffectedEntity.ID, false);
                    break;
                case WarningType.License_NotEnoughControllers:
                    ActionHelpers.ShowCctvSettingsDialog();
                    break;
                case WarningType.Level5UserExpansionNotEnabled:
                    if (WarningID is HardwareWarning && ((HardwareWarning)WarningID).Controller != null)
                        ClientMetadataHolder.Instance.EditEntityItem(typeof(Controller), ((HardwareWarning)WarningID).Controller.ID, false);
                    break;
                case WarningType.PartitionedNotSupported:
                    ActionHelpers.ShowCctvMonitorWindow();
                    break;
                case WarningType.IntegrationMonitorWarning:
                    if (WarningID is IntegrationWarning && ((IntegrationWarning)WarningID).AffectedDevice != null)
                        ClientMetadataHolder.Instance.EditEntityItem(((IntegrationWarning)WarningID).AffectedDevice.GetType(), ((IntegrationWarning)WarningID).AffectedDevice.ID, false);
                    break;
                case WarningType.IntegrationSynchronisation:
                    if (WarningID.AffectedEntity != null)
                        ClientMetadataHolder.Instance.EditEntityItem(WarningID.AffectedEntity.GetType(), WarningID.AffectedEntity.ID, false);
                    break;
                case WarningType.License_Service:
                    ActionHelpers.ShowCctvSettingsDialog();
                    break;
                // Reached by every type without a case; only Information-priority warnings are
                // acknowledged, matching the Acknowledge caption, and other priorities do nothing.
                default:
                    if (WarningID.Priority == WarningPriority.Information)
                    {
                        // Passes the stored warning object itself to the session's data services
                        // for acknowledgement.
                        ClientContext.ClientSession.DataServices.OperatorAcknowledgeWarning(WarningID);
                    }
                    break;
            }
        }
    }
}
