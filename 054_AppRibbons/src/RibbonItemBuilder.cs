/*
 * Builds the application's extra ribbon buttons and the map of which groups each ribbon page
 * holds. GetExtraButtonSpecs starts from the base class's list and appends one spec per AddButton
 * call. Each spec carries a translated caption, a page, a group, an integer slot, one or two
 * images, an optional item style and a command or permission item that decides whether the user
 * may use it. Most click actions go through singletons such as ReviewDockingLayout.Instance and
 * ClientMetadataHolder.Instance, while the layout actions call into the MainForm given to the
 * constructor.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Schematics;
using Singletons;
using static App.Schematics.ImageResources;

namespace App.Ribbons
{
    public sealed class RibbonItemBuilder : RibbonBuilderBase
    {
        /// <summary>
        /// The layout commands below capture this form in their lambdas, so they act on the
        /// instance passed at construction rather than on ClientMetadataHolder.Instance.MainForm.
        /// </summary>
        readonly MainForm mainForm;
        public RibbonItemBuilder(MainForm mainForm) => this.mainForm = mainForm;
        /// <summary>
        /// Returns the base specs plus this builder's buttons; the integer argument gives each
        /// button a slot within its group, for example the View/Layout buttons use the distinct
        /// values 0 through 6.
        /// </summary>
        protected override List<RibbonBuilderBase.RibbonButtonSpec> GetExtraButtonSpecs()
        {
            // Each AddButton call adds a spec to d, and the same list is returned at the end, so
            // whatever the base class contributes stays in the result.
            var d = base.GetExtraButtonSpecs();
            // The same Connect New Controller button is added twice, here on Home/Controllers and
            // below on SystemSetup/Entities; both need EnrolControllers, so any change must be
            // made to both.
            base.AddButton(
                d,
                TS.Translate("Connect New Controller"),
                RibbonPages.Home,
                RibbonGroups.Controllers,
                0,
                DBEdit_Controller_Add,
                new PermissionCommand(c => c.EnrolControllers, () =>
                {
                    // ShowDialog blocks until the dialog closes, and the using block then disposes
                    // the form; the owner is the main form held by ClientMetadataHolder.
                    using (EnrolControllerForm form = new EnrolControllerForm())
                    {
                        form.ShowDialog(ClientMetadataHolder.Instance.MainForm);
                    }
                })
            );
            // Second copy of the enrol button, with the same permission and action as the Home
            // one.
            base.AddButton(
                d,
                TS.Translate("Connect New Controller"),
                RibbonPages.SystemSetup,
                RibbonGroups.Entities,
                0,
                DBEdit_Controller_Add,
                new PermissionCommand(c => c.EnrolControllers, () =>
                {
                    using (EnrolControllerForm form = new EnrolControllerForm())
                    {
                        form.ShowDialog(ClientMetadataHolder.Instance.MainForm);
                    }
                })
            );
            // Navigation appears on both Home/Windows and View/Windows; the _ => true predicate
            // lets every user use it, and Control.ModifierKeys is read at click time, so holding
            // Ctrl passes true to CreateNavigationPanel.
            base.AddButton(
                d,
                TS.Translate("Navigation"),
                RibbonPages.Home,
                RibbonGroups.Windows,
                0,
                DBEdit_NavigationTree,
                new PermissionCommand(_ => true, () => ReviewDockingLayout.Instance.CreateNavigationPanel(Control.ModifierKeys.HasFlag(Keys.Control)))
            );
            base.AddButton(
                d,
                TS.Translate("Navigation"),
                RibbonPages.View,
                RibbonGroups.Windows,
                0,
                DBEdit_NavigationTree,
                new PermissionCommand(_ => true, () => ReviewDockingLayout.Instance.CreateNavigationPanel(Control.ModifierKeys.HasFlag(Keys.Control)))
            );
            // Gated by CanSeeAudit and placed at slot 5 of Home/Windows; like the other panel
            // buttons, it passes the Ctrl state at click time.
            base.AddButton(
                d,
                TS.Translate("Global Audit"),
                RibbonPages.Home,
                RibbonGroups.Windows,
                5,
                DBEdit_GlobalAudit,
                new PermissionCommand(c => c.CanSeeAudit, () => ReviewDockingLayout.Instance.OpenAuditInvestigationPanel(Control.ModifierKeys.HasFlag(Keys.Control)))
            );
            // The trailing RibbonItemStyles.SmallWithText overrides the style that calls without
            // this argument get from the base class.
            base.AddButton(
                d,
                TS.Translate("Performance History"),
                RibbonPages.Administration,
                RibbonGroups.Diagnostics,
                6,
                DBEdit_ServerInstance,
                new PermissionCommand(c => c.CanAdministerServers, () => ReviewDockingLayout.Instance.OpenPerformanceHistoryPanel(Control.ModifierKeys.HasFlag(Keys.Control))),
                RibbonItemStyles.SmallWithText
            );
            // Shares the CanAdministerServers permission with Performance History and sits in the
            // next slot of Administration/Diagnostics.
            base.AddButton(
                d,
                TS.Translate("Recent System Changes"),
                RibbonPages.Administration,
                RibbonGroups.Diagnostics,
                7,
                DBEdit_SystemChanges,
                new PermissionCommand(c => c.CanAdministerServers, () => ReviewDockingLayout.Instance.OpenSystemChangesPanel(Control.ModifierKeys.HasFlag(Keys.Control))),
                RibbonItemStyles.SmallWithText
            );
            // Takes a FeatureOrListPermissionItem keyed by "Ghosts" and CanSeeBlankEntities
            // instead of a command, so no click action is supplied here.
            base.AddButton(
                d,
                TS.Translate("Blank Entities"),
                RibbonPages.SystemSetup,
                RibbonGroups.Entities,
                2,
                DBEdit_BlankEntity,
                new FeatureOrListPermissionItem("Ghosts", c => c.CanSeeBlankEntities)
            );
            // Opens the form modelessly with Show, owned by the docking layout's main form;
            // WinForms disposes a form shown this way when it closes.
            base.AddButton(
                d,
                TS.Translate("Send Action"),
                RibbonPages.Operations,
                RibbonGroups.SendAction,
                0,
                DBEdit_SendAction,
                new PermissionCommand(c => c.SendAction, () =>
                {
                    SendActionForm form = new SendActionForm();
                    form.Show(ReviewDockingLayout.Instance.MainForm);
                })
            );
            // The predicate ignores its argument and instead asks the current session whether the
            // user may view IntercomSystemDevice objects.
            base.AddButton(
                d,
                TS.Translate("Show Intercom Call Queue"),
                RibbonPages.Integrations,
                RibbonGroups.Intercom,
                1,
                DBEdit_IntercomCallQueue,
                new PermissionCommand(c => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(IntercomSystemDevice)).View, ActionHelpers.ShowIntercomCallQueue)
            );
            // The action is passed as a method group, so ActionHelpers.ShowCctvSettingsDialog runs
            // directly on click when CanManageLicenses allows it.
            base.AddButton(
                d,
                TS.Translate("License Manager"),
                RibbonPages.Administration,
                RibbonGroups.Licensing,
                0,
                DBEdit_LicenseManager,
                new PermissionCommand(c => c.CanManageLicenses, ActionHelpers.ShowCctvSettingsDialog)
            );
            // This overload takes two images, the 16x16 one followed by the 32x32 one, instead of
            // a single image.
            base.AddButton(
                d,
                TS.Translate("Firmware Update"),
                RibbonPages.Hardware,
                RibbonGroups.Firmware,
                1,
                DBEdit_UpdateFirmware_16x16,
                DBEdit_UpdateFirmware_32x32,
                new PermissionCommand(c => c.UpgradeControllerFirmware, ActionHelpers.ShowCctvMonitorWindow)
            );
            // The cast gives the null a type, which fixes which AddIntegratedDevice overload is
            // called with no site.
            base.AddButton(
                d,
                TS.Translate("New Integrated Device..."),
                RibbonPages.Integrations,
                RibbonGroups.IntegratedDevices,
                0,
                DBEdit_NewIntegratedDevice,
                new PermissionCommand(c => c.CanEnrolCCTVDevice, () => ActionHelpers.AddIntegratedDevice((SiteKeyword)null))
            );
            // EntityTransfer.ImportAnyFile is passed as the action, gated by CanImportData.
            base.AddButton(
                d,
                TS.Translate("Import Data"),
                RibbonPages.Administration,
                RibbonGroups.Import,
                1,
                DBEdit_ImportData,
                new PermissionCommand(c => c.CanImportData, EntityTransfer.ImportAnyFile)
            );
            // The Actions window uses the SendAction permission, so a user who may send actions
            // can also open this panel.
            base.AddButton(
                d,
                TS.Translate("Actions"),
                RibbonPages.View,
                RibbonGroups.Windows,
                1,
                DBEdit_Actions_Window,
                new PermissionCommand(c => c.SendAction, () => ReviewDockingLayout.Instance.OpenActionPanel(Control.ModifierKeys.HasFlag(Keys.Control)))
            );
            // The same cancel image is passed for both the small and the large image.
            base.AddButton(
                d,
                TS.Translate("Factory Reset Layout"),
                RibbonPages.View,
                RibbonGroups.Layout,
                6,
                DBEdit_Confirm_Cancel_32x32,
                DBEdit_Confirm_Cancel_32x32,
                new PermissionCommand(c => c.CanFactoryResetLayout, () => mainForm.ResetLayout()),
                RibbonItemStyles.SmallWithText
            );
            // Always permitted; it reapplies the layout returned by
            // ClientMetadataHolder.Instance.GetLayout(), passing true as the second argument.
            base.AddButton(
                d,
                TS.Translate("Restore Layout"),
                RibbonPages.View,
                RibbonGroups.Layout,
                3,
                DBEdit_Layout_Restore,
                new PermissionCommand(_ => true, () => mainForm.ApplyLayout(ClientMetadataHolder.Instance.GetLayout(), true))
            );
            // Gated only by the CanUsePersonalLayouts feature permission.
            base.AddButton(
                d,
                TS.Translate("Personal Layouts"),
                RibbonPages.View,
                RibbonGroups.Layout,
                0,
                DBEdit_Layout_Personal,
                new PermissionCommand(c => c.CanUsePersonalLayouts, () => mainForm.ShowPersonalLayouts())
            );
            // ConditionalCommand takes a predicate with no feature argument, which reads
            // ClientSession.Current itself; a user with Delete but not Edit on SystemLayout still
            // gets this button.
            base.AddButton(
                d,
                TS.Translate("System Layouts"),
                RibbonPages.View,
                RibbonGroups.Layout,
                1,
                DBEdit_Layout_System,
                new ConditionalCommand(() => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Edit || ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Delete, () => mainForm.ShowSystemLayouts())
            );
            // Enabled if the user may edit SystemLayout or has CanUsePersonalLayouts; for example,
            // a user with only personal layouts can still open the designer.
            base.AddButton(
                d,
                TS.Translate("Update Existing"),
                RibbonPages.View,
                RibbonGroups.Layout,
                5,
                DBEdit_Layout_Save,
                new ConditionalCommand(() => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Edit || ClientSession.Current.Permissions.IsFeaturePermitted(c => c.CanUsePersonalLayouts), () => mainForm.OpenLayoutDesigner()),
                RibbonItemStyles.SmallWithText
            );
            // Same pattern as Update Existing, but it checks Create rather than Edit on
            // SystemLayout, and it opens the layout viewer.
            base.AddButton(
                d,
                TS.Translate("Save As New"),
                RibbonPages.View,
                RibbonGroups.Layout,
                4,
                DBEdit_SaveAs_16x16,
                DBEdit_SaveAs_32x32,
                new ConditionalCommand(() => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Create || ClientSession.Current.Permissions.IsFeaturePermitted(c => c.CanUsePersonalLayouts), () => mainForm.OpenLayoutViewer()),
                RibbonItemStyles.SmallWithText
            );
            // Loading a stored layout needs CanSwitchDockLayouts, which is separate from the
            // permissions that allow saving or editing layouts.
            base.AddButton(
                d,
                TS.Translate("Load"),
                RibbonPages.View,
                RibbonGroups.Layout,
                2,
                DBEdit_Layout_Load,
                new PermissionCommand(c => c.CanSwitchDockLayouts, () => mainForm.LoadLayoutFromDatabase())
            );
            // Opens system settings through the main form and shares CanAdministerServers with the
            // diagnostics buttons.
            base.AddButton(
                d,
                TS.Translate("System Settings..."),
                RibbonPages.SystemSetup,
                RibbonGroups.Settings,
                0,
                DBEdit_SystemSettings,
                new PermissionCommand(c => c.CanAdministerServers, () => mainForm.OpenSystemSettings())
            );
            // The predicate ignores its argument and defers to
            // ActionHelpers.CanViewAnySystemWarning.
            base.AddButton(
                d,
                TS.Translate("System Warnings"),
                RibbonPages.Administration,
                RibbonGroups.Warnings,
                0,
                DBEdit_Warning,
                new PermissionCommand(c => ActionHelpers.CanViewAnySystemWarning(), () => ReviewDockingLayout.Instance.OpenSystemWarningPanel(Control.ModifierKeys.HasFlag(Keys.Control)))
            );
            // A null category is passed to CreateReviewPanel here, which is the same call the
            // combined Home Review button makes.
            base.AddButton(
                d,
                TS.Translate("All Review"),
                RibbonPages.View,
                RibbonGroups.Review,
                4,
                DBEdit_Review_All,
                new PermissionCommand(c => c.CanSeeAllReview, () => ReviewDockingLayout.Instance.CreateReviewPanel(false, null, null)),
                RibbonItemStyles.SmallWithText
            );
            // Visible when the user has CanSeeAllReview and either PermittedReviewTransitions is
            // null or it contains at least one transition of the Access category; an empty but
            // non-null list makes Any return false and hides the button, so null and empty behave
            // differently.
            base.AddButton(
                d,
                TS.Translate("Access Review"),
                RibbonPages.View,
                RibbonGroups.Review,
                0,
                DBEdit_Review_Access,
                new PermissionCommand(c => c.CanSeeAllReview && (c.PermittedReviewTransitions == null || c.PermittedReviewTransitions.Any(t => TransitionMetadataOracle.GetTransitionsFromCategory(Categories.Access).Contains(t))), () => ReviewDockingLayout.Instance.CreateReviewPanel(false, Categories.Access, null))
            );
            // Same predicate as Access Review but for the Intruder category; the four category
            // review buttons must be kept in step.
            base.AddButton(
                d,
                TS.Translate("Intruder Review"),
                RibbonPages.View,
                RibbonGroups.Review,
                1,
                DBEdit_Review_Intruder,
                new PermissionCommand(c => c.CanSeeAllReview && (c.PermittedReviewTransitions == null || c.PermittedReviewTransitions.Any(t => TransitionMetadataOracle.GetTransitionsFromCategory(Categories.Intruder).Contains(t))), () => ReviewDockingLayout.Instance.CreateReviewPanel(false, Categories.Intruder, null))
            );
            // Same category check, applied to Software, with the small style.
            base.AddButton(
                d,
                TS.Translate("Software Review"),
                RibbonPages.View,
                RibbonGroups.Review,
                2,
                DBEdit_Review_Software,
                new PermissionCommand(c => c.CanSeeAllReview && (c.PermittedReviewTransitions == null || c.PermittedReviewTransitions.Any(t => TransitionMetadataOracle.GetTransitionsFromCategory(Categories.Software).Contains(t))), () => ReviewDockingLayout.Instance.CreateReviewPanel(false, Categories.Software, null)),
                RibbonItemStyles.SmallWithText
            );
            // Same category check, applied to Integrations; slots 0 to 3 go to the category
            // buttons and slot 4 goes to All Review.
            base.AddButton(
                d,
                TS.Translate("Integrations Review"),
                RibbonPages.View,
                RibbonGroups.Review,
                3,
                DBEdit_Review_Integration,
                new PermissionCommand(c => c.CanSeeAllReview && (c.PermittedReviewTransitions == null || c.PermittedReviewTransitions.Any(t => TransitionMetadataOracle.GetTransitionsFromCategory(Categories.Integrations).Contains(t))), () => ReviewDockingLayout.Instance.CreateReviewPanel(false, Categories.Integrations, null)),
                RibbonItemStyles.SmallWithText
            );
            // The flag is read each time the specs are built; when it is on, Home/Windows gets one
            // Review button, and otherwise it gets the Access and Intruder buttons at slots 1 and
            // 2. Software and Integrations review never appear on Home.
            if (FeatureFlags.IsCombinedReviewEnabled())
            {
                // Uses the All Review image and the plain CanSeeAllReview permission, opening the
                // review panel with no category filter.
                base.AddButton(
                    d,
                    TS.Translate("Review"),
                    RibbonPages.Home,
                    RibbonGroups.Windows,
                    0,
                    DBEdit_Review_All,
                    new PermissionCommand(c => c.CanSeeAllReview, () => ReviewDockingLayout.Instance.CreateReviewPanel(false, null, null))
                );
            }
            else
            {
                // Repeats the View/Review Access button's predicate and action on the Home page.
                base.AddButton(
                    d,
                    TS.Translate("Access Review"),
                    RibbonPages.Home,
                    RibbonGroups.Windows,
                    1,
                    DBEdit_Review_Access,
                    new PermissionCommand(c => c.CanSeeAllReview && (c.PermittedReviewTransitions == null || c.PermittedReviewTransitions.Any(t => TransitionMetadataOracle.GetTransitionsFromCategory(Categories.Access).Contains(t))), () => ReviewDockingLayout.Instance.CreateReviewPanel(false, Categories.Access, null))
                );
                // Repeats the View/Review Intruder predicate and action on the Home page, at slot
                // 2.
                base.AddButton(
                    d,
                    TS.Translate("Intruder Review"),
                    RibbonPages.Home,
                    RibbonGroups.Windows,
                    2,
                    DBEdit_Review_Intruder,
                    new PermissionCommand(c => c.CanSeeAllReview && (c.PermittedReviewTransitions == null || c.PermittedReviewTransitions.Any(t => TransitionMetadataOracle.GetTransitionsFromCategory(Categories.Intruder).Contains(t))), () => ReviewDockingLayout.Instance.CreateReviewPanel(false, Categories.Intruder, null))
                );
            }
            // Returns the base specs followed by the additions, in the order they were added.
            return d;
        }
        /// <summary>
        /// The expression body builds a new dictionary on every read, so a caller that changes the
        /// result does not affect later reads. Eleven pages are listed, and groups such as New,
        /// Edit, Find, Windows and Export appear under more than one page. Each page/group pair
        /// used by the buttons above, such as Home/Controllers or View/Layout, appears here.
        /// </summary>
        public override Dictionary<RibbonPages, List<RibbonGroups>> PageGroupMap => new Dictionary<RibbonPages, List<RibbonGroups>>()
        {
            [RibbonPages.Home] = new List<RibbonGroups>() { RibbonGroups.Controllers, RibbonGroups.New, RibbonGroups.Edit, RibbonGroups.Find, RibbonGroups.Windows },
            [RibbonPages.Users] = new List<RibbonGroups>() { RibbonGroups.Edit, RibbonGroups.New, RibbonGroups.UserTools, RibbonGroups.Export },
            [RibbonPages.Doors] = new List<RibbonGroups>() { RibbonGroups.New, RibbonGroups.Edit, RibbonGroups.DoorTools, RibbonGroups.Export },
            [RibbonPages.Reports] = new List<RibbonGroups>() { RibbonGroups.Reports },
            [RibbonPages.Operations] = new List<RibbonGroups>() { RibbonGroups.New, RibbonGroups.SendAction, RibbonGroups.ControlOptions, RibbonGroups.ControlTools },
            [RibbonPages.Hardware] = new List<RibbonGroups>() { RibbonGroups.Firmware, RibbonGroups.Modules, RibbonGroups.Inputs, RibbonGroups.Outputs, RibbonGroups.Readers, RibbonGroups.HardwareTools },
            [RibbonPages.SystemSetup] = new List<RibbonGroups>() { RibbonGroups.Settings, RibbonGroups.Entities, RibbonGroups.Find, RibbonGroups.SystemTools },
            [RibbonPages.Integrations] = new List<RibbonGroups>() { RibbonGroups.IntegratedDevices, RibbonGroups.Cameras, RibbonGroups.Intercom, RibbonGroups.IntegrationSettings, RibbonGroups.IntegrationTools, RibbonGroups.IntegrationStatus, RibbonGroups.ThirdParty },
            [RibbonPages.Tools] = new List<RibbonGroups>() { RibbonGroups.Utilities, RibbonGroups.Scripts, RibbonGroups.Macros, RibbonGroups.Reporting },
            [RibbonPages.Administration] = new List<RibbonGroups>() { RibbonGroups.Servers, RibbonGroups.Database, RibbonGroups.Import, RibbonGroups.Licensing, RibbonGroups.Warnings, RibbonGroups.Diagnostics, RibbonGroups.Maintenance },
            [RibbonPages.View] = new List<RibbonGroups>() { RibbonGroups.Review, RibbonGroups.Windows, RibbonGroups.Layout, RibbonGroups.Help }
        };
    }
}
