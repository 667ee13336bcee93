/*
 * Builds a table of entity types, one RegisterEntity call per type, all inside the private
 * RegisterEditors method. Each call binds an entity type to an editor type, one image or a 16x16
 * and 32x32 pair, and a boolean; three calls also pass a delegate. A fluent chain on the result
 * then adds ribbon placements for each client application type, grid columns named by string
 * paths, remote rights as ModifyItemEnum flags joined with bitwise OR, and, for most integration
 * types, a multi-select editor. Every configurator and check comes from DelegateCache.Instance and
 * is passed without being called.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Scheduler;

namespace App.Schematics
{
    public partial class ActionMenuRegistry : RegistryBase
    {
        /// <summary>
        /// Runs every registration in source order, with no branching, loops or local variables, so
        /// no statement depends on a value from another. If RegisterEntity or the chained calls
        /// depend on order, for example ReviewBase appearing before Review or CredentialBase before
        /// Card, the order that counts is the one written here. Adding a type takes one new
        /// statement with its own chain. Nothing else in this method has to change.
        /// </summary>
        private void RegisterEditors()
        {
            // Defines no ribbon placement and only two columns, Site.Name and Notes, each with its
            // own DelegateCache configurator. It is one of the few registrations that pass both a
            // 16x16 and a 32x32 generic image rather than a single image.
            RegisterEntity(typeof(IntegritiObject), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Generic_16x16, ImageResources.DBEdit_Generic_32x32, true)
                .CreateColumn("Site.Name", DelegateCache.Instance.ConfigureSiteNameColumn)
                .CreateColumn("Notes", DelegateCache.Instance.ConfigureAutoFillSiteColumn);

            // A fifth argument is passed here, DelegateCache.Instance.HasEnrolControllersPermission, which does not
            // appear in most registrations. Only a few types get one (this one, ReviewDB and
            // ServerPerformanceMonitoringSnapshot), so most types carry no such check at
            // registration. Both placements go to the same group number, 1, but on different
            // pages, so the type shows in two places in the desktop client.
            RegisterEntity(typeof(ControllerBase), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Controller, true, DelegateCache.Instance.HasEnrolControllersPermission)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Alarm)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Diagnostics, RibbonGroups.Options)
                .CreateColumn("Name", DelegateCache.Instance.SetWideColumnWidth)
                .CreateColumn("ControllerType")
                .CreateColumn("SerialNumber", DelegateCache.Instance.ConfigureSecondaryColumn)
                .CreateColumn("State.ConnectionStatus");

            // Uses the same page, group and number pairs as ControllerBase, but with
            // ClientApplicationType.None instead of ClientApplication. The four controller subtype
            // registrations that follow repeat these two None placements exactly. This type and
            // ControlModule are the only registrations that use ControllerModuleEditControl as
            // their editor; every other controller type here gets EditGenericIntegritiObject.
            RegisterEntity(typeof(Controller), typeof(ControllerModuleEditControl), ImageResources.DBEdit_Controller, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Alarm)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.Diagnostics, RibbonGroups.Options);

            // The Salto and Dormakaba controllers get their own logo images. The Veldadex and
            // Schindler entries further down reuse the generic controller image.
            RegisterEntity(typeof(SaltoController), typeof(EditGenericIntegritiObject), ImageResources.ThirdPartyLogo_Salto, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Alarm)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.Diagnostics, RibbonGroups.Options);

            // Differs from the registration above only in entity type and logo image. Like it,
            // this registration sets no columns and no remote rights, so only the two None
            // placements are added here.
            RegisterEntity(typeof(DormakabaController), typeof(EditGenericIntegritiObject), ImageResources.ThirdPartyLogo_Dorm, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Alarm)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.Diagnostics, RibbonGroups.Options);

            // This call and the next match the two above in everything except entity type and
            // image. Changing the controller placements therefore means editing all five
            // None-placed controller registrations, from Controller down to this group, in step.
            RegisterEntity(typeof(Veldadex1KController), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Controller, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Alarm)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.Diagnostics, RibbonGroups.Options);

            RegisterEntity(typeof(SchindlerController), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Controller, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Alarm)
                .DefineRibbonPlacement(ClientApplicationType.None, 1, RibbonPages.Diagnostics, RibbonGroups.Options);

            // The rights leave out Modifyable but keep Viewable, Deletable, Creatable, Copyable
            // and ViewSDK. The next three registrations and EvidenceItem pass exactly the same
            // five flags, so these five types share one rights mask. A change meant for all of
            // them has to be made in each place.
            RegisterEntity(typeof(NavigationGroup), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Site_16x16, ImageResources.DBEdit_Site_32x32, true)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureSortedWideColumn)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // The editor is EditSitePropertiesControl rather than a generic editor. The single
            // column is the plain PartitionID path, with no configurator. The rights mask repeats
            // the one above.
            RegisterEntity(typeof(SiteKeyword), typeof(EditSitePropertiesControl), ImageResources.DBEdit_Site_16x16, ImageResources.DBEdit_Site_32x32, true)
                .CreateColumn("PartitionID")
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // Registers only an editor, images and the shared five-flag rights mask. It has no
            // placement and no columns. The images come from the lowercase partition_16x16 and
            // partition_32x32 resources.
            RegisterEntity(typeof(Partition), typeof(PartitionEditor), ImageResources.partition_16x16, ImageResources.partition_32x32, true)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // Has no columns and no placement. The call carries the same rights mask as the three
            // registrations above it.
            RegisterEntity(typeof(LabelKeyword), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Keyword_16x16, ImageResources.DBEdit_Site_32x32, true)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // One of two placements in this method that give real caption text in the caption
            // slot. The other is the hardware placement of LANModuleBase. The caption is built by
            // passing "Everything" through IXLAVO.Util.TS.Translate. All five columns have
            // configurators, and three of them read State sub-paths: Summary, TimeStamp and
            // TimeSinceLastUpdateText.
            RegisterEntity(typeof(Entity), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Everything, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core, IXLAVO.Util.TS.Translate("Everything"))
                .CreateColumn("Site.Name", DelegateCache.Instance.ConfigureEntitySiteNameColumn)
                .CreateColumn("Name", DelegateCache.Instance.SetStandardColumnWidth)
                .CreateColumn("State.Summary", DelegateCache.Instance.ConfigureStatusColumn)
                .CreateColumn("State.TimeStamp", DelegateCache.Instance.ConfigureStatusTimestampColumn)
                .CreateColumn("State.TimeSinceLastUpdateText", DelegateCache.Instance.ConfigureTimeSinceUpdateColumn);

            // The placement uses ClientApplicationType.None with number 3 on Diagnostics/Options.
            // The rights are Viewable, Modifyable, Creatable and Copyable, with no Deletable and
            // no ViewSDK. Six other registrations use that same mask: AuditEntry, AlertDetail,
            // AlertResponse, ChallengeResponse, CardAssignmentHistory and
            // ServerPerformanceMonitoringSnapshot. Here the rights are set before the eight
            // columns; other entries, such as ReviewBase, set them after. Both orders appear in
            // this method.
            RegisterEntity(typeof(EntitySyncProgress), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Everything, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 3, RibbonPages.Diagnostics, RibbonGroups.Options)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable)
                .CreateColumn("EntityType", DelegateCache.Instance.ConfigureSortedTypedColumn)
                .CreateColumn("Address")
                .CreateColumn("SyncPending")
                .CreateColumn("Name")
                .CreateColumn("ModifiedDate")
                .CreateColumn("ModifiedBy")
                .CreateColumn("Notes");

            // The desktop placement puts the type on the Hardware page's Installer group with the
            // caption "All Hardware". The web client placement puts it at number 3 in
            // BasicAdvancedConfig/Core. Its only column, State.ExtendedStatus, uses a different
            // configurator from the one Area uses for the same path.
            RegisterEntity(typeof(LANModuleBase), typeof(ControllerEditor), ImageResources.DBEdit_Hardware_Generic_16x16, ImageResources.DBEdit_Hardware_Generic_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Hardware, RibbonGroups.Installer, IXLAVO.Util.TS.Translate("All Hardware"))
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 3, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core)
                .CreateColumn("State.ExtendedStatus", DelegateCache.Instance.ConfigureExtendedStatusColumn);

            // The statement ends right after RegisterEntity, so its return value is discarded.
            // This type gets no placement, columns or rights. The four warning subtypes further
            // down are registered in the same bare way.
            RegisterEntity(typeof(GlobalEntity), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Generic_16x16, ImageResources.DBEdit_Generic_32x32, true);

            // Number 0 in Users/Users. OperatorType takes 1 and SecurityPolicy takes 2 in that
            // group. Each of the four columns has its own configurator; Disabled gets
            // ConfigureNarrowColumn, while ScheduledTask's Disabled column has none.
            RegisterEntity(typeof(Operator), typeof(OperatorEditorControl), ImageResources.DBEdit_Operator, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Users, RibbonGroups.Users)
                .CreateColumn("UserName", DelegateCache.Instance.ConfigureWideSecondarySortColumn)
                .CreateColumn("OperatorType", DelegateCache.Instance.ConfigureOperatorTypeColumn)
                .CreateColumn("Disabled", DelegateCache.Instance.ConfigureNarrowColumn)
                .CreateColumn("PasswordExpired", DelegateCache.Instance.ConfigureOperatorPasswordExpiredColumn);

            // Written with its full namespace because the Permissions namespace is not among this
            // file's using directives. The same goes for the Reports, Alert, Qualifications and
            // GuardTour types below.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Permissions.OperatorType), typeof(EditOperatorType), ImageResources.DBEdit_OperatorType, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Users, RibbonGroups.Users)
                .CreateColumn("Name", DelegateCache.Instance.SetSecondarySortAscending);

            // Placed three times: twice in the desktop client, in the Person group on both the
            // BasicAdvancedConfig and Site pages, and once in the web client's Organize/Personnel
            // group. In Organize/Personnel, User, PermissionGroup, Card and RfRemote take numbers
            // 0 to 3 in that order. State.HasPosition is one of several HasPosition columns in
            // this method. Each of them has a configurator, and no two share the same one.
            RegisterEntity(typeof(User), typeof(CardCredentialEditor), ImageResources.DBEdit_User, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.Person)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Site, RibbonGroups.Person)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.Organize, RibbonGroups.Personnel)
                .CreateColumn("FirstName")
                .CreateColumn("SecondName")
                .CreateColumn("State.HasPosition", DelegateCache.Instance.ConfigureHiddenMapCoordinatesColumn);

            // Number 1 in the desktop BasicAdvancedConfig/Core group. In that group Entity, Door,
            // Area, Auxiliary, Input and CCTVCamera take 0 through 5 with no repeats. Each of the
            // five columns has a dedicated configurator, and four of them follow paths through the
            // Configuration property.
            RegisterEntity(typeof(Door), typeof(DoorEditor), ImageResources.DBEdit_Door, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Card_Management, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core)
                .CreateColumn("Configuration.ConfigType", DelegateCache.Instance.ConfigureManufacturerColumn)
                .CreateColumn("Configuration.InsideArea.Name", DelegateCache.Instance.ConfigureInsideAreaColumn)
                .CreateColumn("Configuration.OutsideArea.Name", DelegateCache.Instance.ConfigureOutsideAreaColumn)
                .CreateColumn("State.HasPosition", DelegateCache.Instance.ConfigureDoorStateHasPositionColumn)
                .CreateColumn("Configuration.DoorType.Name", DelegateCache.Instance.ConfigureDoorTypeColumn);

            // Sets all six rights flags, including Deletable and ViewSDK, and does so after its
            // columns. Review and ReviewJoinEntities below carry the same flags minus ViewSDK. The
            // first column, LocalTimeGenerated, gets ConfigureDescendingSortColumn, and Text gets
            // EnableAutoFillColumn.
            RegisterEntity(typeof(ReviewBase), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Review_All, true)
                .CreateColumn("LocalTimeGenerated", DelegateCache.Instance.ConfigureDescendingSortColumn)
                .CreateColumn("SourceName")
                .CreateColumn("Text", DelegateCache.Instance.EnableAutoFillColumn)
                .CreateColumn("Transition")
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // Has no columns or placement. The rights are Viewable, Modifyable, Deletable,
            // Creatable and Copyable. That five-flag set also appears on Review, the reader
            // discovery type, CommunicationMessage with its three subtypes, and GuardTourInstance.
            RegisterEntity(typeof(ReviewJoinEntities), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Review_All, true)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable);

            // Same image, editor and rights as the registration above. Only the entity type
            // differs.
            RegisterEntity(typeof(Review), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Review_All, true)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable);

            // The rights omit Deletable and ViewSDK. The columns mix configured width settings, on
            // LocalDateTime and ChangeType, with plain paths, including the dotted
            // CausingActor.Name.
            RegisterEntity(typeof(AuditEntry), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_GlobalAudit, true)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable)
                .CreateColumn("LocalDateTime", DelegateCache.Instance.ConfigureDefaultWidthColumn)
                .CreateColumn("ChangeType", DelegateCache.Instance.ConfigureWidth60Column)
                .CreateColumn("CausingActor.Name")
                .CreateColumn("EntityType")
                .CreateColumn("EntityAddress");

            // Each MakeColumnHaveChildColumns call names the prefix of a path created just before
            // it: Reader1 for Reader1.ReaderPurpose, and Reader2 for Reader2.ReaderPurpose. Door
            // and summary columns are added after those two calls. Number 0 in Hardware/Reader;
            // the next two reader types take 1 and 2.
            RegisterEntity(typeof(ReaderModule), typeof(ControllerEditor), ImageResources.DBEdit_Reader_16x16, ImageResources.DBEdit_Reader_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Hardware, RibbonGroups.Reader)
                .CreateColumn("Reader1.ReaderPurpose")
                .CreateColumn("Reader2.ReaderPurpose")
                .MakeColumnHaveChildColumns("Reader1")
                .MakeColumnHaveChildColumns("Reader2")
                .CreateColumn("Door1.Name")
                .CreateColumn("Door2.Name")
                .CreateColumn("ReaderSummary");

            // Repeats the chain of ReaderModule with two extra door columns, Door3.Name and
            // Door4.Name, so this module lists four door names where ReaderModule lists two. The
            // placement number is 1 instead of 0.
            RegisterEntity(typeof(IntelligentReaderModule), typeof(ControllerEditor), ImageResources.DBEdit_IntelligentReader_16x16, ImageResources.DBEdit_IntelligentReader_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Hardware, RibbonGroups.Reader)
                .CreateColumn("Reader1.ReaderPurpose")
                .CreateColumn("Reader2.ReaderPurpose")
                .MakeColumnHaveChildColumns("Reader1")
                .MakeColumnHaveChildColumns("Reader2")
                .CreateColumn("Door1.Name")
                .CreateColumn("Door2.Name")
                .CreateColumn("Door3.Name")
                .CreateColumn("Door4.Name")
                .CreateColumn("ReaderSummary");

            // Number 2 in Hardware/Reader. Its six columns all have no configurator. The rights
            // mask gives everything except ViewSDK.
            RegisterEntity(typeof(DiscoveredSiferReader), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Reader_16x16, ImageResources.DBEdit_Reader_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Hardware, RibbonGroups.Reader)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable)
                .CreateColumn("SerialNumber")
                .CreateColumn("Site.Name")
                .CreateColumn("Module.Name")
                .CreateColumn("HardwareType")
                .CreateColumn("FirmwareVersion")
                .CreateColumn("LastUpdate");

            // Number 1 in Card_Management/Cards. In that group Card, CardTemplate, CardFormat,
            // PhotoIDDesign, RfRemote and FobTemplate use 0 through 5. The two columns show the
            // same site code value under two property names, SiteCodeNumber and SiteCodeNumberHex.
            RegisterEntity(typeof(CardTemplate), typeof(EditGlobalEntityControl), ImageResources.DBEdit_SiteCode_16x16, ImageResources.DBEdit_SiteCode_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Card_Management, RibbonGroups.Cards)
                .CreateColumn("SiteCodeNumber")
                .CreateColumn("SiteCodeNumberHex");

            // Number 0 in both Site/Level2Debugging and Diagnostics/Communication. TelephoneNumber
            // takes 1 in both of those groups. The rest of Diagnostics/Communication is filled by
            // TelephoneNumberList 2, NetworkInterface 3, DNSName 4 and Apartment 5.
            RegisterEntity(typeof(CommsTask), typeof(EditCommsTaskControl), ImageResources.DBEdit_CommsTask, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Site, RibbonGroups.Level2Debugging)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Diagnostics, RibbonGroups.Communication)
                .CreateColumn("CommsType");

            // No placement. Four of the eight columns follow a reference from the warning to some
            // other object: Controller, AffectedEntity, AffectedServer and IntegrationWarning.
            // Each of those four has its own configurator, and Details has one too.
            RegisterEntity(typeof(SystemWarning), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Warning, true)
                .CreateColumn("CreationDate")
                .CreateColumn("WarningType")
                .CreateColumn("Text")
                .CreateColumn("Controller.Name", DelegateCache.Instance.ConfigureControllerColumn)
                .CreateColumn("AffectedEntity.Name", DelegateCache.Instance.ConfigureEntityColumn)
                .CreateColumn("AffectedServer.Name", DelegateCache.Instance.ConfigureServerColumn)
                .CreateColumn("IntegrationWarning.Name", DelegateCache.Instance.ConfigureIntegratedDeviceColumn)
                .CreateColumn("Details", DelegateCache.Instance.ConfigureSystemWarningDetailsColumn);

            // This warning subtype and the three after it are bare registrations. They share the
            // warning image and generic editor and have no chain. None of them repeats the columns
            // of SystemWarning in this method.
            RegisterEntity(typeof(SystemHealthWarning), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Warning, true);

            RegisterEntity(typeof(SystemSecurityWarning), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Warning, true);

            RegisterEntity(typeof(HardwareWarning), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Warning, true);

            RegisterEntity(typeof(IntegrationWarning), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Warning, true);

            // Number 1 in Users/Scheduler. That group holds CustomFieldDefinition 0, ScheduledTask
            // 1, CommunicationService 2 and CommunicationMessage 3 on the desktop, plus three
            // message subtypes placed with None at 0. All three Status.* columns have
            // configurators; LastStartTime's is ConfigureHiddenLastStartTimeColumn.
            RegisterEntity(typeof(ScheduledTask), typeof(EditScheduledTask), ImageResources.DBEdit_ScheduledTask, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Users, RibbonGroups.Scheduler)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureAscendingFirstColumn)
                .CreateColumn("ModifiedDate")
                .CreateColumn("ModifiedBy.Name")
                .CreateColumn("Disabled")
                .CreateColumn("Status.LastRunTime", DelegateCache.Instance.ConfigureLastRunTimeColumn)
                .CreateColumn("Status.LastRunResult", DelegateCache.Instance.ConfigureLastRunResultColumn)
                .CreateColumn("Status.LastStartTime", DelegateCache.Instance.ConfigureHiddenLastStartTimeColumn);

            // The first of many integration registrations that call SetMultiSelectEditor. Every
            // such call in this method passes the same type, IntegratedDeviceMultiSelectEdit. This
            // entry has no ribbon placement. Its five columns include PluginNameAndVersion,
            // configured by SetViewIndexWeight90.
            RegisterEntity(typeof(IntegratedDevice), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_IntegratedDevice_OtherIntegratedDevice, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .CreateColumn("Name", DelegateCache.Instance.ConfigureIntegratedDeviceNameColumn)
                .CreateColumn("DeviceType")
                .CreateColumn("Status.State", DelegateCache.Instance.ConfigureIntegratedDeviceStatusStateColumn)
                .CreateColumn("Status.Status", DelegateCache.Instance.ConfigureSummaryColumn)
                .CreateColumn("PluginNameAndVersion", DelegateCache.Instance.SetViewIndexWeight90);

            // In the web client placement, null fills the caption slot and
            // RibbonItemStyles.Default fills the style slot. Both are there only so the trailing
            // DelegateCache.Instance.HasIntegratedSystemFeature argument can be passed by position. Removing either would
            // shift the check into the wrong parameter.
            RegisterEntity(typeof(IntegratedSystem), typeof(EditIntegratedSystem), ImageResources.DBEdit_IntegratedDevice_OtherIntegratedDevice, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Integrations, RibbonGroups.Integrations)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.Integrations, RibbonGroups.Integrations, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default, DelegateCache.Instance.HasIntegratedSystemFeature);

            // Unlike the device types around it, this one does not call SetMultiSelectEditor and
            // has no placement. It only adds a Status.HasPosition column, configured by the B
            // variant of the hidden map coordinates configurator.
            RegisterEntity(typeof(IntegratedDeviceEndpoint), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, true)
                .CreateColumn("Status.HasPosition", DelegateCache.Instance.ConfigureHiddenMapCoordinatesColumnB);

            // Number 1 in Integrations/Navigation. CommunicationService takes 0 there on the
            // desktop, and ImageCredentialModule is placed there with None at 0. This entry and
            // ImageCredentialModule both use IntegrationModuleEditor.
            RegisterEntity(typeof(IntegrationModule), typeof(IntegrationModuleEditor), ImageResources.DBEdit_IntegratedDevice_OtherIntegratedDevice, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Integrations, RibbonGroups.Navigation);

            // Placed twice on the desktop: number 5 in BasicAdvancedConfig/Core and number 0 in
            // Integrations/CCTV. CCTVLayout takes 1 in the CCTV group. Parent.Name uses
            // SortAscendingFirst, while the intercom point and sensor types use the B and C
            // variants for the same path.
            RegisterEntity(typeof(CCTVCamera), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 5, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Integrations, RibbonGroups.CCTV)
                .CreateColumn("Parent.Name", DelegateCache.Instance.SortAscendingFirst);

            // Uses EditIntegratedSystem and a single None placement at number 0. Apart from
            // IntegratedSystem itself, every EditIntegratedSystem registration in this method
            // follows this pattern: a None placement at 0 on the Integrations page, in the group
            // that matches its kind.
            RegisterEntity(typeof(CCTVRecorder), typeof(EditIntegratedSystem), ImageResources.DBEdit_IntegratedDevice_CCTVRecorder, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.CCTV);

            // Another system-level registration following the EditIntegratedSystem and None-at-0
            // pattern, here in the Intercom group. The point device below takes the desktop slot 0
            // of that group.
            RegisterEntity(typeof(IntercomSystemDevice), typeof(EditIntegratedSystem), ImageResources.DBEdit_IntegratedDevice_IntercomSystem, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.Intercom);

            // A device-level entry with EditIntegratedDeviceControl and desktop number 0 in
            // Integrations/Intercom. Its one column, Parent.Name, is configured by
            // SortAscendingFirstB.
            RegisterEntity(typeof(IntercomPointDevice), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_IntegratedDevice_IntercomPoint, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Integrations, RibbonGroups.Intercom)
                .CreateColumn("Parent.Name", DelegateCache.Instance.SortAscendingFirstB);

            // The explicit cast to DevExpress.Utils.Svg.SvgImage fixes the compile-time type of
            // the image argument, and that type decides which RegisterEntity overload is bound. No
            // other registration in this method casts its image.
            RegisterEntity(typeof(IntegratedSensorDevice), typeof(EditIntegratedDeviceControl), (DevExpress.Utils.Svg.SvgImage)ImageResources.DBEdit_IntegratedDevice_FenceSensor, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Integrations, RibbonGroups.FenceSensor)
                .CreateColumn("Parent.Name", DelegateCache.Instance.SortAscendingFirstC);

            // System-level entry in Integrations/Integrations, placed with None at 0.
            // IntegratedSystem takes desktop number 1 and web client number 0 in the same group.
            RegisterEntity(typeof(GenericIntegratedDevice), typeof(EditIntegratedSystem), ImageResources.DBEdit_IntegratedDevice_OtherIntegratedDevice, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.Integrations);

            // System-level entry for the LockerSystem group. LockerDevice below holds number 0 in
            // the same group for both the desktop and the web client.
            RegisterEntity(typeof(LockerSystemDevice), typeof(EditIntegratedSystem), ImageResources.DBEdit_IntegratedDevice_KeylockerSystem, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.LockerSystem);

            // As with IntegratedSystem, null and RibbonItemStyles.Default are passed so that
            // DelegateCache.Instance.HasLockerDeviceFeature can be given by position.
            RegisterEntity(typeof(LockerDevice), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_IntegratedDevice_Keylocker, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Integrations, RibbonGroups.LockerSystem)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.Integrations, RibbonGroups.LockerSystem, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default, DelegateCache.Instance.HasLockerDeviceFeature);

            // Shares IntegrationModuleEditor with IntegrationModule, but is placed with None at 0
            // in Integrations/Navigation instead of on the desktop.
            RegisterEntity(typeof(ImageCredentialModule), typeof(IntegrationModuleEditor), ImageResources.DBEdit_IntegratedDevice_OtherIntegratedDevice, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.Navigation);

            // System-level entry for the RTLS group. The image is shared with RTLSAsset, which
            // holds the desktop and web client slots 0 in that group.
            RegisterEntity(typeof(RTLSSystemDevice), typeof(EditIntegratedSystem), ImageResources.DBEdit_IntegratedDevice_RTLSSystem, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.RTLS);

            // This type mixes several State columns, each with its own configurator. The hidden
            // State.HasPosition column comes last. The web client placement carries
            // DelegateCache.Instance.HasRtlsDeviceFeature.
            RegisterEntity(typeof(RTLSAsset), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_IntegratedDevice_RTLSSystem, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Integrations, RibbonGroups.RTLS)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.Integrations, RibbonGroups.RTLS, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default, DelegateCache.Instance.HasRtlsDeviceFeature)
                .CreateColumn("Name")
                .CreateColumn("Type")
                .CreateColumn("User.Name")
                .CreateColumn("AssociatedIntegratedDevice.Name", DelegateCache.Instance.SortAscendingFirstD)
                .CreateColumn("State.AreaOrLocation", DelegateCache.Instance.ConfigureLocationColumn)
                .CreateColumn("State.IsMoving", DelegateCache.Instance.ConfigureIsMovingColumn)
                .CreateColumn("State.DisplayBatteryVoltage", DelegateCache.Instance.ConfigureBatteryVoltageColumn)
                .CreateColumn("State.State", DelegateCache.Instance.ConfigureStateColumn)
                .CreateColumn("State.Status", DelegateCache.Instance.ConfigureSummaryColumnB)
                .CreateColumn("State.HasPosition", DelegateCache.Instance.ConfigureHiddenMapCoordinatesColumnC);

            // Calls SetMultiSelectEditor but defines no placement and no columns. It shares the
            // biometric image with the two biometric registrations that follow.
            RegisterEntity(typeof(ExternalCredentialEndpoint), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_IntegratedDevice_Biometric, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit));

            // System-level entry in Integrations/Biometric with None at 0. That group also hosts
            // the reader, the mobile credential types and the external encoder.
            RegisterEntity(typeof(BiometricSystemDevice), typeof(EditIntegratedSystem), ImageResources.DBEdit_IntegratedDevice_Biometric, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.Biometric);

            // Only the web client placement carries DelegateCache.Instance.HasBiometricReaderFeature. The desktop
            // placement for the same type has no such argument.
            RegisterEntity(typeof(BiometricReaderDevice), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_IntegratedDevice_Biometric, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Integrations, RibbonGroups.Biometric)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.Integrations, RibbonGroups.Biometric, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default, DelegateCache.Instance.HasBiometricReaderFeature);

            // Placed in the Biometric group, not a group of its own, with None at 0. It shares
            // Icon_MobileCredential with the pool registration below.
            RegisterEntity(typeof(MobileCredentialSystem), typeof(EditIntegratedSystem), ImageResources.Icon_MobileCredential, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.Biometric);

            // Number 1 in the Biometric group for both the desktop and the web client. The web
            // client placement fills the caption and style slots with null and
            // RibbonItemStyles.Default so that HasMobileCredentialPoolFeature can be passed by
            // position.
            RegisterEntity(typeof(MobileCredentialPool), typeof(EditIntegratedDeviceControl), ImageResources.Icon_MobileCredential, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Integrations, RibbonGroups.Biometric)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 1, RibbonPages.Integrations, RibbonGroups.Biometric, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default, DelegateCache.Instance.HasMobileCredentialPoolFeature);

            // The scanner takes index 0 on the desktop and index 1 on the web client, and only the
            // web client entry carries DelegateCache.Instance.HasScannerFeature.
            RegisterEntity(typeof(ScannerDevice), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_IntegratedDevice_Scanner_16x16, ImageResources.DBEdit_IntegratedDevice_Scanner_32x32, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Integrations, RibbonGroups.ScannerSystem)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 1, RibbonPages.Integrations, RibbonGroups.ScannerSystem, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default, DelegateCache.Instance.HasScannerFeature);

            // Uses the DBEdit_Card image and the Biometric group, placed with None at 0. Its
            // editor is the device control rather than the system editor.
            RegisterEntity(typeof(ExternalEncoderDevice), typeof(EditIntegratedDeviceControl), ImageResources.DBEdit_Card, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.Biometric);

            // System-level scanner entry placed with None at 0 in Integrations/ScannerSystem. Like
            // ScannerDevice, it passes the 16x16 and 32x32 scanner image pair.
            RegisterEntity(typeof(ScannerSystem), typeof(EditIntegratedSystem), ImageResources.DBEdit_IntegratedDevice_Scanner_16x16, ImageResources.DBEdit_IntegratedDevice_Scanner_32x32, true)
                .SetMultiSelectEditor(typeof(IntegratedDeviceMultiSelectEdit))
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Integrations, RibbonGroups.ScannerSystem);

            // Remote rights are limited to Viewable alone. DelegateCache.Instance.HasCctvOrIntercomFeature is attached to
            // the web client placement.
            RegisterEntity(typeof(CCTVLayout), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_CCTVLayout, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Integrations, RibbonGroups.CCTV)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 1, RibbonPages.Integrations, RibbonGroups.CCTV, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default, DelegateCache.Instance.HasCctvOrIntercomFeature)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureSecondarySortAscendingB)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable);

            // Number 0 in Layout/View, with a single configured Name column. It passes a 16x16 and
            // 32x32 image pair.
            RegisterEntity(typeof(EditorLayoutSet), typeof(EditEditorLayoutSetControl), ImageResources.DBEdit_Layout_Set_Manage_16x16, ImageResources.DBEdit_Layout_Set_Manage_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Layout, RibbonGroups.View)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureEditorLayoutSetNameColumn);

            // Number 0 in Users/Scheduler, ahead of ScheduledTask. Mandatory is given a
            // fixed-width configurator, and EntityType has its own dedicated configurator.
            RegisterEntity(typeof(CustomFieldDefinition), typeof(CustomFieldEditor), ImageResources.DBEdit_CustomField, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Users, RibbonGroups.Scheduler)
                .CreateColumn("Name", DelegateCache.Instance.SortSecondaryAscending)
                .CreateColumn("EntityType", DelegateCache.Instance.ConfigureCustomFieldDefinitionEntityTypeColumn)
                .CreateColumn("Mandatory", DelegateCache.Instance.ConfigureWidth100Column);

            // No placement. Four of the five columns use width-named configurators: Visible Width
            // 60, 20, 50 and the B variant of 20. FirmwareVersion has a type-specific
            // configurator.
            RegisterEntity(typeof(UnibusModule), typeof(EditGenericIntegritiObject), ImageResources.unibus_module_16x16, ImageResources.unibus_module_32x32, true)
                .CreateColumn("UnibusType", DelegateCache.Instance.ConfigureVisibleWidth60Column)
                .CreateColumn("UnibusNumber", DelegateCache.Instance.ConfigureVisibleWidth20Column)
                .CreateColumn("SerialNumber", DelegateCache.Instance.ConfigureVisibleWidth50Column)
                .CreateColumn("FirmwareVersion", DelegateCache.Instance.ConfigureUnibusModuleFirmwareVersionColumn)
                .CreateColumn("Address", DelegateCache.Instance.ConfigureVisibleWidth20ColumnB);

            // Number 3 on both clients, but in different groups: BasicAdvancedConfig/Queries on
            // the desktop and BasicAdvancedConfig/General on the web client. ReportDefinition
            // takes 4 and 2 in those same groups.
            RegisterEntity(typeof(DBObjectFilter), typeof(EditDBFilter), ImageResources.DBEdit_Filter, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.BasicAdvancedConfig, RibbonGroups.Queries)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 3, RibbonPages.BasicAdvancedConfig, RibbonGroups.General)
                .CreateColumn("Name", DelegateCache.Instance.SortSecondaryAscendingB)
                .CreateColumn("TargetType", DelegateCache.Instance.ConfigureSortedTypedColumnB);

            // Written with its full Reports namespace. Name and ReportType use the C and E
            // variants of the secondary and first sort configurators.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Reports.ReportDefinition), typeof(EditReportDefinition), ImageResources.DBEdit_AdvancedReport, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.BasicAdvancedConfig, RibbonGroups.Queries)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 2, RibbonPages.BasicAdvancedConfig, RibbonGroups.General)
                .CreateColumn("Name", DelegateCache.Instance.SortSecondaryAscendingC)
                .CreateColumn("ReportType", DelegateCache.Instance.SortAscendingFirstE);

            // Placed twice on the desktop: number 2 in Users/Scheduler and number 0 in
            // Integrations/Navigation. Status uses ConfigureStatusColumnB, a different
            // configurator from Entity's State.Summary column.
            RegisterEntity(typeof(CommunicationService), typeof(CommunicationServiceEditor), ImageResources.DBEdit_CommunicationHandler, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Users, RibbonGroups.Scheduler)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Integrations, RibbonGroups.Navigation)
                .CreateColumn("Name", DelegateCache.Instance.SortSecondaryAscendingD)
                .CreateColumn("HandlerType", DelegateCache.Instance.SortAscendingFirstF)
                .CreateColumn("Status", DelegateCache.Instance.ConfigureStatusColumnB)
                .CreateColumn("ModifiedDate")
                .CreateColumn("ModifiedBy.Name")
                .CreateColumn("ConnectedServerString");

            // Number 0 in Operate/Alert. AlertGroup, AlertView and ResponsePlan take 1, 2 and 3.
            // Only Icon among the three columns has a configurator.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Alert.AlertDefinition), typeof(AlertSourceEditor), ImageResources.DBEdit_Alert_Definition, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Operate, RibbonGroups.Alert)
                .CreateColumn("Name")
                .CreateColumn("Icon", DelegateCache.Instance.ConfigureTypeTwoVisibleColumn)
                .CreateColumn("Priority");

            // Number 1 in Operate/Alert. It uses the plain Name, ModifiedDate and ModifiedBy.Name
            // trio, which also appears on ResponsePlan.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Alert.AlertGroup), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Alert_Group, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Operate, RibbonGroups.Alert)
                .CreateColumn("Name")
                .CreateColumn("ModifiedDate")
                .CreateColumn("ModifiedBy.Name");

            // No ribbon placement. Of the nine columns, seven have configurators, mostly
            // width-named ones, and HasPosition uses the D variant of the hidden map coordinates
            // configurator. DateTimeUpdated and Priority are the two whose configurator names
            // include Descending.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Alert.Alert), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Alert_16x16, ImageResources.DBEdit_Alert_32x32, true)
                .CreateColumn("DisplayID", DelegateCache.Instance.ConfigureWidth80Column)
                .CreateColumn("DateTimeUpdated", DelegateCache.Instance.ConfigureWidth170DescendingColumn)
                .CreateColumn("Message", DelegateCache.Instance.EnableAutoFillColumnB)
                .CreateColumn("TotalActivations", DelegateCache.Instance.ConfigureWidth80ColumnB)
                .CreateColumn("Priority", DelegateCache.Instance.ConfigureDescendingWidth80Column)
                .CreateColumn("State", DelegateCache.Instance.ConfigureWidth80ColumnC)
                .CreateColumn("HasPosition", DelegateCache.Instance.ConfigureHiddenMapCoordinatesColumnD)
                .CreateColumn("LatestResponse")
                .CreateColumn("Actor.Name");

            // Desktop number 2 in Operate/Alert. Web client number 0 in BasicAdvancedConfig/Alert,
            // where it is the only entry in this method. Both columns use width-160 configurators.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Alert.AlertView), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Alert_View, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Operate, RibbonGroups.Alert)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.Alert)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureWidth160ColumnC)
                .CreateColumn("GroupsDescription", DelegateCache.Instance.ConfigureWidth160ColumnD);

            // Shares with AlertResponse the same generic images and the same four-flag rights
            // mask. The DateTimeGenerated configurator here is the unsuffixed width-170 one, while
            // AlertResponse uses its B variant.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Alert.AlertDetail), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Generic_16x16, ImageResources.DBEdit_Generic_32x32, true)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable)
                .CreateColumn("DateTimeGenerated", DelegateCache.Instance.ConfigureWidth170Column)
                .CreateColumn("Message")
                .CreateColumn("IsRestore");

            // Mirrors the registration above in images and rights. Of its four columns, only
            // DateTime has a configurator.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Alert.AlertResponse), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Generic_16x16, ImageResources.DBEdit_Generic_32x32, true)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable)
                .CreateColumn("DateTime", DelegateCache.Instance.ConfigureWidth170ColumnB)
                .CreateColumn("Type")
                .CreateColumn("Message")
                .CreateColumn("Actor");

            // Number 3 in Operate/Alert, with a dedicated EditResponsePlanControl editor and the
            // plain Name, ModifiedDate and ModifiedBy.Name columns.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Alert.ResponsePlan), typeof(EditResponsePlanControl), ImageResources.DBEdit_ResponsePlan, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Operate, RibbonGroups.Alert)
                .CreateColumn("Name")
                .CreateColumn("ModifiedDate")
                .CreateColumn("ModifiedBy.Name");

            // Desktop number 3 in Card_Management/Process. Web client number 0 in
            // BasicAdvancedConfig/OperatorManagement, where ChallengeResponse takes 1.
            RegisterEntity(typeof(ChallengeDefinition), typeof(EditChallengeWidget), ImageResources.DBEdit_ChallengeDefinition, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Card_Management, RibbonGroups.Process)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.OperatorManagement)
                .CreateColumn("Name");

            // The web client placement is listed before the None placement; elsewhere the desktop
            // or None placement usually comes first. Door.Name is the only column here with a
            // configurator, HideColumnByDefault.
            RegisterEntity(typeof(ChallengeResponse), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_ChallengeResponse, true)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.OperatorManagement)
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Card_Management, RibbonGroups.Process)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable)
                .CreateColumn("User.Name")
                .CreateColumn("Operator.Name")
                .CreateColumn("Status")
                .CreateColumn("DateTimeRequested")
                .CreateColumn("DateTimeActioned")
                .CreateColumn("IsRandomSelection")
                .CreateColumn("Door.Name", DelegateCache.Instance.HideColumnByDefault);

            // One of only two types with an IngressClient placement, at number 0 in Home/Controls;
            // the other is SchematicMapGroup, at 1. The desktop and web client placements also use
            // 0 and 1 for this pair.
            RegisterEntity(typeof(SchematicMap), typeof(EditSchematicMapControl), ImageResources.DBEdit_SchematicMap, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Operate, RibbonGroups.Schematics)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.General)
                .DefineRibbonPlacement(ClientApplicationType.IngressClient, 0, RibbonPages.Home, RibbonGroups.Controls)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureSchematicMapNameColumn);

            // Same three-client placement pattern as SchematicMap, shifted to number 1 in each
            // group. The Name column uses SortFirstAscendingB.
            RegisterEntity(typeof(SchematicMapGroup), typeof(SchematicMapGroupEditor), ImageResources.DBEdit_SchematicGroup, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Operate, RibbonGroups.Schematics)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.General)
                .DefineRibbonPlacement(ClientApplicationType.IngressClient, 1, RibbonPages.Home, RibbonGroups.Controls)
                .CreateColumn("Name", DelegateCache.Instance.SortFirstAscendingB);

            // Number 0 in Users/Import, the only entry in that group in this method. Name uses
            // SortFirstAscendingC.
            RegisterEntity(typeof(ImportSettingsCSV), typeof(ImportCsvEditor), ImageResources.DBEdit_CSVImportSettings, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Users, RibbonGroups.Import)
                .CreateColumn("Name", DelegateCache.Instance.SortFirstAscendingC)
                .CreateColumn("ModifiedDate")
                .CreateColumn("ModifiedBy.Name");

            // Number 3 in Operate/Schematics, after SchematicMapLayer at 2. DBObjectType gets
            // ConfigureTypeColumnAscending.
            RegisterEntity(typeof(SchematicMapElementPresenter), typeof(EditSchematicElementPresenter), ImageResources.DBEdit_Schematic_Presenter_16x16, ImageResources.DBEdit_Schematic_Presenter_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Operate, RibbonGroups.Schematics)
                .CreateColumn("Name", DelegateCache.Instance.SortSecondaryAscendingE)
                .CreateColumn("DBObjectType", DelegateCache.Instance.ConfigureTypeColumnAscending);

            // Number 4 in Operate/Schematics. It has one unconfigured Name column and the same
            // image pair as the presenter above.
            RegisterEntity(typeof(SchematicMapMultiItemElementPresenter), typeof(EditSchematicMultiItemElementPresenter), ImageResources.DBEdit_Schematic_Presenter_16x16, ImageResources.DBEdit_Schematic_Presenter_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Operate, RibbonGroups.Schematics)
                .CreateColumn("Name");

            // Number 2 in Operate/Schematics, with a single unconfigured Name column.
            RegisterEntity(typeof(SchematicMapLayer), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_SchematicLayer, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Operate, RibbonGroups.Schematics)
                .CreateColumn("Name");

            // Number 0 in Hardware/Terminal. GraphicTerminal and LCDMessage take 1 and 2.
            // LCDMessage reuses this LCD terminal image pair.
            RegisterEntity(typeof(LCDTerminal), typeof(EditControllerEntityWithQPairs), ImageResources.DBEdit_LCDTerminal_16x16, ImageResources.DBEdit_LCDTerminal_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Hardware, RibbonGroups.Terminal);

            // Uses EditControllerEntityWithQPairs like LCDTerminal. No columns are defined here.
            RegisterEntity(typeof(GraphicTerminal), typeof(EditControllerEntityWithQPairs), ImageResources.DBEdit_GraphicTerminal_16x16, ImageResources.DBEdit_GraphicTerminal_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Hardware, RibbonGroups.Terminal);

            // Number 0 in Hardware/Expander. The radio expander takes 1 there with its own editor,
            // EditRfExpander.
            RegisterEntity(typeof(ExpanderModule), typeof(ControllerEditor), ImageResources.DBEdit_Expander_16x16, ImageResources.DBEdit_Expander_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Hardware, RibbonGroups.Expander);

            // The only registration that uses EditRfExpander.
            RegisterEntity(typeof(RadioExpanderModule), typeof(EditRfExpander), ImageResources.DBEdit_RadioExpander_16x16, ImageResources.DBEdit_RadioExpander_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Hardware, RibbonGroups.Expander);

            // Number 1 in Hardware/PowerSupply. ControlModule takes 0. The image pair comes from
            // the DBEdit_EthernetBridge resources.
            RegisterEntity(typeof(PowerSupplyModule), typeof(ControllerEditor), ImageResources.DBEdit_EthernetBridge_16x16, ImageResources.DBEdit_EthernetBridge_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Hardware, RibbonGroups.PowerSupply);

            // Placed with None at number 0 in Advanced/Core, the same number Input uses there on
            // the desktop.
            RegisterEntity(typeof(VirtualModule), typeof(ControllerEditor), ImageResources.DBEdit_VirtualModule_16x16, ImageResources.DBEdit_VirtualModule_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Advanced, RibbonGroups.Core);

            // Placed four times: in the Person group of BasicAdvancedConfig, Site and
            // Card_Management, and in the web client's Organize/Personnel. It has no columns.
            RegisterEntity(typeof(PermissionGroup), typeof(EditPermissionGroup), ImageResources.DBEdit_PermissionGroup, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Person)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Site, RibbonGroups.Person)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Card_Management, RibbonGroups.Person)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 1, RibbonPages.Organize, RibbonGroups.Personnel);

            // Placed on three desktop pages: BasicAdvancedConfig/Core 3, Advanced/Core 1 and
            // Hardware/AuxOutput 1. Its State.HasPosition column uses HideMapCoordinatesColumn.
            RegisterEntity(typeof(Auxiliary), typeof(ControllerEditor), ImageResources.DBEdit_Auxiliary, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Advanced, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Hardware, RibbonGroups.AuxOutput)
                .CreateColumn("State.HasPosition", DelegateCache.Instance.HideMapCoordinatesColumn);

            // Number 2 in Advanced/Core. ListEntityEditor is shared with the other list types:
            // DoorList, AreaList, TelephoneNumberList, LiftCarList, LiftFloorList and
            // LocationList.
            RegisterEntity(typeof(AuxiliaryList), typeof(ListEntityEditor), ImageResources.DBEdit_AuxilaryList, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Advanced, RibbonGroups.Core);

            // The only registration here that uses EditControllerEntity. It is placed four times
            // on the desktop: BasicAdvancedConfig/Core 4, Site/Core 1, Advanced/Core 0 and
            // Hardware/AuxOutput 1.
            RegisterEntity(typeof(Input), typeof(EditControllerEntity), ImageResources.DBEdit_Input, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Site, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Advanced, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Hardware, RibbonGroups.AuxOutput)
                .CreateColumn("State.HasPosition", DelegateCache.Instance.ConfigureInputStateHasPositionColumn);

            // Number 2 in Hardware/Terminal, reusing the LCD terminal image pair with
            // ControllerEditor.
            RegisterEntity(typeof(LCDMessage), typeof(ControllerEditor), ImageResources.DBEdit_LCDTerminal_16x16, ImageResources.DBEdit_LCDTerminal_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Hardware, RibbonGroups.Terminal);

            // Three placements. The Configuration group is used on all three: desktop
            // BasicAdvancedConfig at 1, Diagnostics at 2, and web client BasicAdvancedConfig at 2.
            // The web client numbering there runs TimePeriod 0, Schedule 1, Holiday 2.
            RegisterEntity(typeof(Holiday), typeof(EditHoliday), ImageResources.DBEdit_Holiday, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Configuration)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Diagnostics, RibbonGroups.Configuration)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 2, RibbonPages.BasicAdvancedConfig, RibbonGroups.Configuration)
                .CreateColumn("StartDateTime")
                .CreateColumn("EndDateTime")
                .CreateColumn("RepeatAnnually");

            // Number 0 in every Configuration group it joins, on both clients. Its editor is
            // ScheduleEditor, while the Schedule type itself uses EditGlobalEntityControl.
            RegisterEntity(typeof(TimePeriod), typeof(ScheduleEditor), ImageResources.DBEdit_TimePeriod, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.Configuration)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Diagnostics, RibbonGroups.Configuration)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.Configuration);

            // Number 1 in Diagnostics/Configuration and in web client
            // BasicAdvancedConfig/Configuration. It has no desktop BasicAdvancedConfig placement.
            RegisterEntity(typeof(Schedule), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Calendar_16x16, ImageResources.DBEdit_Calendar_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Diagnostics, RibbonGroups.Configuration)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Configuration);

            // Number 2 in the Person group on both the BasicAdvancedConfig and Card_Management
            // pages.
            RegisterEntity(typeof(DoorList), typeof(ListEntityEditor), ImageResources.DBEdit_DoorList, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.BasicAdvancedConfig, RibbonGroups.Person)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Card_Management, RibbonGroups.Person);

            // Desktop BasicAdvancedConfig/Core 2 and Site/Core 0, and web client
            // BasicAdvancedConfig/Core 1. State.ExtendedStatus uses SetUserCountColumnWeight here,
            // unlike LANModuleBase.
            RegisterEntity(typeof(Area), typeof(AreaEditor), ImageResources.DBEdit_Area, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Site, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 1, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core)
                .CreateColumn("State.ExtendedStatus", DelegateCache.Instance.SetUserCountColumnWeight)
                .CreateColumn("State.HasPosition", DelegateCache.Instance.ConfigureAreaStateHasPositionColumn);

            // Number 3 in the Person group on the BasicAdvancedConfig and Site pages, after
            // DoorList and MenuGroup in those groups.
            RegisterEntity(typeof(AreaList), typeof(ListEntityEditor), ImageResources.DBEdit_AreaList, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.BasicAdvancedConfig, RibbonGroups.Person)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Site, RibbonGroups.Person);

            // Number 2 in Card_Management/Cards, with EditGlobalEntityControl and no columns.
            RegisterEntity(typeof(CardFormat), typeof(EditGlobalEntityControl), ImageResources.DBEdit_CardFormat_16x16, ImageResources.DBEdit_CardFormat_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Card_Management, RibbonGroups.Cards);

            // Number 5 in Card_Management/Cards, the highest in that group. It uses
            // ControllerEditor with the RF remote template image pair.
            RegisterEntity(typeof(FobTemplate), typeof(ControllerEditor), ImageResources.DBEdit_RF_Remote_Template_16x16, ImageResources.DBEdit_RF_Remote_Template_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 5, RibbonPages.Card_Management, RibbonGroups.Cards);

            // Number 3 in Advanced/Main. CustomEnhancement reuses this DBEdit_Macro image.
            RegisterEntity(typeof(Macro), typeof(EditMacro), ImageResources.DBEdit_Macro, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Advanced, RibbonGroups.Main);

            // Number 2 in Site/Person and number 1 in Card_Management/Person.
            RegisterEntity(typeof(MenuGroup), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Menu_Group_16x16, ImageResources.DBEdit_Menu_Group_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Site, RibbonGroups.Person)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Card_Management, RibbonGroups.Person);

            // Number 0 in Site/Process. EndOfLine takes 1.
            RegisterEntity(typeof(ProcessGroup), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Process_Group_16x16, ImageResources.DBEdit_Process_Group_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Site, RibbonGroups.Process);

            // Number 0 in Card_Management/Process. QualifiedDoorType follows with
            // EditGlobalEntityWithQPairs.
            RegisterEntity(typeof(DoorType), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Door_Type_16x16, ImageResources.DBEdit_Door_Type_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Card_Management, RibbonGroups.Process);

            // The qualified variant uses EditGlobalEntityWithQPairs. QualifiedLiftType uses the
            // same editor.
            RegisterEntity(typeof(QualifiedDoorType), typeof(EditGlobalEntityWithQPairs), ImageResources.DBEdit_Door_Type_Qualified_16x16, ImageResources.DBEdit_Door_Type_Qualified_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Card_Management, RibbonGroups.Process);

            // Number 0 in Advanced/Analog. Compare takes 1 there.
            RegisterEntity(typeof(Calibration), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Analog_Calibrate_16x16, ImageResources.DBEdit_Analog_Calibrate_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Advanced, RibbonGroups.Analog);

            // Uses ControllerEditor, while Calibration uses EditGlobalEntityControl, even though
            // both sit in Advanced/Analog.
            RegisterEntity(typeof(Compare), typeof(ControllerEditor), ImageResources.DBEdit_Analog_Compare_16x16, ImageResources.DBEdit_Analog_Compare_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Advanced, RibbonGroups.Analog);

            // Desktop number 1 in Advanced/Main and web client number 4 in
            // BasicAdvancedConfig/Core.
            RegisterEntity(typeof(NamedAction), typeof(ControllerEditor), ImageResources.DBEdit_NamedAction, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Advanced, RibbonGroups.Main)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 4, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core);

            // Number 2 in Advanced/Main, between NamedAction and Macro.
            RegisterEntity(typeof(ActionList), typeof(ControllerEditor), ImageResources.DBEdit_ActionList, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Advanced, RibbonGroups.Main);

            // Besides CCTVLayout, the only registration whose rights are Viewable alone. It is
            // number 0 in Hardware/PowerSupply.
            RegisterEntity(typeof(ControlModule), typeof(ControllerModuleEditControl), ImageResources.DBEdit_Controller, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Hardware, RibbonGroups.PowerSupply)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable);

            // Number 1 in Site/Process, after ProcessGroup.
            RegisterEntity(typeof(EndOfLine), typeof(EditGlobalEntityControl), ImageResources.DBEdit_EndOfLineConfig, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Site, RibbonGroups.Process);

            // Number 2 in Card_Management/Process. It uses EditControllerEntityWithQPairs, like
            // the terminals and LiftCar.
            RegisterEntity(typeof(Interlock), typeof(EditControllerEntityWithQPairs), ImageResources.DBEdit_Interlock_16x16, ImageResources.DBEdit_Interlock_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Card_Management, RibbonGroups.Process);

            // Number 0 in Advanced/Aircon, the only entry in that group here.
            RegisterEntity(typeof(AirConditioner), typeof(ControllerEditor), ImageResources.DBEdit_Aircon_16x16, ImageResources.DBEdit_Aircon_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Advanced, RibbonGroups.Aircon);

            // Number 5 in Advanced/Core, the highest in that group.
            RegisterEntity(typeof(ForeignEntity), typeof(EditGlobalEntityControl), ImageResources.DBEdit_ForeignEntity, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 5, RibbonPages.Advanced, RibbonGroups.Core);

            // Desktop number 3 in Card_Management/Core and web client number 5 in
            // BasicAdvancedConfig/Core.
            RegisterEntity(typeof(Locker), typeof(ControllerEditor), ImageResources.DBEdit_Locker_16x16, ImageResources.DBEdit_Locker_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Card_Management, RibbonGroups.Core)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 5, RibbonPages.BasicAdvancedConfig, RibbonGroups.Core);

            // Number 4 in Card_Management/Core, after Locker at 3. It has no web client placement.
            RegisterEntity(typeof(LockerBank), typeof(ControllerEditor), ImageResources.DBEdit_LockerBank_16x16, ImageResources.DBEdit_LockerBank_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Card_Management, RibbonGroups.Core);

            // Number 1 in both Site/Level2Debugging and Diagnostics/Communication, after CommsTask
            // at 0 in each.
            RegisterEntity(typeof(TelephoneNumber), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Telnum_16x16, ImageResources.DBEdit_Telnum_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Site, RibbonGroups.Level2Debugging)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Diagnostics, RibbonGroups.Communication);

            // Number 2 in Diagnostics/Communication only. Unlike TelephoneNumber, it has no Site
            // page placement.
            RegisterEntity(typeof(TelephoneNumberList), typeof(ListEntityEditor), ImageResources.DBEdit_TelnumList_16x16, ImageResources.DBEdit_TelnumList_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Diagnostics, RibbonGroups.Communication);

            // Number 3 in Diagnostics/Communication, with ControllerEditor and a single image.
            RegisterEntity(typeof(NetworkInterface), typeof(ControllerEditor), ImageResources.DBEdit_NetworkInterface, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Diagnostics, RibbonGroups.Communication);

            // Written with its full namespace. Number 4 in Advanced/Core, with
            // AutomationPrimitiveEditor.
            RegisterEntity(typeof(IXLAVO.Quavotra.DbObjects.AutomationPrimitive), typeof(AutomationPrimitiveEditor), ImageResources.DBEdit_AutomationPoint, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Advanced, RibbonGroups.Core);

            // Number 4 in Diagnostics/Communication. Its one column is DnsName, which differs in
            // case from the type name DNSName.
            RegisterEntity(typeof(DNSName), typeof(EditGlobalEntityControl), ImageResources.DBEdit_DNSName, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Diagnostics, RibbonGroups.Communication)
                .CreateColumn("DnsName");

            // Number 5 in Diagnostics/Communication. Its three plain columns relate floor data to
            // the intercom unit.
            RegisterEntity(typeof(Apartment), typeof(ControllerEditor), ImageResources.DBEdit_Apartment_16x16, ImageResources.DBEdit_Apartment_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 5, RibbonPages.Diagnostics, RibbonGroups.Communication)
                .CreateColumn("Floor")
                .CreateColumn("IntercomSystemFloor")
                .CreateColumn("IntercomSystemUnit");

            // Number 3 in Advanced/Core, with ControllerEditor and no columns.
            RegisterEntity(typeof(CompoundEntity), typeof(ControllerEditor), ImageResources.DBEdit_CompundEntity, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Advanced, RibbonGroups.Core);

            // Number 4 in Advanced/Main. GeneralTimer takes 5.
            RegisterEntity(typeof(GeneralVariable), typeof(ControllerEditor), ImageResources.DBEdit_GeneralVariable, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Advanced, RibbonGroups.Main);

            // Number 5 in Advanced/Main, the highest in that group.
            RegisterEntity(typeof(GeneralTimer), typeof(ControllerEditor), ImageResources.DBEdit_GeneralTimer, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 5, RibbonPages.Advanced, RibbonGroups.Main);

            // The eight Lift/Lift registrations from here to LiftView use numbers 0 through 7 with
            // no repeats, so a new lift type needs a number chosen against these.
            RegisterEntity(typeof(LiftCar), typeof(EditControllerEntityWithQPairs), ImageResources.DBEdit_Lift_Car_16x16, ImageResources.DBEdit_Lift_Car_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Lift, RibbonGroups.Lift);

            // Number 1 in Lift/Lift, with ListEntityEditor.
            RegisterEntity(typeof(LiftCarList), typeof(ListEntityEditor), ImageResources.DBEdit_Lift_Car_List_16x16, ImageResources.DBEdit_Lift_Car_List_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Lift, RibbonGroups.Lift);

            // Number 2 in Lift/Lift, with ControllerEditor.
            RegisterEntity(typeof(LiftFloor), typeof(ControllerEditor), ImageResources.DBEdit_Lift_Floor_16x16, ImageResources.DBEdit_Lift_Floor_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Lift, RibbonGroups.Lift);

            // Number 3 in Lift/Lift, with ListEntityEditor.
            RegisterEntity(typeof(LiftFloorList), typeof(ListEntityEditor), ImageResources.DBEdit_Lift_Floor_List_16x16, ImageResources.DBEdit_Lift_Floor_List_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Lift, RibbonGroups.Lift);

            // Number 4 in Lift/Lift. It is the only registration that uses EditLiftGroupControl.
            RegisterEntity(typeof(LiftGroup), typeof(EditLiftGroupControl), ImageResources.DBEdit_Lift_Group_16x16, ImageResources.DBEdit_Lift_Group_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Lift, RibbonGroups.Lift);

            // Number 5 in Lift/Lift, with EditGlobalEntityControl.
            RegisterEntity(typeof(LiftType), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Lift_Type_16x16, ImageResources.DBEdit_Lift_Type_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 5, RibbonPages.Lift, RibbonGroups.Lift);

            // Number 6 in Lift/Lift. It shares EditGlobalEntityWithQPairs with QualifiedDoorType.
            RegisterEntity(typeof(QualifiedLiftType), typeof(EditGlobalEntityWithQPairs), ImageResources.DBEdit_Lift_Type_Qualified_16x16, ImageResources.DBEdit_Lift_Type_Qualified_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 6, RibbonPages.Lift, RibbonGroups.Lift);

            // Desktop number 7 in Lift/Lift and web client number 4 in
            // BasicAdvancedConfig/General. It reuses the LiftCar image pair.
            RegisterEntity(typeof(LiftView), typeof(EditLiftView), ImageResources.DBEdit_Lift_Car_16x16, ImageResources.DBEdit_Lift_Car_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 7, RibbonPages.Lift, RibbonGroups.Lift)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 4, RibbonPages.BasicAdvancedConfig, RibbonGroups.General)
                .CreateColumn("Name");

            // Desktop number 4 in Card_Management/Process and web client number 6 in
            // BasicAdvancedConfig/General.
            RegisterEntity(typeof(MusterView), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_MusterView, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Card_Management, RibbonGroups.Process)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 6, RibbonPages.BasicAdvancedConfig, RibbonGroups.General)
                .CreateColumn("Name");

            // No placement. Its only column, State, uses SetWeightAndAllowColors. Card below is
            // registered after it.
            RegisterEntity(typeof(CredentialBase), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Card_16x16, ImageResources.DBEdit_Card_32x32, true)
                .CreateColumn("State", DelegateCache.Instance.SetWeightAndAllowColors);

            // Number 0 in Card_Management/Cards and web client number 2 in Organize/Personnel.
            // CardType.Name and CardNumber use the SortFirstAscending and SortSecondAscending
            // configurators.
            RegisterEntity(typeof(Card), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_CardPool_16x16, ImageResources.DBEdit_CardPool_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Card_Management, RibbonGroups.Cards)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 2, RibbonPages.Organize, RibbonGroups.Personnel)
                .CreateColumn("CardType.Name", DelegateCache.Instance.SortFirstAscending)
                .CreateColumn("CardNumber", DelegateCache.Instance.SortSecondAscending)
                .CreateColumn("User.Name");

            // Desktop number 4 in Card_Management/Cards and web client number 3 in
            // Organize/Personnel. User.Name is the only column.
            RegisterEntity(typeof(RfRemote), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_RF_Remote_16x16, ImageResources.DBEdit_RF_Remote_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Card_Management, RibbonGroups.Cards)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 3, RibbonPages.Organize, RibbonGroups.Personnel)
                .CreateColumn("User.Name");

            // No placement. The rights are the four-flag set without Deletable or ViewSDK. All six
            // columns are plain.
            RegisterEntity(typeof(CardAssignmentHistory), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Card_16x16, ImageResources.DBEdit_Card_32x32, true)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable)
                .CreateColumn("LocalTime")
                .CreateColumn("Actor")
                .CreateColumn("CardNumber")
                .CreateColumn("Action")
                .CreateColumn("AuditedUserName")
                .CreateColumn("UserID");

            // Number 0 in Users/Server. ClientConnection, Workstation, MobileDevice and ReviewDB
            // take 1 to 4. HostName uses SetSortIndexSecond and ServerType uses SetSortIndexFirst,
            // so the sort configurators are not in column order.
            RegisterEntity(typeof(ServerInstance), typeof(ServerInstanceEditor), ImageResources.DBEdit_ServerInstance, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Users, RibbonGroups.Server)
                .CreateColumn("HostName", DelegateCache.Instance.SetSortIndexSecond)
                .CreateColumn("ServerType", DelegateCache.Instance.SetSortIndexFirst)
                .CreateColumn("OSVersion")
                .CreateColumn("DotNetVersion")
                .CreateColumn("Heartbeat")
                .CreateColumn("Status", DelegateCache.Instance.AllowCustomColors);

            // Passes null in the caption slot and RibbonItemStyles.SmallWithText in the style
            // slot, with no trailing delegate. MobileDevice uses the same style, and so does
            // ReviewDB, which is the only one of the three with an extra RegisterEntity argument.
            // The rights omit Modifyable and Deletable.
            RegisterEntity(typeof(Workstation), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Workstation, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Users, RibbonGroups.Server, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                .CreateColumn("HostName")
                .CreateColumn("IPAddress")
                .CreateColumn("LastSuccessfulLoginDate")
                .CreateColumn("LastSuccessfulLogin")
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // Number 1 in Users/Server, with no style override. Its rights include all six flags,
            // set after its six columns.
            RegisterEntity(typeof(ClientConnection), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_ClientConnection, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Users, RibbonGroups.Server)
                .CreateColumn("ApplicationType")
                .CreateColumn("StartTime")
                .CreateColumn("IPAddress")
                .CreateColumn("HostName")
                .CreateColumn("LoggedInOperator.Name")
                .CreateColumn("Server")
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // Number 3 in Users/Server with SmallWithText. Its rights are just Viewable and
            // Creatable.
            RegisterEntity(typeof(MobileDevice), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_MobileDevice, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Users, RibbonGroups.Server, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                .CreateColumn("Name")
                .CreateColumn("OSVersion")
                .CreateColumn("Model")
                .CreateColumn("State")
                .CreateColumn("PhoneNumber")
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Creatable);

            // No placement, full six-flag rights and four plain columns. SystemLayout and
            // PersonalLayout below carry the same rights.
            RegisterEntity(typeof(Layout), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Layout_System, true)
                .CreateColumn("Name")
                .CreateColumn("ApplicationType")
                .CreateColumn("Operator")
                .CreateColumn("CurrentSite")
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // Placed with None at 0 in Layout/Load, as PersonalLayout is. Its only column, Site,
            // is added after the rights.
            RegisterEntity(typeof(SystemLayout), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Layout_System, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Layout, RibbonGroups.Load)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK)
                .CreateColumn("Site");

            // Same placement and rights as SystemLayout, but with no columns and a personal layout
            // image.
            RegisterEntity(typeof(PersonalLayout), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_Layout_Personal, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Layout, RibbonGroups.Load)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // Number 3 in Card_Management/Cards. Name uses ResetSortFirstAscending, which is not
            // used by any other registration here.
            RegisterEntity(typeof(PhotoIDDesign), typeof(EditPhotoIdTemplate), ImageResources.DBEdit_Photo_ID_16x16, ImageResources.DBEdit_Photo_ID_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Card_Management, RibbonGroups.Cards)
                .CreateColumn("Name", DelegateCache.Instance.ResetSortFirstAscending)
                .CreateColumn("ModifiedDate")
                .CreateColumn("ModifiedBy.Name");

            // Number 3 in Users/Scheduler. Status uses AllowColorOverride and DateSent uses
            // SortFirstDescending. The three message subtypes below take this rights mask without
            // its columns.
            RegisterEntity(typeof(CommunicationMessage), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_CommunicationMessage, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Users, RibbonGroups.Scheduler)
                .CreateColumn("MessageType")
                .CreateColumn("Destination")
                .CreateColumn("SenderToUse.Name")
                .CreateColumn("RetryCount")
                .CreateColumn("Status", DelegateCache.Instance.AllowColorOverride)
                .CreateColumn("DateSent", DelegateCache.Instance.SortFirstDescending)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable);

            // Placed with None at 0 in Users/Scheduler. Email and pager messages below repeat this
            // chain exactly.
            RegisterEntity(typeof(SMSCommunicationMessage), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_CommunicationMessage, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Users, RibbonGroups.Scheduler)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable);

            // Identical to the chain above except for the entity type.
            RegisterEntity(typeof(EmailCommunicationMessage), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_CommunicationMessage, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Users, RibbonGroups.Scheduler)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable);

            // Identical to the two chains above except for the entity type.
            RegisterEntity(typeof(PagerCommunicationMessage), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_CommunicationMessage, true)
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Users, RibbonGroups.Scheduler)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable);

            // Written with its full Qualifications namespace. Number 3 in Card_Management/Person,
            // with two plain columns.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.Qualifications.UserQualification), typeof(UserQualificationEditor), ImageResources.DBEdit_UserQualification_16x16, ImageResources.DBEdit_UserQualification_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Card_Management, RibbonGroups.Person)
                .CreateColumn("ConfigurationType")
                .CreateColumn("AssociatedField");

            // Number 1 in Card_Management/Core. State.CountValue uses SetUserCountWeightAndName.
            RegisterEntity(typeof(Location), typeof(EditGlobalEntityControl), ImageResources.DBEdit_Location_16x16, ImageResources.DBEdit_Location_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Card_Management, RibbonGroups.Core)
                .CreateColumn("State.CountValue", DelegateCache.Instance.SetUserCountWeightAndName);

            // Number 2 in Card_Management/Core, with ListEntityEditor.
            RegisterEntity(typeof(LocationList), typeof(ListEntityEditor), ImageResources.DBEdit_LocationList_16x16, ImageResources.DBEdit_LocationList_32x32, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Card_Management, RibbonGroups.Core);

            // Number 0 in Users/Custom. The next two registrations take 1 and 2.
            RegisterEntity(typeof(CustomItemDefinition), typeof(EditCustomItemDefinition), ImageResources.DBEdit_CustomType, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Users, RibbonGroups.Custom)
                .CreateColumn("Name")
                .CreateColumn("KeyIdentifier");

            // Desktop number 1 in Users/Custom and web client number 0 in
            // BasicAdvancedConfig/Custom. Three of the five columns have configurators:
            // CustomType.Name, Description and HasPosition.
            RegisterEntity(typeof(CustomItemInstance), typeof(CustomItemInstanceEditor), ImageResources.DBEdit_CustomItem, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Users, RibbonGroups.Custom)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 0, RibbonPages.BasicAdvancedConfig, RibbonGroups.Custom)
                .CreateColumn("CustomType.Name", DelegateCache.Instance.SetTypeDisplayName)
                .CreateColumn("Name")
                .CreateColumn("ExternalID")
                .CreateColumn("Description", DelegateCache.Instance.SetViewWeightHundred)
                .CreateColumn("HasPosition", DelegateCache.Instance.ConfigureCustomItemInstanceHasPositionColumn);

            // Number 2 in Users/Custom, reusing the DBEdit_Macro image. TargetType uses
            // ConfigureTypeColumnDefault.
            RegisterEntity(typeof(CustomEnhancement), typeof(EditCustomEnhancement), ImageResources.DBEdit_Macro, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Users, RibbonGroups.Custom)
                .CreateColumn("Name")
                .CreateColumn("TriggerType")
                .CreateColumn("Status")
                .CreateColumn("Description")
                .CreateColumn("TargetType", DelegateCache.Instance.ConfigureTypeColumnDefault);

            // Written with its full GuardTour namespace. Number 0 in Operate/Guard, the only entry
            // in that group here.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourDefinition), typeof(GuardTourDefinitionEditor), ImageResources.DBEdit_GuardTourDefinition, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Operate, RibbonGroups.Guard)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureGuardTourDefinitionNameColumn);

            // No placement. TourStartDate uses SortSecondDescending, and TourEndDate has its own
            // configurator. The rights omit ViewSDK.
            RegisterEntity(typeof(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_GuardTour, true)
                .CreateColumn("Definition.Name")
                .CreateColumn("Guard.Name")
                .CreateColumn("State")
                .CreateColumn("TourStartDate", DelegateCache.Instance.SortSecondDescending)
                .CreateColumn("TourEndDate", DelegateCache.Instance.ConfigureGuardTourInstanceTourEndDateColumn)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable);

            // Number 2 in Users/Users, after Operator and OperatorType.
            RegisterEntity(typeof(SecurityPolicy), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_SecurityPolicy, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 2, RibbonPages.Users, RibbonGroups.Users)
                .CreateColumn("Name")
                .CreateColumn("MinimumPasswordLength");

            // Number 3 in Layout/Queries. Preference and PreferForDarkTheme use SortThirdAscending
            // and SortFourthAscending. Enabled and TargetType have dedicated configurators.
            RegisterEntity(typeof(DisplayTheme), typeof(DisplayThemeEditor), ImageResources.DBEdit_DisplayTheme, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.Layout, RibbonGroups.Queries)
                .CreateColumn("Name")
                .CreateColumn("Enabled", DelegateCache.Instance.ConfigureDisplayThemeEnabledColumn)
                .CreateColumn("TargetType", DelegateCache.Instance.ConfigureDisplayThemeTargetTypeColumn)
                .CreateColumn("Preference", DelegateCache.Instance.SortThirdAscending)
                .CreateColumn("PreferForDarkTheme", DelegateCache.Instance.SortFourthAscending)
                .CreateColumn("ApplicableClientType");

            // DelegateCache.Instance.HasServerAdminPermission is passed to RegisterEntity, so this registration carries a
            // check that the placement-level feature checks do not.
            RegisterEntity(typeof(ReviewDB), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_ReviewDatabase, true, DelegateCache.Instance.HasServerAdminPermission)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 4, RibbonPages.Users, RibbonGroups.Server, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                .CreateColumn("Name", DelegateCache.Instance.SortSecondAscendingPair)
                .CreateColumn("Quota")
                .CreateColumn("Size")
                .CreateColumn("Status", DelegateCache.Instance.SortFirstAscendingColors)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // Number 0 in Operate/Media, with SoundEditControl as the editor. FileSize is plain.
            RegisterEntity(typeof(MediaFileData), typeof(SoundEditControl), ImageResources.DBEdit_Sound, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 0, RibbonPages.Operate, RibbonGroups.Media)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureMediaFileDataNameColumn)
                .CreateColumn("FileSize");

            // Desktop number 1 in Operate/Media and web client number 7 in
            // BasicAdvancedConfig/General. Its rights mask matches the one shared by
            // NavigationGroup and the two keyword types.
            RegisterEntity(typeof(EvidenceItem), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_EvidenceItem, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Operate, RibbonGroups.Media)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 7, RibbonPages.BasicAdvancedConfig, RibbonGroups.General)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureEvidenceItemNameColumn)
                .CreateColumn("Type", DelegateCache.Instance.ConfigureEvidenceItemTypeColumn)
                .CreateColumn("UNCPath")
                .CreateColumn("FileName")
                .CreateColumn("FileExtension")
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Deletable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable | ModifyItemEnum.ViewSDK);

            // One of three registrations in this method that pass false for the boolean argument.
            // The others are VisitorManagerVisit and ServerPerformanceMonitoringSnapshot; every
            // other registration passes true.
            RegisterEntity(typeof(DoorSchedule), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_DoorSchedule_16x16, ImageResources.DBEdit_DoorSchedule_32x32, false)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 1, RibbonPages.Card_Management, RibbonGroups.Process)
                .CreateColumn("Name")
                .CreateColumn("AssociatedDoor")
                .CreateColumn("StartTime", DelegateCache.Instance.ConfigureDoorScheduleStartTimeColumn)
                .CreateColumn("EndTime", DelegateCache.Instance.SortSecondAscendingRow)
                .CreateColumn("Duration")
                .CreateColumn("State", DelegateCache.Instance.ConfigureDoorScheduleStateColumn);

            // DelegateCache.Instance.HasSoftwareLicense is attached only to the web client placement. The two desktop
            // placements carry no check.
            RegisterEntity(typeof(VisitorManagementConfiguration), typeof(EditVisitorManagementConfiguration), ImageResources.Icon_VisitorManagementConfiguration, true)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 3, RibbonPages.BasicAdvancedConfig, RibbonGroups.Configuration)
                .DefineRibbonPlacement(ClientApplicationType.ClientApplication, 5, RibbonPages.Card_Management, RibbonGroups.Process)
                .DefineRibbonPlacement(ClientApplicationType.Webclient, 6, RibbonPages.BasicAdvancedConfig, RibbonGroups.General, null, DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default, DelegateCache.Instance.HasSoftwareLicense)
                .CreateColumn("Name", DelegateCache.Instance.ConfigureVisitorManagementConfigurationNameColumn);

            // Also passes false for the boolean. Its rights are ViewSDK alone, which no other
            // registration uses. Each of the eight columns gets a different DelegateCache member,
            // and the two on Visitor.State.Summary and Visitor.CredentialDescription have
            // Name-setting names.
            RegisterEntity(typeof(VisitorManagerVisit), typeof(VisitorVisitEditor), ImageResources.Icon_VisitorManagement, false)
                .DefineRibbonPlacement(ClientApplicationType.None, 0, RibbonPages.Card_Management, RibbonGroups.Process)
                .CreateColumn("Visitor.Name", DelegateCache.Instance.LeaveColumnUnchanged)
                .CreateColumn("ScheduledArrivalTime", DelegateCache.Instance.LeaveColumnAsIs)
                .CreateColumn("CheckInTime", DelegateCache.Instance.KeepColumnDefaults)
                .CreateColumn("ScheduledDepatureTime", DelegateCache.Instance.SkipColumnChanges)
                .CreateColumn("CheckOutTime", DelegateCache.Instance.IgnoreColumnSettings)
                .CreateColumn("HostUser.Name", DelegateCache.Instance.PassColumnThrough)
                .CreateColumn("Visitor.State.Summary", DelegateCache.Instance.SetVisitorStateName)
                .CreateColumn("Visitor.CredentialDescription", DelegateCache.Instance.SetCredentialsName)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.ViewSDK);

            // This registration passes false together with DelegateCache.Instance.HasServerAdminAccess, which is a
            // different method from DelegateCache.Instance.HasServerAdminPermission used for ReviewDB. It has no ribbon
            // placement, so it is reached only through other views. SnapshotTime has the only sort
            // configurator.
            RegisterEntity(typeof(ServerPerformanceMonitoringSnapshot), typeof(EditGenericIntegritiObject), ImageResources.DBEdit_ServerInstance, false, DelegateCache.Instance.HasServerAdminAccess)
                .SetRemoteModifyDeleteRight(ModifyItemEnum.Viewable | ModifyItemEnum.Modifyable | ModifyItemEnum.Creatable | ModifyItemEnum.Copyable)
                .CreateColumn("Server")
                .CreateColumn("SnapshotTime", DelegateCache.Instance.ConfigureServerPerformanceMonitoringSnapshotSnapshotTimeColumn)
                .CreateColumn("ProcessCpuUsage")
                .CreateColumn("TotalCpuUsage")
                .CreateColumn("ProcessMemoryUsageMB")
                .CreateColumn("TotalMemoryUsageMB")
                .CreateColumn("TotalSystemMemoryMB")
                .CreateColumn("ServerReviewRatePerHour")
                .CreateColumn("TotalReviewRatePerHour")
                .CreateColumn("NumberOfActiveConnectionPools")
                .CreateColumn("NumberOfPooledConnection")
                .CreateColumn("NumberOfActiveConnectionPoolGroups");
        }
    }
}
