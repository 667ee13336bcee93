/*
 * Builds the main window's ribbon by adding buttons to the base builder's list and by mapping each
 * ribbon page to its groups. GetExtraButtonSpecs takes the list from the base class and appends
 * specs through AddButton. Each spec carries a caption, page, group, an integer, images and a
 * command object. The command pairs an availability predicate, which reads the current session's
 * permissions, with the action run on click. Layout actions go to the MainForm given at
 * construction, and the rest go to ClientMetadataHolder.Instance or ActionHelpers. PageGroupMap
 * builds a new dictionary on every read.
 */
using DevExpress.XtraBars.Ribbon;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Schematics;
using Singletons;

namespace Client
{
    /// <summary>
    /// Sealed ribbon builder for the main window, which supplies that window's extra buttons and
    /// its page-to-group layout.
    /// </summary>
    public sealed class MainRibbonBuilder : RibbonBuilderBase
    {
        /// <summary>
        /// Set once by the constructor and read only inside the click delegates of the layout
        /// buttons, so those delegates act on the form that created this builder.
        /// </summary>
        private MainForm mainForm;

        public MainRibbonBuilder(MainForm form)
        {
            mainForm = form;
        }

        /// <summary>
        /// Runs the predicates only when the command objects evaluate them, not while the list is
        /// built, so ClientSession.Current is read at that later time rather than at construction.
        /// </summary>
        protected override List<RibbonButtonSpec> GetExtraButtonSpecs()
        {
            // Starting from the base list keeps every base button, and the specs below are
            // appended after it.
            List<RibbonButtonSpec> list = base.GetExtraButtonSpecs();
            // The click delegate casts ClientMetadataHolder.Instance to DockPanelFactory, so the
            // cast throws InvalidCastException if the instance is of another type.
            AddButton(list, TS.Translate("Finalized Alerts"), RibbonPages.Home, RibbonGroups.MonitoringGroup, 1, ImageResources.DBEdit_Alert_Finalised, new ConditionalCommand(() => ClientSession.Current.Permissions.IsFeaturePermitted(((FeaturePermissions permissions) => permissions.CanViewFinalizedAlerts)), delegate
            {
                ((DockPanelFactory)ClientMetadataHolder.Instance).OpenFinalizedAlertsPanel();
            }));
            // Shown only when the session may view GuardTourDefinition, and the click passes a
            // null tour rather than a chosen one.
            AddButton(list, TS.Translate("Guard Tours"), RibbonPages.Home, RibbonGroups.NavigateGroup, 5, ImageResources.DBEdit_GuardTour, new ConditionalCommand(() => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(GuardTourDefinition)).View, delegate
            {
                ClientMetadataHolder.Instance.ShowGuardTour((GuardTourDefinition)null);
            }));
            // Unlike the command buttons, this item is given a string key and a predicate but no
            // click delegate. The predicate needs both view rights on CCTVCamera and the device
            // type to be available.
            AddButton(list, TS.Translate("CCTV Cameras"), RibbonPages.IntegratedDevice, RibbonGroups.Functions, 0, ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new FeatureOrListPermissionItem("ConnectedCameras", (FeaturePermissions permissions) => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(CCTVCamera)).View && ActionHelpers.IsDeviceTypeAvailable(typeof(CCTVCamera))));
            // Same pattern as the camera item, with both checks made against IntercomPointDevice.
            AddButton(list, TS.Translate("Intercom Points"), RibbonPages.IntegratedDevice, RibbonGroups.IntegratedDeviceNavigateGroup, 0, ImageResources.DBEdit_IntegratedDevice_IntercomPoint, new FeatureOrListPermissionItem("ConnectedIntercomPoints", (FeaturePermissions permissions) => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(IntercomPointDevice)).View && ActionHelpers.IsDeviceTypeAvailable(typeof(IntercomPointDevice))));
            // The permission is checked against IntercomSystemDevice, not IntercomPointDevice, so
            // this button and the intercom points item above can differ in visibility.
            AddButton(list, TS.Translate("Show Intercom Call Queue"), RibbonPages.IntegratedDevice, RibbonGroups.IntercomIntegrationGroup, 1, ImageResources.DBEdit_IntercomCallQueue, new PermissionCommand((FeaturePermissions permissions) => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(IntercomSystemDevice)).View, delegate
            {
                ActionHelpers.ShowIntercomCallQueue();
            }));
            // Needs only view rights on Input and, unlike the two device items, makes no
            // ActionHelpers.IsDeviceTypeAvailable check.
            AddButton(list, TS.Translate("Programmed Inputs"), RibbonPages.Home, RibbonGroups.DevicesGroup, 2, ImageResources.DBEdit_Input, new FeatureOrListPermissionItem("ProgrammedInputs", (FeaturePermissions permissions) => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(Input)).View));
            // Passes a null category and uses SmallWithText style. Its predicate needs only
            // CanSeeAllReview, with no transition filter.
            AddButton(list, TS.Translate("All Review"), RibbonPages.ReviewsPage, RibbonGroups.ReviewGroup, 4, ImageResources.DBEdit_Review_All, new PermissionCommand((FeaturePermissions permissions) => permissions.CanSeeAllReview, delegate
            {
                ClientMetadataHolder.Instance.CreateReviewPanel(false, null);
            }), RibbonItemStyles.SmallWithText);
            // Shown when CanSeeAllReview holds and PermittedReviewTransitions is null or holds at
            // least one Access-category transition. For example, a null list shows the button,
            // while an empty list makes Any return false and hides it.
            AddButton(list, TS.Translate("Access Review"), RibbonPages.Home, RibbonGroups.ReviewGroup, 0, ImageResources.DBEdit_Review_Access, new PermissionCommand((FeaturePermissions permissions) => permissions.CanSeeAllReview && (permissions.PermittedReviewTransitions == null || permissions.PermittedReviewTransitions.Any((ReviewBase.Transitions transition) => TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.Access).Contains(transition))), delegate
            {
                ClientMetadataHolder.Instance.CreateReviewPanel(false, ReviewBase.Categories.Access);
            }));
            // Repeats the Home button with the same predicate and action because ReviewGroup is
            // mapped on both Home and ReviewsPage. A change to one copy must be made to the other
            // as well.
            AddButton(list, TS.Translate("Access Review"), RibbonPages.ReviewsPage, RibbonGroups.ReviewGroup, 0, ImageResources.DBEdit_Review_Access, new PermissionCommand((FeaturePermissions permissions) => permissions.CanSeeAllReview && (permissions.PermittedReviewTransitions == null || permissions.PermittedReviewTransitions.Any((ReviewBase.Transitions transition) => TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.Access).Contains(transition))), delegate
            {
                ClientMetadataHolder.Instance.CreateReviewPanel(false, ReviewBase.Categories.Access);
            }));
            // Same rule as Access Review but filtered by Intruder transitions, and this Home copy
            // is paired with the ReviewsPage copy below.
            AddButton(list, TS.Translate("Intruder Review"), RibbonPages.Home, RibbonGroups.ReviewGroup, 1, ImageResources.DBEdit_Review_Intruder, new PermissionCommand((FeaturePermissions permissions) => permissions.CanSeeAllReview && (permissions.PermittedReviewTransitions == null || permissions.PermittedReviewTransitions.Any((ReviewBase.Transitions transition) => TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.Intruder).Contains(transition))), delegate
            {
                ClientMetadataHolder.Instance.CreateReviewPanel(false, ReviewBase.Categories.Intruder);
            }));
            // ReviewsPage copy of Intruder Review; its predicate must stay identical to the Home
            // copy.
            AddButton(list, TS.Translate("Intruder Review"), RibbonPages.ReviewsPage, RibbonGroups.ReviewGroup, 1, ImageResources.DBEdit_Review_Intruder, new PermissionCommand((FeaturePermissions permissions) => permissions.CanSeeAllReview && (permissions.PermittedReviewTransitions == null || permissions.PermittedReviewTransitions.Any((ReviewBase.Transitions transition) => TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.Intruder).Contains(transition))), delegate
            {
                ClientMetadataHolder.Instance.CreateReviewPanel(false, ReviewBase.Categories.Intruder);
            }));
            // Appears only on ReviewsPage, unlike the Access and Intruder buttons, and is filtered
            // by Software transitions.
            AddButton(list, TS.Translate("Software Review"), RibbonPages.ReviewsPage, RibbonGroups.ReviewGroup, 2, ImageResources.DBEdit_Review_Software, new PermissionCommand((FeaturePermissions permissions) => permissions.CanSeeAllReview && (permissions.PermittedReviewTransitions == null || permissions.PermittedReviewTransitions.Any((ReviewBase.Transitions transition) => TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.Software).Contains(transition))), delegate
            {
                ClientMetadataHolder.Instance.CreateReviewPanel(false, ReviewBase.Categories.Software);
            }), RibbonItemStyles.SmallWithText);
            // ReviewsPage-only button, filtered by Integrations transitions. Across this page's
            // ReviewGroup the integers run 0 through 4 with no repeats.
            AddButton(list, TS.Translate("Integrations Review"), RibbonPages.ReviewsPage, RibbonGroups.ReviewGroup, 3, ImageResources.DBEdit_Review_Integration, new PermissionCommand((FeaturePermissions permissions) => permissions.CanSeeAllReview && (permissions.PermittedReviewTransitions == null || permissions.PermittedReviewTransitions.Any((ReviewBase.Transitions transition) => TransitionMetadataOracle.GetTransitionsFromCategory(ReviewBase.Categories.Integrations).Contains(transition))), delegate
            {
                ClientMetadataHolder.Instance.CreateReviewPanel(false, ReviewBase.Categories.Integrations);
            }), RibbonItemStyles.SmallWithText);
            // Uses the overload that takes two images, given the same image twice here. Across
            // LayoutGroup the integers run 0 through 6 with no repeats.
            AddButton(list, TS.Translate("Factory Reset Layout"), RibbonPages.ReviewsPage, RibbonGroups.LayoutGroup, 6, ImageResources.DBEdit_Confirm_Cancel_32x32, ImageResources.DBEdit_Confirm_Cancel_32x32, new PermissionCommand((FeaturePermissions permissions) => permissions.CanFactoryResetLayout, delegate
            {
                mainForm.ResetLayoutToDefault();
            }), RibbonItemStyles.SmallWithText);
            // The predicate always returns true. Clicking reapplies the layout from
            // ClientMetadataHolder with reload set.
            AddButton(list, TS.Translate("Restore Layout"), RibbonPages.ReviewsPage, RibbonGroups.LayoutGroup, 3, ImageResources.DBEdit_Layout_Restore, new PermissionCommand((FeaturePermissions permissions) => true, delegate
            {
                mainForm.ApplyLayout(ClientMetadataHolder.Instance.GetLayout(), reload: true);
            }));
            AddButton(list, TS.Translate("Personal Layouts"), RibbonPages.ReviewsPage, RibbonGroups.LayoutGroup, 0, ImageResources.DBEdit_Layout_Personal, new PermissionCommand((FeaturePermissions permissions) => permissions.CanUsePersonalLayouts, delegate
            {
                mainForm.ShowPersonalLayoutMenu();
            }));
            // Available when the session may either edit or delete SystemLayout, so delete rights
            // alone are enough.
            AddButton(list, TS.Translate("System Layouts"), RibbonPages.ReviewsPage, RibbonGroups.LayoutGroup, 1, ImageResources.DBEdit_Layout_System, new ConditionalCommand(() => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Edit || ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Delete, delegate
            {
                mainForm.ShowSystemLayoutMenu();
            }));
            // The predicate accepts edit rights on SystemLayout or, failing that, the
            // CanUsePersonalLayouts feature.
            AddButton(list, TS.Translate("Update Existing"), RibbonPages.ReviewsPage, RibbonGroups.LayoutGroup, 5, ImageResources.DBEdit_Layout_Save, new ConditionalCommand(delegate
            {
                // The feature check runs only when edit rights are missing, because the condition
                // short-circuits.
                if (!ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Edit)
                {
                    return ClientSession.Current.Permissions.IsFeaturePermitted(((FeaturePermissions permissions) => permissions.CanUsePersonalLayouts));
                }
                return true;
            }, delegate
            {
                mainForm.ResetPersonalLayouts();
            }), RibbonItemStyles.SmallWithText);
            // Mirrors Update Existing but checks Create rather than Edit on SystemLayout, and it
            // uses the two-image overload.
            AddButton(list, TS.Translate("Save As New"), RibbonPages.ReviewsPage, RibbonGroups.LayoutGroup, 4, ImageResources.DBEdit_SaveAs_16x16, ImageResources.DBEdit_SaveAs_32x32, new ConditionalCommand(delegate
            {
                // Without Create rights, the personal-layouts feature alone decides availability.
                if (!ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Create)
                {
                    return ClientSession.Current.Permissions.IsFeaturePermitted(((FeaturePermissions permissions) => permissions.CanUsePersonalLayouts));
                }
                return true;
            }, delegate
            {
                mainForm.ResetSystemLayouts();
            }), RibbonItemStyles.SmallWithText);
            // Gated on CanSwitchDockLayouts, a separate flag from the personal-layout permission.
            AddButton(list, TS.Translate("Load"), RibbonPages.ReviewsPage, RibbonGroups.LayoutGroup, 2, ImageResources.DBEdit_Layout_Load, new PermissionCommand((FeaturePermissions permissions) => permissions.CanSwitchDockLayouts, delegate
            {
                mainForm.LoadLayoutFromDatabase();
            }));
            // Always permitted; the only group on ReviewsPage with a single button added here is
            // MainScreenGroup.
            AddButton(list, TS.Translate("Enter Full Screen"), RibbonPages.ReviewsPage, RibbonGroups.MainScreenGroup, 0, ImageResources.DBEdit_FullScreen, new PermissionCommand((FeaturePermissions permissions) => true, delegate
            {
                ClientMetadataHolder.Instance.EnterFullScreen();
            }));
            // The returned list holds the base specs first and then these, in the order they were
            // added.
            return list;
        }

        /// <summary>
        /// Returns a new dictionary and new lists on each get, so a caller that changes the result
        /// affects nothing else. ReviewGroup appears under both Home and ReviewsPage. None of the
        /// buttons added here target Setup, GuardsGroup, BookmarksGroup or FindGroup.
        /// </summary>
        public override Dictionary<RibbonPages, List<RibbonGroups>> PageGroupMap
        {
            get
            {
                return new Dictionary<RibbonPages, List<RibbonGroups>>
                {
                    [RibbonPages.Home] = new List<RibbonGroups>
                    {
                        RibbonGroups.NavigateGroup,
                        RibbonGroups.MonitoringGroup,
                        RibbonGroups.GuardsGroup,
                        RibbonGroups.BookmarksGroup,
                        RibbonGroups.DevicesGroup,
                        RibbonGroups.ReviewGroup,
                        RibbonGroups.FindGroup
                    },
                    [RibbonPages.Setup] = new List<RibbonGroups>
                    {
                        RibbonGroups.GuardToursGroup
                    },
                    [RibbonPages.IntegratedDevice] = new List<RibbonGroups>
                    {
                        RibbonGroups.Functions,
                        RibbonGroups.IntercomIntegrationGroup,
                        RibbonGroups.CctvIntegrationGroup,
                        RibbonGroups.PinpadIntegrationGroup,
                        RibbonGroups.AccessIntegrationGroup,
                        RibbonGroups.IntegratedDeviceNavigateGroup
                    },
                    [RibbonPages.ReviewsPage] = new List<RibbonGroups>
                    {
                        RibbonGroups.ReviewGroup,
                        RibbonGroups.LayoutGroup,
                        RibbonGroups.MainScreenGroup
                    }
                };
            }
        }
    }
}
