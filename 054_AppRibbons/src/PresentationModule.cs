/*
 * Registers, once per process, the grid columns, remote modify/delete rights and ribbon commands
 * that the client attaches to its database object types. Setup creates the single instance under a
 * lock, hands it to EntityInfo as the registry and calls the inherited LoadMappedTypes.
 * RegisterEntities and RegisterActions override hooks of ActionMenuRegistry; each calls its base
 * first and then adds entries per type through the fluent GetTypeInfo and GetCommandInfo chains.
 * Most commands carry a fixed Guid, a translated caption, an icon, a handler and an optional
 * predicate over an item, usually a permission check on the current session. The three private
 * handlers at the end act on one object through the session's data or utility services.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Singletons;
using App.Schematics;

namespace App.Ribbons
{
    public sealed class PresentationModule : ActionMenuRegistry
    {
        /// <summary>
        /// Holds the one registry instance; a non-null value marks that Setup has already begun in
        /// this process, whether or not it finished.
        /// </summary>
        static PresentationModule singleRun = null;
        public PresentationModule() { }
        /// <summary>
        /// Setup takes this lock, so two threads calling it at once cannot both see singleRun as
        /// null and build two registries.
        /// </summary>
        static object lockSingle = new object();

        internal static void Setup(IProgressReporter p)
        {
            lock (lockSingle)
            {
                //Only run performs once per client, if we already ran once then we should't run again
                if (singleRun != null)
                    return;

                // The reporter is used before anything else, so Setup needs a non-null p; progress
                // is reported as step 1 of 100 while the checks start.
                p.ReportStatus(IXLAVO.Util.ProgressEventArgs.ProgressStatus.InProgress, 1, 100, TS.Translate("Performing Preflight Checks"), null);
                singleRun = new PresentationModule();
                // Client operations are registered on the instance before LoadMappedTypes runs, so
                // the permission registry already knows this module while columns and actions are
                // being set up.
                EntityInfo.SetRegistry(singleRun);
                // singleRun is assigned before LoadMappedTypes runs, so if setup throws, later calls
                // still return early and setup is never retried in this process.
                singleRun.LoadMappedTypes(p);
            }
        }

        protected override void RegisterEntities()
        {
            // The base registrations run first, and the calls below then add to the same type
            // entries.
            base.RegisterEntities();

            // Dotted paths such as State.ConnectionStatus name nested properties, and each lambda
            // adjusts the column that CreateColumn has just built, here only its translated
            // display name.
            GetTypeInfo(typeof(Controller))
                .CreateColumn("FirmwareVersionFormatted")
                .CreateColumn("PrimaryConnectionType")
                .CreateColumn("ConnectionMode")
                .CreateColumn("ConflictResolutionMode")
                .CreateColumn("State.ConnectionStatus", v=>v.DisplayName = TS.Translate("State"))
                .CreateColumn("State.UEKConnection", v => v.DisplayName = TS.Translate("UEK State"))
                .CreateColumn("State.UserExpansionKitVersion", v => v.DisplayName = TS.Translate("UEK Version"))
                ;


            // Entity columns get fixed widths or start hidden, and Notes gets the highest
            // ViewIndexWeight in this method (100) and is marked to auto-fill.
            GetTypeInfo(typeof(Entity))
                .CreateColumn("Site.Name")
                .CreateColumn("Address", v => v.ColumnWidth = 50)
                .CreateColumn("Name")
                .CreateColumn("ModifiedDate", v => v.ColumnWidth = 150)
                .CreateColumn("ModifiedBy.Name")
                .CreateColumn("State.TimeStamp", v => v.DefaultVisible = false)
                .CreateColumn("State.TimeSinceLastUpdateText", v => v.DefaultVisible = false)
                .CreateColumn("Notes", v => { v.ViewIndexWeight = 100; v.IsAutoFillColumn = true; })
                ;

            GetTypeInfo(typeof(ControllerEntity))
                .CreateColumn("Controller.Name", v =>
                {
                    v.ViewIndexWeight = 5;
                    v.DisplayName = TS.Translate("Controller");
                    // The descriptor's property type is changed to ControllerBase only when it is
                    // a DynamicPropertyDescriptor; any other descriptor is left as it is, and
                    // ModuleEntity below repeats the same block.
                    if (v.PropertyDescriptor is DynamicPropertyDescriptor)
                        ((DynamicPropertyDescriptor)v.PropertyDescriptor).UpdatePropertyType(typeof(ControllerBase));
                })
                ;

            GetTypeInfo(typeof(ModuleEntity))
                .CreateColumn("Controller.Name", v =>
                {
                    v.ViewIndexWeight = 5;
                    v.DisplayName = TS.Translate("Controller");
                    if (v.PropertyDescriptor is DynamicPropertyDescriptor)
                        ((DynamicPropertyDescriptor)v.PropertyDescriptor).UpdatePropertyType(typeof(ControllerBase));
                })
                ;


            // Serial number and firmware version are the only columns here that set
            // AllowCustomColors.
            GetTypeInfo(typeof(LANModuleBase))
                .CreateColumn("State.SerialNumber", v => { v.DisplayName = TS.Translate("Serial Number"); v.AllowCustomColors = true; })
                .CreateColumn("State.FirmwareVersion", v => { v.DisplayName = TS.Translate("Firmware Version"); v.AllowCustomColors = true; })
                ;

            GetTypeInfo(typeof(Door))
                .CreateColumn("Configuration.InsideArea.Name", v => v.DisplayName = TS.Translate("Inside Area"))
                .CreateColumn("Configuration.OutsideArea.Name", v => v.DisplayName = TS.Translate("Outside Area"))
                ;

            // Review and its join type both get ModifyItemEnum.All as the remote modify/delete
            // right, and neither gets columns here.
            GetTypeInfo(typeof(ReviewJoinEntities))
                .SetRemoteModifyDeleteRight(ModifyItemEnum.All);

            GetTypeInfo(typeof(Review))
               .SetRemoteModifyDeleteRight(ModifyItemEnum.All);

            // This ModifiedDate entry is on IntegritiObject with weight 80, separate from the
            // Entity entry above that sets its width to 150.
            GetTypeInfo(typeof(IntegritiObject))
                .CreateColumn("ModifiedDate", v => v.ViewIndexWeight = 80)
                .CreateColumn("ModifiedBy.Name", v => v.ViewIndexWeight = 80);
        }

        protected override void RegisterActions()
        {
            base.RegisterActions();
            // Only the Edit Inputs command uses this flag; the other commands pass true or false
            // directly.
            bool multiSelect = true;


            // The Edit check uses p.GetType(), so permission comes from the item's runtime type,
            // and the command also needs a location provider; the same predicate is repeated for
            // IntegratedDevice, RTLSAsset and CustomItemInstance.
            GetCommandInfo(typeof(Entity)).AddCommand(new Guid("{AFF5D333-C8AD-4631-92D4-3B3A88CB6491}"), TS.Translate("Clear Positions"),
              RibbonImages.DBEdit_IntegratedDevice_RTLSSystem, new ActionAdapter(ActionHelpers.ClearLocationBounds),
              p => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(p.GetType()).Edit && ActionHelpers.HasLocationProvider(p), true);


            // The ConditionalCommand condition always returns true, so the command is never
            // disabled by it and simply opens the modal bulk-add dialog; Card below registers the
            // same dialog under a different Guid.
            GetCommandInfo(typeof(User)).AddCommand(
                new CommandDefinition(new Guid("{CEEF7930-1077-4089-84A5-3983B103A9C9}"),
                    TS.Translate("Bulk Add Cards and Users"), RibbonImages.Icon_Plus,
                    new ConditionalCommand(() => true, () => new BulkAddDialog().ShowDialog()), null, false));


            // Selected items are filtered with OfType<Area>, and the prime item is cast with as,
            // so the editor gets null as prime when that item is not an Area.
            GetCommandInfo(typeof(Area)).AddCommand(new Guid("{41264AA0-C54B-463B-AD54-17ED2B0233BB}"), TS.Translate("Edit Inputs"),
              RibbonImages.DBEdit_Input, new EditActionCommand((items, prime) => MultiSelectInputEditForm.ShowEditor2(items.OfType<Area>(), prime as Area)), null, multiSelect)
                .AddCommand(new Guid("{359980D7-0A77-419D-95AF-511D28891F1D}"), TS.Translate("Show Commissioning Report"),
              RibbonImages.DBEdit_Print_16x16, new ActionAdapter(items => ActionHelpers.ShowAlarmCommsReport(items)),
              p => ClientSession.Current.Permissions.IsFeaturePermitted(f => f.CanViewControllerData));

            GetCommandInfo(typeof(AreaList)).AddCommand(new Guid("{87B94B96-8578-460D-8D22-CB2FBD26D610}"), TS.Translate("Show List Contents Report"),
              RibbonImages.DBEdit_Print_16x16, new ActionAdapter(items => ActionHelpers.ShowListContentsReport(items)), p => ClientSession.Current.Permissions.IsFeaturePermitted(f => f.CanViewControllerData));


            // Auxiliary and Input share the ResetInputNames handler but check Edit permission on
            // their own fixed type.
            GetCommandInfo(typeof(Auxiliary)).AddCommand(new Guid("{0BB76180-1676-40A7-9FDB-FAD3D8304F65}"), TS.Translate("Set Name To Default"),
              RibbonImages.DBEdit_Auxiliary, new ActionAdapter(items => ActionHelpers.ResetInputNames(items)),
              p => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(Auxiliary)).Edit, true);


            // Each predicate casts p straight to CommsTask, and CommsType chooses between the two
            // commands: an Intrepid task can only get the input reset, a NemTek task only the aux
            // and input reset, and any other type neither.
            GetCommandInfo(typeof(CommsTask)).AddCommand(new Guid("{9DE92CE2-5849-4672-B779-75E1B94EE0C8}"), TS.Translate("Set Associated Input Names To Default"),
              RibbonImages.DBEdit_Input, new ActionAdapter(items => ActionHelpers.ResetFenceInputNames(items)),
              p => ((CommsTask)p).CommsType == CommsTask.CommsTaskType.Intrepid && ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(CommsTask)).Edit, true)

                .AddCommand(new Guid("{DFFC182B-40DD-4C7E-99EA-5AF048372265}"), TS.Translate("Set Associated Aux & Input Names To Default"),
              RibbonImages.DBEdit_Input, new ActionAdapter(items => ActionHelpers.ResetAuxAndInputNames(items)),
              p => ((CommsTask)p).CommsType == CommsTask.CommsTaskType.NemTek && ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(CommsTask)).Edit, true);


            GetCommandInfo(typeof(DoorList)).AddCommand(new Guid("{BB6927C2-ADF2-4D61-9198-294E49F2C24F}"), TS.Translate("Show List Contents Report"),
              RibbonImages.DBEdit_Print_16x16, new ActionAdapter(items => ActionHelpers.ShowListContentsReport(items)), p => ClientSession.Current.Permissions.IsFeaturePermitted(f => f.CanViewControllerData));

            GetCommandInfo(typeof(Input)).AddCommand(new Guid("{B2AAE309-AD76-4F0C-8445-37A5366D6F2E}"), TS.Translate("Set Name To Default"),
              RibbonImages.DBEdit_Input, new ActionAdapter(items => ActionHelpers.ResetInputNames(items)),
              p => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(Input)).Edit, true);

            GetCommandInfo(typeof(LiftCarList)).AddCommand(new Guid("{BE3D016B-92D3-4AF5-8813-B10DC7E2697B}"), TS.Translate("Show List Contents Report"),
              RibbonImages.DBEdit_Print_16x16, new ActionAdapter(items => ActionHelpers.ShowListContentsReport(items)), p => ClientSession.Current.Permissions.IsFeaturePermitted(f => f.CanViewControllerData));

            GetCommandInfo(typeof(LiftFloorList)).AddCommand(new Guid("{0744CC81-441C-428E-8AC3-C6ECBEE28AE2}"), TS.Translate("Show List Contents Report"),
              RibbonImages.DBEdit_Print_16x16, new ActionAdapter(items => ActionHelpers.ShowListContentsReport(items)), p => ClientSession.Current.Permissions.IsFeaturePermitted(f => f.CanViewControllerData));


            // Like the bulk-add command, map import is always enabled by its condition and takes
            // no selection.
            GetCommandInfo(typeof(SchematicMap)).AddCommand(
                new CommandDefinition(new Guid("{C9F2E2E7-646D-41B7-A45C-45D7941E46A6}"),
                    TS.Translate("Bulk Import Maps"), RibbonImages.DBEdit_ImportData,
                    new ConditionalCommand(() => true, () => ActionHelpers.OpenImageFiles()), null, false));


            // The handler is the instance method below, called with one object, and no predicate
            // is given.
            GetCommandInfo(typeof(SchematicMapElementPresenter)).AddCommand(new Guid("{129F6901-C091-4522-83A0-1A9719A37ED9}"), TS.Translate("Set as Default Presenter"),
                RibbonImages.DBEdit_Schematic_Presenter_16x16, new SingleActionHandler(SetDefaultPresenterForTypeAndContext), null, true);


            // Both card template commands need Edit permission on CardTemplate and pass false as
            // the last argument.
            GetCommandInfo(typeof(CardTemplate)).AddCommand(new Guid("{8618C808-9B28-4DCF-A564-F7AB519C8C31}"), TS.Translate("Re Generate Card Data"),
                RibbonImages.DBEdit_User, new SingleActionHandler(GenerateCardData), d => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(CardTemplate)).Edit, false)
                .AddCommand(new Guid("{19F3620F-BC00-4F9F-871A-ACA7CED6DB17}"), TS.Translate("Recover Card Numbers"),
                RibbonImages.DBEdit_User, new SingleActionHandler(RecoverCardNumbers), d => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(typeof(CardTemplate)).Edit, false);

            GetCommandInfo(typeof(Card)).AddCommand(
                new CommandDefinition(new Guid("{F78A0DE5-A7A1-4893-B27C-6A3C8A41962A}"),
                    TS.Translate("Bulk Add Cards and Users"), RibbonImages.Icon_Plus,
                    new ConditionalCommand(() => true, () => new BulkAddDialog().ShowDialog()), null, false));

            // The item is passed with an as cast, so the panel receives null when the object is
            // not an AlertView.
            GetCommandInfo(typeof(AlertView)).AddCommand(new Guid("{9E96E692-E8EB-4058-8F42-C2C618DCC90E}"), TS.Translate("Show Alert View"),
                RibbonImages.DBEdit_Alert_Group, new SingleActionHandler(prime => ClientMetadataHolder.Instance.OpenAlertViewPanel(prime as AlertView, false, false)), null, true);

            GetCommandInfo(typeof(IntegratedDevice)).AddCommand(new Guid("{E8FD46BC-9F7D-4C04-9FEC-50DDEA497808}"), TS.Translate("Clear Positions"),
              RibbonImages.DBEdit_IntegratedDevice_RTLSSystem, new ActionAdapter(ActionHelpers.ClearLocationBounds),
              p => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(p.GetType()).Edit && ActionHelpers.HasLocationProvider(p), true);

            GetCommandInfo(typeof(IntegratedDeviceEndpoint)).AddCommand(new Guid("{9DE90211-BA2E-4149-8D60-616BE49B8016}"), TS.Translate("Edit Parent Device"),
              RibbonImages.DBEdit_IntegratedDevice_CCTVRecorder, new SingleActionHandler(ActionHelpers.RefreshEndpointParent),
                p =>
                {
                    // The command is enabled only when the item is an endpoint that has a parent;
                    // any other object yields false.
                    IntegratedDeviceEndpoint endpoint = p as IntegratedDeviceEndpoint;
                    return endpoint != null && endpoint.Parent != null;
                }, true);

            GetCommandInfo(typeof(RTLSAsset)).AddCommand(new Guid("{7F1E1065-CADD-4B1D-ABD8-733CE5657646}"), TS.Translate("Clear Positions"),
              RibbonImages.DBEdit_IntegratedDevice_RTLSSystem, new ActionAdapter(ActionHelpers.ClearLocationBounds),
              p => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(p.GetType()).Edit && ActionHelpers.HasLocationProvider(p), true);

            GetCommandInfo(typeof(CustomItemInstance)).AddCommand(new Guid("{853763CC-6866-4A37-8318-04118DC45DF0}"), TS.Translate("Clear Positions"),
              RibbonImages.DBEdit_IntegratedDevice_RTLSSystem, new ActionAdapter(ActionHelpers.ClearLocationBounds),
              p => ClientSession.Current.Permissions.TypePermissionsSummary.ForType(p.GetType()).Edit && ActionHelpers.HasLocationProvider(p), true);
        }

        /// <summary>
        /// Works as update-or-insert keyed on DBObjectTypeName: if a default presenter already
        /// exists for the selected presenter's type name, its Presenter is replaced, and otherwise
        /// a new record with that name is created; then either is saved. The direct casts expect
        /// prime to be a SchematicMapElementPresenter.
        /// </summary>
        void SetDefaultPresenterForTypeAndContext(DBObject prime)
        {
            var defPr = ClientSession.Current.DataServices.CreateQuery<SchematicMapDefaultPresenter>()
                .Where(Filter.Equal("DBObjectTypeName", ((SchematicMapElementPresenter)prime).DBObjectTypeName)).FirstResult();
            // FirstResult gives null when no record matches, which leads to creating a new one.
            if (defPr == null)
            {
                defPr = new SchematicMapDefaultPresenter() { DBObjectTypeName = ((SchematicMapElementPresenter)prime).DBObjectTypeName };
            }

            defPr.Presenter = (SchematicMapElementPresenter)prime;
            ClientSession.Current.DataServices.SaveEntity(defPr);
        }

        void GenerateCardData(DBObject item)
        {
            // The using scope keeps the wait cursor up for the whole blocking service call and
            // ends it on dispose, even when the call throws; the identity is unboxed as a long.
            using (new WaitCursorScope(Cursors.WaitCursor))
                ClientSession.Current.Services.UtilityServices.RegenerateCredentials((long)item.GetIdentity());
        }

        void RecoverCardNumbers(DBObject item)
        {
            // Same pattern as GenerateCardData, but it asks the utility service to regenerate card
            // numbers for this template.
            using (new WaitCursorScope(Cursors.WaitCursor))
                ClientSession.Current.Services.UtilityServices.RegenerateCardNumbers((long)item.GetIdentity());
        }
    }
}
