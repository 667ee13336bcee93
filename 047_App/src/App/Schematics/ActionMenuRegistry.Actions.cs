/*
 * Builds the context command catalogue for database object types. For each type it fetches a
 * CommandRegistry with GetCommandInfo and adds commands. Each command has a fixed Guid, a caption
 * run through TS.Translate, an icon, a wrapped handler, an optional availability check from
 * DelegateCache.Instance, a boolean and sometimes CommandFlags. Handlers are wrapped in
 * ActionAdapter, SingleActionHandler, a single ConditionalCommand, or an ActionEdgeDescriptor
 * around an action object whose OnAssert is set first. Calls chain on the value each AddCommand
 * returns. Several chains are split across locals so those action objects can be built between
 * steps.
 */
namespace App.Schematics
{
    public partial class ActionMenuRegistry : RegistryBase
    {
        /// <summary>
        /// Registers every command in one pass, in the order the calls are written. Within a chain,
        /// moving a call changes the sequence in which that type's commands are added. Because the
        /// method is protected virtual, a derived registry can override it. An override that does
        /// not call this base method skips all of these registrations.
        /// </summary>
        protected virtual void RegisterActions()
        {
            // InitializeHost runs before the first GetCommandInfo call. Keep it first so that
            // whatever it sets up is in place before any registry is requested.
            InitializeHost();
            // Named constants passed as the boolean argument of CommandDefinition in the area,
            // area list, door and door list sections. As const bools they compile to the literals
            // true and false, so they cost nothing at run time. Swapping one for the other flips
            // that argument for the command.
            const bool allowMultiSelect = true;
            // singleSelect is the false counterpart and is passed by most area and door entries.
            // Force Arm, Unlock (Latched), Door-User Activity Report and Configure Upcoming
            // Schedules pass allowMultiSelect instead.
            const bool singleSelect = false;
            // Each Guid literal is parsed by the Guid(string) constructor when this line runs; the
            // braced form is one of its accepted formats. A malformed literal throws
            // FormatException here, which stops every registration after it. The last Entity entry
            // passes ShowVideo | ShowOnMap, a bitwise union, so one value carries both flags. The
            // other three Entity entries pass a null check explicitly.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Entity))
                .AddCommand(new System.Guid("{6DC4F2DE-4A36-46E0-9122-576279DB23CB}"), IXLAVO.Util.TS.Translate("Recent Activity"), ImageResources.DBEdit_Review_All, new ActionAdapter(DelegateCache.Instance.ShowReviewListHours), null, true)
                .AddCommand(new System.Guid("{DA7784A1-263A-4723-A6C9-C3860CC43E04}"), IXLAVO.Util.TS.Translate("Show Associated CCTV Footage"), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new ActionAdapter(DelegateCache.Instance.SetDefaultDateFilter), null, false, CommandFlags.ShowVideo)
                .AddCommand(new System.Guid("{46BDF31A-85F2-4DA5-9A77-24E7C65A4D7B}"), IXLAVO.Util.TS.Translate("Show on Map"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.ApplyPageSizeLimit), null, false, CommandFlags.ShowOnMap)
                .AddCommand(new System.Guid("{6F3FCFB3-A0E2-44A0-9592-64AFE51FA2B7}"), IXLAVO.Util.TS.Translate("Show on Map and Show Video"), ImageResources.DBEdit_SchematicAndCCTV_16x16, new ActionAdapter(ActionHelpers.ShowItemsOnSchematicsMap), null, false, CommandFlags.ShowVideo | CommandFlags.ShowOnMap);
            // NamedAction entries go through AddTypedCommand<NamedAction> rather than AddCommand.
            // After the Guid and caption it takes GetActionDescriptionStart, the icon,
            // CanSendActionDefault, CreateActionEdgeDefault and false. No adapter or handler
            // wrapper is built around any of them.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.NamedAction))
                .AddTypedCommand<IXLAVO.Integriti.DbObjects.NamedAction>(new System.Guid("{A3AD5E2E-04DB-48F7-885C-335466DAF47D}"), IXLAVO.Util.TS.Translate("Do Assert Action"), DelegateCache.Instance.GetActionDescriptionStart, ImageResources.DBEdit_NamedAction, DelegateCache.Instance.CanSendActionDefault, DelegateCache.Instance.CreateActionEdgeDefault, false);
            // GetCommandInfo is called again for NamedAction instead of chaining onto the previous
            // result. This de-assert entry shares its icon and the false argument with the assert
            // entry. It differs only in Guid, caption and the End, Edge and Alt delegates.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.NamedAction))
                .AddTypedCommand<IXLAVO.Integriti.DbObjects.NamedAction>(new System.Guid("{0F21137E-11EA-445F-BEAB-6806C036AE2A}"), IXLAVO.Util.TS.Translate("Do De-assert Action"), DelegateCache.Instance.GetActionDescriptionEnd, ImageResources.DBEdit_NamedAction, DelegateCache.Instance.CanSendActionEdge, DelegateCache.Instance.CreateActionEdgeAlt, false);
            // Run Task Now wraps its method in SingleActionHandler where most neighbours use
            // ActionAdapter. The method group must convert to whatever the chosen wrapper's
            // constructor accepts, so moving a method from one wrapper to the other needs a
            // matching signature.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask))
                .AddCommand(new System.Guid("{BF8049E7-F4C0-43C1-8893-C73C7E84996C}"), IXLAVO.Util.TS.Translate("Run Task Now"), ImageResources.DBEdit_Run_16x16, new SingleActionHandler(DelegateCache.Instance.ScheduleTaskFromObject), null, true);

            // The Re-synchronise entry is built as a CommandDefinition so ShowInEditor can be set
            // in an object initializer, the pattern this file uses wherever that property is set.
            // The chain's final return value is stored in integratedDeviceCommands for the
            // follow-up call below. Restart and Re-synchronise share one icon, and each has its
            // own check.
            CommandRegistry integratedDeviceCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.IntegratedDevice))
                .AddCommand(new System.Guid("{73DCA2B9-AE56-4108-AB0B-4450E0A9FDAC}"), IXLAVO.Util.TS.Translate("Restart"), ImageResources.DBEdit_GreenArrowRound_16x16, new ActionAdapter(ActionHelpers.RestartDevices), DelegateCache.Instance.IsDeviceConnectionRunnable, true)
                .AddCommand(new System.Guid("{5C93A5FE-9CD4-48DA-9B4D-4ABD1B6ECDBF}"), IXLAVO.Util.TS.Translate("Show Associated Review"), ImageResources.DBEdit_Review_Integration, new ActionAdapter(ActionHelpers.ProcessIntegratedDevices), null, true)
                .AddCommand(new System.Guid("{DB10A89A-5B26-4347-B420-BA4E9722E7EE}"), IXLAVO.Util.TS.Translate("Show on Map"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.ApplyDefaultPageLimit), null, false, CommandFlags.ShowOnMap)
                .AddCommand(new System.Guid("{8ED6ECB5-BA67-4B55-8A1F-2EAEE32084C5}"), IXLAVO.Util.TS.Translate("Invoke Command"), ImageResources.DBEdit_Connect_16x16, new SingleActionHandler(DelegateCache.Instance.ClearDevicePluginCommand), DelegateCache.Instance.CanDeviceInvokeCommandNow, true)
                .AddCommand(new CommandDefinition(new System.Guid("{21621749-4058-4A9A-89CC-B4CA5DD90309}"), IXLAVO.Util.TS.Translate("Re-synchronise Entities"), ImageResources.DBEdit_GreenArrowRound_16x16, new ActionAdapter(ActionHelpers.ResynchroniseSynchronisableDevices), DelegateCache.Instance.CanDeviceSynchronise, true)
                {
                    ShowInEditor = true
                });

            // Added to the same CommandRegistry that the chain above returned, so it joins the
            // IntegratedDevice commands after Re-synchronise.
            integratedDeviceCommands.AddCommand(new System.Guid("{3CD45963-FD6C-4D51-B0F3-1557AD3947E9}"), IXLAVO.Util.TS.Translate("Show Global Integration Settings"), ImageResources.DBEdit_SystemSettings, new SingleActionHandler(DelegateCache.Instance.OpenDevicePluginGuid), DelegateCache.Instance.CanShowDeviceSettings, true);
            // Every endpoint command has an availability check. Four carry ShowVideo, and one of
            // those also carries ShowOnMap. Save Evidence to Vault carries SaveEvidence, and the
            // two door commands carry no flags. The two Show Video entries differ in handler,
            // check and trailing boolean, with true only on the first.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.IntegratedDeviceEndpoint))
                .AddCommand(new System.Guid("{B17779D6-2D8F-4F4D-BB7E-AFF662045CF0}"), IXLAVO.Util.TS.Translate("Show Video"), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new ActionAdapter(DelegateCache.Instance.ApplyAssociatedDevicesDefault), DelegateCache.Instance.CanShowEndpointVideo, true, CommandFlags.ShowVideo)
                .AddCommand(new System.Guid("{8224CD27-D1CA-489A-87F8-E44F11C0AA6E}"), IXLAVO.Util.TS.Translate("Show Video In New Tab"), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new ActionAdapter(DelegateCache.Instance.ApplyAssociatedDevicesCompact), DelegateCache.Instance.CanShowVideoForEndpoint, false, CommandFlags.ShowVideo)
                .AddCommand(new System.Guid("{32F66C74-E0D5-43FF-9891-CBD1BB172E69}"), IXLAVO.Util.TS.Translate("Show Surrounding Cameras"), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new SingleActionHandler(DelegateCache.Instance.ApplyEndpointDate), DelegateCache.Instance.CanShowDeviceViewer, false, CommandFlags.ShowVideo)
                .AddCommand(new System.Guid("{8C795E5F-655A-4A4B-A7D5-7D06263B0E2D}"), IXLAVO.Util.TS.Translate("Show on Map and Show Video"), ImageResources.DBEdit_SchematicAndCCTV_16x16, new ActionAdapter(ActionHelpers.ShowItemsOnSchematicsMap), DelegateCache.Instance.CanShowEndpointVideoNow, true, CommandFlags.ShowVideo | CommandFlags.ShowOnMap)
                .AddCommand(new System.Guid("{9038432F-8840-4246-90B1-CB7E3A64D634}"), IXLAVO.Util.TS.Translate("Save Evidence to Vault"), ImageResources.DBEdit_EvidenceItem, new SingleActionHandler(ActionHelpers.SaveEvidenceToVault), DelegateCache.Instance.CanExportFootage, false, CommandFlags.SaveEvidence)
                .AddCommand(new System.Guid("{E38339EA-B9F3-463B-8E19-5702CA987100}"), IXLAVO.Util.TS.Translate("Unlock Associated Door"), ImageResources.DBEdit_Door, new SingleActionHandler(DelegateCache.Instance.UnlockIntercomDoor), DelegateCache.Instance.CanPerformIntercomDoor, true)
                .AddCommand(new System.Guid("{05112E79-9D05-4AA3-AB84-9042D8231379}"), IXLAVO.Util.TS.Translate("Lock Associated Door"), ImageResources.DBEdit_Door, new SingleActionHandler(DelegateCache.Instance.LockIntercomDoor), DelegateCache.Instance.IsIntercomDoorCommandAllowed, false);
            // Cameras get a single PTZ preset command. It is gated by CanSendDeviceToPtz and
            // passes true as its trailing boolean.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.CCTVCamera))
                .AddCommand(new System.Guid("{B469DAB6-83B8-4098-A73C-B104916340EA}"), IXLAVO.Util.TS.Translate("Send Camera to PTZ Preset"), ImageResources.CCTV_PTZ, new SingleActionHandler(DelegateCache.Instance.GoToPtzPreset), DelegateCache.Instance.CanSendDeviceToPtz, true);
            // RTLS asset entries pass a null check explicitly and false for the boolean. They
            // differ from each other only in Guid, caption, icon, handler and flag value.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.RTLSAsset))
                .AddCommand(new System.Guid("{EAC2FEDA-D915-43B6-8A70-E2C2194B7E1F}"), IXLAVO.Util.TS.Translate("Show Associated CCTV Footage"), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new ActionAdapter(DelegateCache.Instance.ShowAssetCctvFootage), null, false, CommandFlags.ShowVideo)
                .AddCommand(new System.Guid("{A56778BB-9C7A-4FC5-9689-20E9FF364FDC}"), IXLAVO.Util.TS.Translate("Show on Map"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.ShowAssetsOnMap), null, false, CommandFlags.ShowOnMap);
            // Intercom system devices get one call queue command, with IsIntercomCallQueueVisible
            // as its check.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.IntercomSystemDevice))
                .AddCommand(new System.Guid("{2AE524F1-7151-4942-AFFA-2E39F43AB9BD}"), IXLAVO.Util.TS.Translate("View Call Queue"), ImageResources.DBEdit_Telnum_16x16, new SingleActionHandler(DelegateCache.Instance.ShowIntercomCallQueue), DelegateCache.Instance.IsIntercomCallQueueVisible, true);
            // The three intercom point commands share one icon and all use SingleActionHandler.
            // Only Call Intercom Point passes true as its trailing boolean.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.IntercomPointDevice))
                .AddCommand(new System.Guid("{37B79790-555B-40F3-8DCA-A7676701E1FA}"), IXLAVO.Util.TS.Translate("Call Intercom Point"), ImageResources.DBEdit_Telnum_16x16, new SingleActionHandler(DelegateCache.Instance.CallIntercomPoint), DelegateCache.Instance.CanAnswerIntercomCall, true)
                .AddCommand(new System.Guid("{C500498A-2359-4298-9091-4B85B48533CA}"), IXLAVO.Util.TS.Translate("Answer Call"), ImageResources.DBEdit_Telnum_16x16, new SingleActionHandler(DelegateCache.Instance.AnswerIntercomCallForDevice), DelegateCache.Instance.CanEndIntercomCall, false)
                .AddCommand(new System.Guid("{9E48062A-93E1-47AC-A099-D4B11ADD054B}"), IXLAVO.Util.TS.Translate("End Call"), ImageResources.DBEdit_Telnum_16x16, new SingleActionHandler(DelegateCache.Instance.EndIntercomCallForDevice), DelegateCache.Instance.CanCreateIntercomCall, false);
            // Both layout entries use SingleActionHandler with no check and the ShowVideo flag.
            // The boolean is true only for the entry that is not the new-tab variant.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout))
                .AddCommand(new System.Guid("{7D46A694-0C76-4E64-83A6-1CAC505A7F25}"), IXLAVO.Util.TS.Translate("Show Video"), ImageResources.DBEdit_CCTVLayout, new SingleActionHandler(DelegateCache.Instance.ShowCctvLayoutVideo), null, true, CommandFlags.ShowVideo)
                .AddCommand(new System.Guid("{7737763C-8729-4CEC-9CD9-5F81787B86A1}"), IXLAVO.Util.TS.Translate("Show Video In New Tab"), ImageResources.DBEdit_CCTVLayout, new SingleActionHandler(DelegateCache.Instance.ShowCctvLayoutVideoInNewTab), null, false, CommandFlags.ShowVideo);
            // Layout sets get one command whose handler is SetCurrentLayoutSetId, with no check.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.EditorLayoutSet))
                .AddCommand(new System.Guid("{4FC60A25-63F3-42D4-99F1-10D9E19FF41B}"), IXLAVO.Util.TS.Translate("Load Layout Set"), ImageResources.DBEdit_Layout_Load, new SingleActionHandler(DelegateCache.Instance.SetCurrentLayoutSetId), null, true);

            // User commands are built in three stages: userCommands, then userReportCommands, then
            // the report chain. Each stage continues on the CommandRegistry that the previous
            // AddCommand returned.
            CommandRegistry userCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.User))
                .AddCommand(new System.Guid("{5DFF6E18-4139-4549-9FCE-E2D1E8F5EA3B}"), IXLAVO.Util.TS.Translate("Edit Permissions"), ImageResources.DBEdit_PermissionGroup, new ActionAdapter(MultiSelectPermissionForm.ShowEditor3), null, true)
                .AddCommand(new System.Guid("{0D409CD3-CA19-40B5-87EA-81B0F1AAB766}"), IXLAVO.Util.TS.Translate("Send Message"), ImageResources.DBEdit_CommunicationMessage, new ActionAdapter(SendMessagesForm.ShowSendMessages))
                .AddCommand(new CommandDefinition(new System.Guid("{64891E6B-83ED-4B2F-BB41-88C7F7DB6A05}"), IXLAVO.Util.TS.Translate("Send PIN"), ImageResources.DBEdit_CommunicationHandler, new ActionAdapter(ActionHelpers.SendUserPins), DelegateCache.Instance.CanSendPinsPermission, false)
                {
                    ShowInEditor = true
                });

            // Grant Amnesty is the one CommandDefinition in this file that sets ShowInEditor to
            // false explicitly. The report chain continues from the value this call returns,
            // stored in userReportCommands, not from userCommands.
            CommandRegistry userReportCommands = userCommands
                .AddCommand(new CommandDefinition(new System.Guid("{C3EDE9D4-B346-4E41-ADF1-866116DCC416}"), IXLAVO.Util.TS.Translate("Grant Amnesty"), ImageResources.DBEdit_Holiday, new ActionAdapter(ActionHelpers.ApplyAmnestyToUsers), DelegateCache.Instance.CanGrantAmnesty, false)
                {
                    ShowInEditor = false
                });

            // The three report entries use the shortest AddCommand form, which passes nothing
            // after the wrapped handler, and they share the Door icon. Print Card is the
            // exception: it goes through CommandDefinition to pass a null check, false and
            // ShowInEditor = true.
            userReportCommands
                .AddCommand(new System.Guid("{E4F079C1-8BFC-4181-AFDA-6F20A882D781}"), IXLAVO.Util.TS.Translate("User-Door Activity Report"), ImageResources.DBEdit_Door, new ActionAdapter(DelegateCache.Instance.ShowUserDoorActivityReport))
                .AddCommand(new System.Guid("{AE7813F5-C25D-47B2-879A-AABF38CB502C}"), IXLAVO.Util.TS.Translate("User Activity Report"), ImageResources.DBEdit_Door, new ActionAdapter(DelegateCache.Instance.ShowUserActivityReport))
                .AddCommand(new System.Guid("{FBB45DF1-16C3-4B3E-BF52-F09748B860FC}"), IXLAVO.Util.TS.Translate("User Reference Report"), ImageResources.DBEdit_Door, new ActionAdapter(EntityReferenceReportControl.ShowDoorReferenceReport))
                .AddCommand(new CommandDefinition(new System.Guid("{9DE613C5-6C46-4590-A3FB-8D809A34106C}"), IXLAVO.Util.TS.Translate("Print Card"), ImageResources.DBEdit_Photo_ID_16x16, new ActionAdapter(ActionHelpers.AssignCardsToUsers), null, false)
                {
                    ShowInEditor = true
                });

            // PermissionGroup reuses MultiSelectPermissionForm.ShowEditor3 exactly as the User
            // section does, under a different Guid. The two ActionHelpers entries after it have
            // separate checks and pass false.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.PermissionGroup))
                .AddCommand(new System.Guid("{1509604F-3924-45AD-A0B1-D0FA4FAA14EC}"), IXLAVO.Util.TS.Translate("Edit Permissions"), ImageResources.DBEdit_PermissionGroup, new ActionAdapter(MultiSelectPermissionForm.ShowEditor3), null, true)
                .AddCommand(new System.Guid("{E276C435-E6D7-4E89-9EA4-C43ECC142ECD}"), IXLAVO.Util.TS.Translate("Combine Contents in New Group"), ImageResources.DBEdit_PermissionGroup, new ActionAdapter(ActionHelpers.AddPermissionsToNewGroup), DelegateCache.Instance.CanImportDataPermission, false)
                .AddCommand(new System.Guid("{82443236-AD5D-4F0F-8A9C-8B9D84BDC086}"), IXLAVO.Util.TS.Translate("Flatten Permissions (1 level)"), ImageResources.DBEdit_PermissionGroup, new ActionAdapter(ActionHelpers.FlattenPermissionGroup), DelegateCache.Instance.CanImportDataSecondary, false);

            // Every area command is a CommandDefinition taking the named boolean constants. Force
            // Arm sets no ShowInEditor, while Arm... sets it to true. The section is split over
            // three locals, and each continues from the value the previous AddCommand returned.
            CommandRegistry areaArmCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Area))
                .AddCommand(new CommandDefinition(new System.Guid("{0C682058-9511-42BA-8DAE-944B04778C00}"), IXLAVO.Util.TS.Translate("Force Arm"), ImageResources.DBEdit_Area, new ActionAdapter(DelegateCache.Instance.ForceArmAreas), DelegateCache.Instance.CanForceArmAreas, allowMultiSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{646F9C14-9E2A-49E2-9D69-D75565511F83}"), IXLAVO.Util.TS.Translate("Arm..."), ImageResources.DBEdit_Area, new ActionAdapter(ActionHelpers.InvokeAreaAction), DelegateCache.Instance.CanArmAreas, singleSelect)
                {
                    ShowInEditor = true
                });

            // Disarm continues from areaArmCommands and, like Arm..., sets ShowInEditor in its
            // initializer.
            CommandRegistry areaDisarmCommands = areaArmCommands
                .AddCommand(new CommandDefinition(new System.Guid("{020BC839-82FC-4A58-B0B7-F25239D4763F}"), IXLAVO.Util.TS.Translate("Disarm"), ImageResources.DBEdit_Area, new ActionAdapter(DelegateCache.Instance.DisarmAreas), DelegateCache.Instance.CanDisarmAreas, singleSelect)
                {
                    ShowInEditor = true
                });

            // The 24-hour pair ends the Area chain. Like Force Arm, neither entry has an
            // initializer, so ShowInEditor is not set for them.
            areaDisarmCommands
                .AddCommand(new CommandDefinition(new System.Guid("{D9329DAC-A30D-427C-B35D-639DDD7E529A}"), IXLAVO.Util.TS.Translate("Arm (24 Hour)"), ImageResources.DBEdit_Area, new ActionAdapter(DelegateCache.Instance.Arm24HourAreas), DelegateCache.Instance.CanArm24HourAreas, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{BA43F052-34C0-4527-99E0-841FC8F51869}"), IXLAVO.Util.TS.Translate("Disarm (24 Hour)"), ImageResources.DBEdit_Area, new ActionAdapter(DelegateCache.Instance.Disarm24HourAreas), DelegateCache.Instance.CanDisarm24HourAreas, singleSelect));

            // The AreaList section follows the Area section step for step, using list-specific
            // handlers, checks and the AreaList icon. Nothing links the two sections, so a command
            // added to one is not added to the other.
            CommandRegistry areaListArmCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.AreaList))
                .AddCommand(new CommandDefinition(new System.Guid("{DC08F5E2-0672-43AE-9D84-6D546EE8D97B}"), IXLAVO.Util.TS.Translate("Force Arm"), ImageResources.DBEdit_AreaList, new ActionAdapter(DelegateCache.Instance.ForceArmAreaLists), DelegateCache.Instance.CanForceArmAreaLists, allowMultiSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{5EFAF715-0D09-4F56-8016-2CEBF39D9BE4}"), IXLAVO.Util.TS.Translate("Arm..."), ImageResources.DBEdit_AreaList, new ActionAdapter(ActionHelpers.InvokeAreaListAction), DelegateCache.Instance.CanArmAreaLists, singleSelect)
                {
                    ShowInEditor = true
                });

            // Disarm continues from areaListArmCommands, mirroring the Area section's middle
            // stage.
            CommandRegistry areaListDisarmCommands = areaListArmCommands
                .AddCommand(new CommandDefinition(new System.Guid("{7CE32075-5204-4BAB-86D4-F47983C673C0}"), IXLAVO.Util.TS.Translate("Disarm"), ImageResources.DBEdit_AreaList, new ActionAdapter(DelegateCache.Instance.DisarmAreaLists), DelegateCache.Instance.CanDisarmAreaLists, singleSelect)
                {
                    ShowInEditor = true
                });

            // Show List Contents Report ends the AreaList chain. Unlike the CommandDefinition
            // entries before it, it uses the Guid-first form with a check but no trailing boolean.
            // It is the one entry in the AreaList section with no Area counterpart.
            areaListDisarmCommands
                .AddCommand(new CommandDefinition(new System.Guid("{3A59FF1D-E342-4F87-97E3-C28FE2F98F99}"), IXLAVO.Util.TS.Translate("Arm (24 Hour)"), ImageResources.DBEdit_AreaList, new ActionAdapter(DelegateCache.Instance.Arm24HourAreaLists), DelegateCache.Instance.CanArm24HourAreaLists, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{86BF5D00-B6AE-4589-9440-80E5D15733EA}"), IXLAVO.Util.TS.Translate("Disarm (24 Hour)"), ImageResources.DBEdit_AreaList, new ActionAdapter(DelegateCache.Instance.Disarm24HourAreaLists), DelegateCache.Instance.CanDisarm24HourAreaLists, singleSelect))
                .AddCommand(new System.Guid("{11FE0E3C-F191-4DE8-B584-56E3A534A0AE}"), IXLAVO.Util.TS.Translate("Show List Contents Report"), ImageResources.DBEdit_Print_16x16, new ActionAdapter(ActionHelpers.ShowListContentsReport), DelegateCache.Instance.CanViewControllerDataPermission);

            // The Auxiliary registry is fetched with no commands yet. The action objects its
            // ActionEdgeDescriptor entries need are declared and configured between the AddCommand
            // calls that use them.
            CommandRegistry auxiliaryCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Auxiliary));
            // A fresh AuxAction is given OnAssert = Do. As with every action object in this file,
            // OnAssert is assigned through a cast to the Action type.
            IXLAVO.Integriti.DbObjects.AuxAction auxOnAction = new IXLAVO.Integriti.DbObjects.AuxAction();
            ((IXLAVO.Integriti.DbObjects.Action)auxOnAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // Each ActionEdgeDescriptor here pairs a prepared action with default(ActionEdgeType),
            // the edge value every descriptor in this file passes. On (Timed)... uses an
            // ActionAdapter and omits the trailing boolean.
            CommandRegistry auxiliaryOnCommands = auxiliaryCommands
                .AddCommand(new System.Guid("{1D24182C-4D2C-4AB3-AF5B-0693525E808E}"), IXLAVO.Util.TS.Translate("On"), ImageResources.DBEdit_Auxiliary, new ActionEdgeDescriptor(auxOnAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendAuxActionPermission, true)
                .AddCommand(new System.Guid("{9D85923A-7801-4CBE-B76D-7803BE51D8CC}"), IXLAVO.Util.TS.Translate("On (Timed)..."), ImageResources.DBEdit_Auxiliary, new ActionAdapter(DelegateCache.Instance.TurnOnAuxTimed), DelegateCache.Instance.CanTurnOnAuxTimed);
            // Off builds its own AuxAction set to Undo rather than modifying auxOnAction. This
            // keeps the On command's action at Do, however the descriptor holds it.
            IXLAVO.Integriti.DbObjects.AuxAction auxOffAction = new IXLAVO.Integriti.DbObjects.AuxAction();
            ((IXLAVO.Integriti.DbObjects.Action)auxOffAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // Off and Set Analog Value... both omit the trailing boolean. Set Analog Value... is
            // handled by an ActionAdapter rather than a descriptor, so no action object is
            // prepared for it.
            auxiliaryOnCommands
                .AddCommand(new System.Guid("{22609C3C-1E3B-43B6-B4BE-238277ECF3AB}"), IXLAVO.Util.TS.Translate("Off"), ImageResources.DBEdit_Auxiliary, new ActionEdgeDescriptor(auxOffAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.IsSendActionPermitted)
                .AddCommand(new System.Guid("{12835D55-CAB8-4894-B1A9-8234BCCFB3CC}"), IXLAVO.Util.TS.Translate("Set Analog Value..."), ImageResources.DBEdit_Auxiliary, new ActionAdapter(DelegateCache.Instance.ApplyAnalogAuxAction), DelegateCache.Instance.CanSetAnalogAuxValue);

            // The AuxiliaryList section repeats the Auxiliary On/Off pattern with AuxListAction.
            // It has only the two descriptor commands, with no timed or analog entries.
            CommandRegistry auxiliaryListCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.AuxiliaryList));
            // List On action, set to Do through the Action type.
            IXLAVO.Integriti.DbObjects.AuxListAction auxListOnAction = new IXLAVO.Integriti.DbObjects.AuxListAction();
            ((IXLAVO.Integriti.DbObjects.Action)auxListOnAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // List On passes true as its trailing boolean. Its check is CanSendDoorAction, taken
            // as it stands.
            CommandRegistry auxiliaryListOnCommands = auxiliaryListCommands
                .AddCommand(new System.Guid("{060D86CA-5585-4084-9373-9E231B51C6F5}"), IXLAVO.Util.TS.Translate("On"), ImageResources.DBEdit_AuxilaryList, new ActionEdgeDescriptor(auxListOnAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendDoorAction, true);
            // A separate AuxListAction set to Undo, so auxListOnAction keeps Do.
            IXLAVO.Integriti.DbObjects.AuxListAction auxListOffAction = new IXLAVO.Integriti.DbObjects.AuxListAction();
            ((IXLAVO.Integriti.DbObjects.Action)auxListOffAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // List Off ends the AuxiliaryList chain with no trailing boolean. Its check is
            // CanSendLatchAction.
            auxiliaryListOnCommands
                .AddCommand(new System.Guid("{EE40C567-EDAE-4712-A5C3-9A80F138028B}"), IXLAVO.Util.TS.Translate("Off"), ImageResources.DBEdit_AuxilaryList, new ActionEdgeDescriptor(auxListOffAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendLatchAction);

            // The CommsTask section prepares three action objects: Start with Do, Stop with Undo,
            // and Restart with Do plus CTType = Restart.
            CommandRegistry commsTaskCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.CommsTask));
            // The Start action uses the CommsTaskAction's default CTType, since no initializer
            // sets it.
            IXLAVO.Integriti.DbObjects.CommsTaskAction commsTaskStartAction = new IXLAVO.Integriti.DbObjects.CommsTaskAction();
            ((IXLAVO.Integriti.DbObjects.Action)commsTaskStartAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // Start passes true, and its result is stored in commsTaskStartCommands so Stop can
            // continue from it.
            CommandRegistry commsTaskStartCommands = commsTaskCommands
                .AddCommand(new System.Guid("{3B7F4D66-F0BC-4CDC-8C47-3645A78BA2AA}"), IXLAVO.Util.TS.Translate("Start"), ImageResources.DBEdit_CommsTask, new ActionEdgeDescriptor(commsTaskStartAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendUnlockAction, true);
            // The Stop action is a new CommsTaskAction with OnAssert = Undo.
            IXLAVO.Integriti.DbObjects.CommsTaskAction commsTaskStopAction = new IXLAVO.Integriti.DbObjects.CommsTaskAction();
            ((IXLAVO.Integriti.DbObjects.Action)commsTaskStopAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // Stop uses the Disconnect icon and passes no trailing boolean.
            CommandRegistry commsTaskStopCommands = commsTaskStartCommands
                .AddCommand(new System.Guid("{F2D8E016-C68F-47AA-B724-EDE2F1029FC8}"), IXLAVO.Util.TS.Translate("Stop"), ImageResources.DBEdit_Disconnect_16x16, new ActionEdgeDescriptor(commsTaskStopAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendScheduleAction);
            // Restart differs from Start only in CTType = Restart, set in the object initializer;
            // both assert Do. If the initializer is dropped, the Restart command sends an action
            // built exactly like Start's.
            IXLAVO.Integriti.DbObjects.CommsTaskAction commsTaskRestartAction = new IXLAVO.Integriti.DbObjects.CommsTaskAction() { CTType = IXLAVO.Integriti.DbObjects.CommsTaskActionType.Restart };
            ((IXLAVO.Integriti.DbObjects.Action)commsTaskRestartAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // Restart uses the Refresh icon and CanSendLockAction as its check.
            commsTaskStopCommands
                .AddCommand(new System.Guid("{482CEAE2-BC88-42D1-8BEA-17628803C68E}"), IXLAVO.Util.TS.Translate("Restart"), ImageResources.DBEdit_Refresh_16x16, new ActionEdgeDescriptor(commsTaskRestartAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendLockAction);

            // Door commands are built in four stages: Unlock (Latched), Unlock (Timed)..., Lock,
            // then the rest. Each stage continues from the previous AddCommand's return value. The
            // first three stages each set ShowInEditor = true.
            CommandRegistry doorUnlockCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Door))
                .AddCommand(new CommandDefinition(new System.Guid("{80198394-7B41-4494-8B13-1390323C5A2F}"), IXLAVO.Util.TS.Translate("Unlock (Latched)"), ImageResources.DBEdit_Door, new ActionAdapter(DelegateCache.Instance.ApplyDoorActionPulse), DelegateCache.Instance.CanLatchUnlockDoors, allowMultiSelect)
                {
                    ShowInEditor = true
                });

            // Unlock (Timed)... uses the qualified-door icon rather than the plain Door icon, and
            // singleSelect.
            CommandRegistry doorTimedUnlockCommands = doorUnlockCommands
                .AddCommand(new CommandDefinition(new System.Guid("{DBD159DB-1758-4EC2-8201-0CBE5E6614E2}"), IXLAVO.Util.TS.Translate("Unlock (Timed)..."), ImageResources.DBEdit_Door_Type_Qualified_16x16, new ActionAdapter(DelegateCache.Instance.ApplyDoorAction), DelegateCache.Instance.CanSendDoorOverride, singleSelect)
                {
                    ShowInEditor = true
                });

            // Lock continues from doorTimedUnlockCommands and is the last door entry with an
            // initializer.
            CommandRegistry doorLockCommands = doorTimedUnlockCommands
                .AddCommand(new CommandDefinition(new System.Guid("{A8799606-FA16-4D3B-8F56-A31635C7CE42}"), IXLAVO.Util.TS.Translate("Lock"), ImageResources.DBEdit_Door, new ActionAdapter(DelegateCache.Instance.LockDoors), DelegateCache.Instance.CanLockDoors, singleSelect)
                {
                    ShowInEditor = true
                });

            // The remaining door entries chain directly and carry no initializers. The two report
            // entries have null checks. Configure Upcoming Schedules is the only door entry built
            // on SingleActionHandler. The DOTL pair uses the Warning icon, and the report pair
            // uses the User icon.
            doorLockCommands
                .AddCommand(new CommandDefinition(new System.Guid("{5A1EFFDE-D44D-43FD-B248-A21E2AA8F26D}"), IXLAVO.Util.TS.Translate("Override Locked"), ImageResources.DBEdit_Door, new ActionAdapter(DelegateCache.Instance.OverrideDoorsLocked), DelegateCache.Instance.CanOverrideDoorsLocked, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{8D97AFBB-A5F5-43F4-BD6C-555E4BA0AE02}"), IXLAVO.Util.TS.Translate("Override Un-Locked"), ImageResources.DBEdit_Door, new ActionAdapter(DelegateCache.Instance.OverrideDoorsUnlocked), DelegateCache.Instance.CanOverrideDoorsUnlocked, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{F22D0102-3E2F-42B0-8AEF-F6B2BF9EDD09}"), IXLAVO.Util.TS.Translate("Remove Override"), ImageResources.DBEdit_Door, new ActionAdapter(DelegateCache.Instance.RemoveDoorsOverride), DelegateCache.Instance.CanRemoveDoorsOverride, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{2637B725-BD2F-4FD1-BA1E-3D63577D2087}"), IXLAVO.Util.TS.Translate("Enable DOTL Feedback"), ImageResources.DBEdit_Warning, new ActionAdapter(DelegateCache.Instance.EnableDotlFeedback), DelegateCache.Instance.CanSendWarnTone, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{AEA4E374-5861-46E9-A95C-61338902D4E1}"), IXLAVO.Util.TS.Translate("Disable DOTL Feedback"), ImageResources.DBEdit_Warning, new ActionAdapter(DelegateCache.Instance.DisableDotlFeedback), DelegateCache.Instance.CanSendWarnToneOverride, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{62375AE2-3929-41D8-8D62-17BC8D5CF8C2}"), IXLAVO.Util.TS.Translate("Door-User Activity Report"), ImageResources.DBEdit_User, new ActionAdapter(ActivityReportForm.ShowDoorActivityReport), null, allowMultiSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{79273850-313D-4E85-82FF-1B674018DF60}"), IXLAVO.Util.TS.Translate("Door-User Reference Report"), ImageResources.DBEdit_User, new ActionAdapter(EntityReferenceReportControl.ShowUserReferenceReport), null, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{F28C6DFE-77A8-4FBE-B8F5-449761FAFCC0}"), IXLAVO.Util.TS.Translate("Configure Upcoming Schedules"), ImageResources.DBEdit_DoorSchedule_16x16, new SingleActionHandler(DoorScheduleListForm.ShowForDoor), DelegateCache.Instance.CanViewDoorSchedule, allowMultiSelect));

            // Locker commands use three ControlLockerAction objects, set in turn to Toggle, Do and
            // Undo.
            CommandRegistry lockerCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Locker));
            // The toggle action's OnAssert is Toggle. Only the locker section in this file uses
            // that predicate.
            IXLAVO.Integriti.DbObjects.ControlLockerAction lockerToggleAction = new IXLAVO.Integriti.DbObjects.ControlLockerAction();
            ((IXLAVO.Integriti.DbObjects.Action)lockerToggleAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Toggle;
            // Toggle Open / Close passes true as its trailing boolean.
            CommandRegistry lockerToggleCommands = lockerCommands
                .AddCommand(new System.Guid("{C77F7097-BB75-4873-8963-924339B87DA3}"), IXLAVO.Util.TS.Translate("Toggle Open / Close"), ImageResources.DBEdit_Locker_16x16, new ActionEdgeDescriptor(lockerToggleAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendDoorScheduleAction, true);
            // A fresh ControlLockerAction set to Do for Open / Deallocate.
            IXLAVO.Integriti.DbObjects.ControlLockerAction lockerOpenAction = new IXLAVO.Integriti.DbObjects.ControlLockerAction();
            ((IXLAVO.Integriti.DbObjects.Action)lockerOpenAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // Open / Deallocate continues from lockerToggleCommands with no trailing boolean.
            CommandRegistry lockerOpenCommands = lockerToggleCommands
                .AddCommand(new System.Guid("{0C7C2F38-7849-4C9C-BC44-80A99A271494}"), IXLAVO.Util.TS.Translate("Open / Deallocate"), ImageResources.DBEdit_Locker_16x16, new ActionEdgeDescriptor(lockerOpenAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendControlLocker);
            // The Undo action serves Lock && Disable. The Allocate entry after it uses an
            // ActionAdapter, so no action object is prepared for that entry.
            IXLAVO.Integriti.DbObjects.ControlLockerAction lockerLockAction = new IXLAVO.Integriti.DbObjects.ControlLockerAction();
            ((IXLAVO.Integriti.DbObjects.Action)lockerLockAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // Both Lock entries end the locker chain and share the locker icon.
            lockerOpenCommands
                .AddCommand(new System.Guid("{3BA1CA66-FCB1-4EC8-8016-F3BE97FC91B4}"), IXLAVO.Util.TS.Translate("Lock && Disable"), ImageResources.DBEdit_Locker_16x16, new ActionEdgeDescriptor(lockerLockAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendLockerAction)
                .AddCommand(new System.Guid("{7D09D0DF-0AC5-4D31-BEF8-3BED0530E412}"), IXLAVO.Util.TS.Translate("Lock && Allocate to User..."), ImageResources.DBEdit_Locker_16x16, new ActionAdapter(DelegateCache.Instance.ApplyControlLockerAction), DelegateCache.Instance.CanSendLockerBank);

            // LockerBank entries: Auto-Name uses ActionAdapter and passes true, and Bulk Create
            // uses SingleActionHandler and passes false. Neither has a check.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.LockerBank))
                .AddCommand(new System.Guid("{E07DB1B4-FB56-491A-915B-B1FC0EA76B52}"), IXLAVO.Util.TS.Translate("Auto-Name Lockers & Auxiliaries"), ImageResources.DBEdit_Locker_16x16, new ActionAdapter(ActionHelpers.RenameLockers), null, true)
                .AddCommand(new System.Guid("{0BA95A91-4C88-4DA2-B239-975A60073AD1}"), IXLAVO.Util.TS.Translate("Bulk Create Lockers"), ImageResources.DBEdit_Locker_16x16, new SingleActionHandler(DelegateCache.Instance.ApplyLockerBankAction), null, false);

            // The DoorList section follows the first four door stages, Unlock (Latched), Unlock
            // (Timed)..., Lock and the three override entries. It has no DOTL, report or schedule
            // entries.
            CommandRegistry doorListUnlockCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.DoorList))
                .AddCommand(new CommandDefinition(new System.Guid("{9373D577-2226-4BD6-AD30-84C8BA498F59}"), IXLAVO.Util.TS.Translate("Unlock (Latched)"), ImageResources.DBEdit_DoorList, new ActionAdapter(DelegateCache.Instance.ApplyDoorListAction), DelegateCache.Instance.CanSendDoorList, allowMultiSelect)
                {
                    ShowInEditor = true
                });

            // Timed list unlock uses singleSelect and ShowInEditor = true, as in the Door section.
            CommandRegistry doorListTimedUnlockCommands = doorListUnlockCommands
                .AddCommand(new CommandDefinition(new System.Guid("{BC4232C9-A778-4350-AB50-BBC773ED2B08}"), IXLAVO.Util.TS.Translate("Unlock (Timed)..."), ImageResources.DBEdit_DoorList, new ActionAdapter(DelegateCache.Instance.UnlockDoorListsTimed), DelegateCache.Instance.CanUnlockDoorListsTimed, singleSelect)
                {
                    ShowInEditor = true
                });

            // Lock is the last door list entry with an initializer.
            CommandRegistry doorListLockCommands = doorListTimedUnlockCommands
                .AddCommand(new CommandDefinition(new System.Guid("{C16BA919-9B23-4F2D-B62E-CD74ABF73B24}"), IXLAVO.Util.TS.Translate("Lock"), ImageResources.DBEdit_DoorList, new ActionAdapter(DelegateCache.Instance.LockDoorLists), DelegateCache.Instance.CanLockDoorLists, singleSelect)
                {
                    ShowInEditor = true
                });

            // The three override entries end the DoorList chain, each with its own list-specific
            // check.
            doorListLockCommands
                .AddCommand(new CommandDefinition(new System.Guid("{4CCBDEBB-F01C-41FE-B9C0-42C12F27C234}"), IXLAVO.Util.TS.Translate("Override Locked"), ImageResources.DBEdit_DoorList, new ActionAdapter(DelegateCache.Instance.OverrideDoorListsLocked), DelegateCache.Instance.CanOverrideDoorListsLocked, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{2BD7583D-37A5-4555-BE4F-BCFDFBC3FCE4}"), IXLAVO.Util.TS.Translate("Override Un-Locked"), ImageResources.DBEdit_DoorList, new ActionAdapter(DelegateCache.Instance.OverrideDoorListsUnlocked), DelegateCache.Instance.CanOverrideDoorListsUnlocked, singleSelect))
                .AddCommand(new CommandDefinition(new System.Guid("{18E3EE08-F86B-4F95-924D-41D31F3B3E30}"), IXLAVO.Util.TS.Translate("Remove Override"), ImageResources.DBEdit_DoorList, new ActionAdapter(DelegateCache.Instance.RemoveDoorListsOverride), DelegateCache.Instance.CanRemoveDoorListsOverride, singleSelect));

            // Input commands prepare three IsolateAction objects: plain Isolate with Do, Sticky
            // Isolate with Do and Sticky = true, and De-Isolate with Undo.
            CommandRegistry inputCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Input));
            // The plain isolate action leaves Sticky unset.
            IXLAVO.Integriti.DbObjects.IsolateAction isolateAction = new IXLAVO.Integriti.DbObjects.IsolateAction();
            ((IXLAVO.Integriti.DbObjects.Action)isolateAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // Isolate passes true as its trailing boolean, and the result is kept for the Sticky
            // Isolate step.
            CommandRegistry inputIsolateCommands = inputCommands
                .AddCommand(new System.Guid("{CB21EA0B-589E-4C41-AA4B-F3A14AF8DD9D}"), IXLAVO.Util.TS.Translate("Isolate"), ImageResources.DBEdit_Input, new ActionEdgeDescriptor(isolateAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanIsolateInputs, true);
            // A second IsolateAction, also set to Do.
            IXLAVO.Integriti.DbObjects.IsolateAction stickyIsolateAction = new IXLAVO.Integriti.DbObjects.IsolateAction();
            ((IXLAVO.Integriti.DbObjects.Action)stickyIsolateAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // Sticky is the only property that sets this action apart from isolateAction. Without
            // it, the two commands would send identically configured actions.
            stickyIsolateAction.Sticky = true;
            // Sticky Isolate has its own check, CanStickyIsolateInputs, and no trailing boolean.
            CommandRegistry inputStickyIsolateCommands = inputIsolateCommands
                .AddCommand(new System.Guid("{9B9E2935-8F74-40CD-9DA2-ECC27E16CF79}"), IXLAVO.Util.TS.Translate("Sticky Isolate"), ImageResources.DBEdit_Input, new ActionEdgeDescriptor(stickyIsolateAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanStickyIsolateInputs);
            // De-Isolate gets a new IsolateAction set to Undo, with Sticky left unset.
            IXLAVO.Integriti.DbObjects.IsolateAction deisolateAction = new IXLAVO.Integriti.DbObjects.IsolateAction();
            ((IXLAVO.Integriti.DbObjects.Action)deisolateAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // De-Isolate ends the input chain.
            inputStickyIsolateCommands
                .AddCommand(new System.Guid("{86DD1737-09C4-479E-A795-B6A4986BDC8A}"), IXLAVO.Util.TS.Translate("De-Isolate"), ImageResources.DBEdit_Input, new ActionEdgeDescriptor(deisolateAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanDeisolateInputs);

            // Lift car descriptors use FloorLiftAction, and here Free All maps to Undo while
            // Secure All maps to Do.
            CommandRegistry liftCarCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.LiftCar));
            // The Free All action asserts Undo.
            IXLAVO.Integriti.DbObjects.FloorLiftAction liftCarFreeAction = new IXLAVO.Integriti.DbObjects.FloorLiftAction();
            ((IXLAVO.Integriti.DbObjects.Action)liftCarFreeAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // Free All passes true as its trailing boolean.
            CommandRegistry liftCarFreeCommands = liftCarCommands
                .AddCommand(new System.Guid("{1E8C655A-97A0-4FD5-8FA2-E26F20C2AF2F}"), IXLAVO.Util.TS.Translate("Free All"), ImageResources.DBEdit_Lift_Car_16x16, new ActionEdgeDescriptor(liftCarFreeAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanFreeAllLiftCar, true);
            // The Secure All action asserts Do.
            IXLAVO.Integriti.DbObjects.FloorLiftAction liftCarSecureAction = new IXLAVO.Integriti.DbObjects.FloorLiftAction();
            ((IXLAVO.Integriti.DbObjects.Action)liftCarSecureAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // After Secure All, three ActionAdapter entries follow with the Lift_Floor icon. Only
            // Desecure... among them passes true.
            liftCarFreeCommands
                .AddCommand(new System.Guid("{7A413CF5-A18B-4444-8D22-7A8C9BBF444E}"), IXLAVO.Util.TS.Translate("Secure All"), ImageResources.DBEdit_Lift_Car_16x16, new ActionEdgeDescriptor(liftCarSecureAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSecureAllLiftCar)
                .AddCommand(new System.Guid("{D796E90E-2A0C-47F9-B0F8-728571A5FE27}"), IXLAVO.Util.TS.Translate("Desecure..."), ImageResources.DBEdit_Lift_Floor_16x16, new ActionAdapter(DelegateCache.Instance.DesecureLiftCars), DelegateCache.Instance.CanDesecureLiftCars, true)
                .AddCommand(new System.Guid("{00986208-6C10-4443-95F0-6A53578F3285}"), IXLAVO.Util.TS.Translate("Secure..."), ImageResources.DBEdit_Lift_Floor_16x16, new ActionAdapter(DelegateCache.Instance.SecureLiftCars), DelegateCache.Instance.CanSecureLiftCars)
                .AddCommand(new System.Guid("{5B79EBB4-45E8-42CB-809B-0640930C2091}"), IXLAVO.Util.TS.Translate("Restore"), ImageResources.DBEdit_Lift_Floor_16x16, new ActionAdapter(DelegateCache.Instance.RestoreLiftCars), DelegateCache.Instance.CanRestoreLiftCars);
            // Lift car lists use FloorLiftListAction with the same Undo-for-Free and Do-for-Secure
            // mapping. They have only the two descriptor entries.
            CommandRegistry liftCarListCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.LiftCarList));
            // The list Free All action asserts Undo.
            IXLAVO.Integriti.DbObjects.FloorLiftListAction liftCarListFreeAction = new IXLAVO.Integriti.DbObjects.FloorLiftListAction();
            ((IXLAVO.Integriti.DbObjects.Action)liftCarListFreeAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // List Free All passes true.
            CommandRegistry liftCarListFreeCommands = liftCarListCommands
                .AddCommand(new System.Guid("{C71DEAAD-93D0-4D0E-9B40-1F716914117B}"), IXLAVO.Util.TS.Translate("Free All"), ImageResources.DBEdit_Lift_Car_List_16x16, new ActionEdgeDescriptor(liftCarListFreeAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanFreeAllLiftCarList, true);
            // The list Secure All action asserts Do.
            IXLAVO.Integriti.DbObjects.FloorLiftListAction liftCarListSecureAction = new IXLAVO.Integriti.DbObjects.FloorLiftListAction();
            ((IXLAVO.Integriti.DbObjects.Action)liftCarListSecureAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // List Secure All ends the lift car list chain.
            liftCarListFreeCommands
                .AddCommand(new System.Guid("{64104645-6BFD-43F4-AAF1-E26A2593F8AA}"), IXLAVO.Util.TS.Translate("Secure All"), ImageResources.DBEdit_Lift_Car_List_16x16, new ActionEdgeDescriptor(liftCarListSecureAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSecureAllLiftCarList);
            // Lift floors reuse the FloorLiftAction type from the lift car section. Their three
            // adapter entries use the Lift_Car icon, the reverse of the car section's icons.
            CommandRegistry liftFloorCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.LiftFloor));
            // The floor Free All action asserts Undo.
            IXLAVO.Integriti.DbObjects.FloorLiftAction liftFloorFreeAction = new IXLAVO.Integriti.DbObjects.FloorLiftAction();
            ((IXLAVO.Integriti.DbObjects.Action)liftFloorFreeAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // Floor Free All passes true.
            CommandRegistry liftFloorFreeCommands = liftFloorCommands
                .AddCommand(new System.Guid("{14D2F4BA-EEF9-43BE-BE31-E2A8F3A4C504}"), IXLAVO.Util.TS.Translate("Free All"), ImageResources.DBEdit_Lift_Floor_16x16, new ActionEdgeDescriptor(liftFloorFreeAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanFreeAllLiftFloor, true);
            // The floor Secure All action asserts Do.
            IXLAVO.Integriti.DbObjects.FloorLiftAction liftFloorSecureAction = new IXLAVO.Integriti.DbObjects.FloorLiftAction();
            ((IXLAVO.Integriti.DbObjects.Action)liftFloorSecureAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // After Secure All come Desecure... (true), Secure... and Restore, each with a
            // floor-specific handler and check.
            liftFloorFreeCommands
                .AddCommand(new System.Guid("{83A5A113-41E4-48C8-9212-3AB78D1E5CA7}"), IXLAVO.Util.TS.Translate("Secure All"), ImageResources.DBEdit_Lift_Floor_16x16, new ActionEdgeDescriptor(liftFloorSecureAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSecureAllLiftFloor)
                .AddCommand(new System.Guid("{0DBA1A7D-64C6-4DAC-845B-11601863038F}"), IXLAVO.Util.TS.Translate("Desecure..."), ImageResources.DBEdit_Lift_Car_16x16, new ActionAdapter(DelegateCache.Instance.DesecureLiftFloors), DelegateCache.Instance.CanDesecureLiftFloors, true)
                .AddCommand(new System.Guid("{EC64C2A3-74E1-4EB2-8C8F-851B02954DEE}"), IXLAVO.Util.TS.Translate("Secure..."), ImageResources.DBEdit_Lift_Car_16x16, new ActionAdapter(DelegateCache.Instance.SecureLiftFloors), DelegateCache.Instance.CanSecureLiftFloors)
                .AddCommand(new System.Guid("{A088876D-E889-41BB-BE4E-7AC28BD3556F}"), IXLAVO.Util.TS.Translate("Restore"), ImageResources.DBEdit_Lift_Car_16x16, new ActionAdapter(DelegateCache.Instance.RestoreLiftFloors), DelegateCache.Instance.CanRestoreLiftFloors);
            // Lift floor lists use FloorListLiftAction, a different type name from the car list's
            // FloorLiftListAction; each section must use its own.
            CommandRegistry liftFloorListCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.LiftFloorList));
            // The floor list Free All action asserts Undo.
            IXLAVO.Integriti.DbObjects.FloorListLiftAction liftFloorListFreeAction = new IXLAVO.Integriti.DbObjects.FloorListLiftAction();
            ((IXLAVO.Integriti.DbObjects.Action)liftFloorListFreeAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // Floor list Free All passes true.
            CommandRegistry liftFloorListFreeCommands = liftFloorListCommands
                .AddCommand(new System.Guid("{D4BABA83-94E1-4CCB-8AFB-92101800AD32}"), IXLAVO.Util.TS.Translate("Free All"), ImageResources.DBEdit_Lift_Floor_List_16x16, new ActionEdgeDescriptor(liftFloorListFreeAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanFreeAllLiftFloorList, true);
            // The floor list Secure All action asserts Do.
            IXLAVO.Integriti.DbObjects.FloorListLiftAction liftFloorListSecureAction = new IXLAVO.Integriti.DbObjects.FloorListLiftAction();
            ((IXLAVO.Integriti.DbObjects.Action)liftFloorListSecureAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // Secure All is followed by a Restore entry. The floor list has Restore but, unlike
            // the lift car list, no other adapter entries.
            liftFloorListFreeCommands
                .AddCommand(new System.Guid("{4C17D06A-CFB7-4C76-B641-0E1BEE649A7C}"), IXLAVO.Util.TS.Translate("Secure All"), ImageResources.DBEdit_Lift_Floor_List_16x16, new ActionEdgeDescriptor(liftFloorListSecureAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.HasSendActionPermission)
                .AddCommand(new System.Guid("{CA1DCBBE-C98A-43ED-84B1-DD9D8E858E31}"), IXLAVO.Util.TS.Translate("Restore"), ImageResources.DBEdit_Lift_Car_16x16, new ActionAdapter(DelegateCache.Instance.RunFloorLiftRestore), DelegateCache.Instance.CanSupportFloorLiftRestore);
            // Lift views get a single open command with no check.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.LiftView))
                .AddCommand(new System.Guid("{3AD3671C-960B-4351-8FFD-AC4183CCD5C7}"), IXLAVO.Util.TS.Translate("View/Open Lift-View"), ImageResources.DBEdit_Lift_Car_16x16, new SingleActionHandler(DelegateCache.Instance.OpenLiftView), null, true);
            // The second Muster View entry passes a null check and no boolean, so it relies on
            // whichever AddCommand overload accepts that shape.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.MusterView))
                .AddCommand(new System.Guid("{27EF548E-DEB9-4F65-9E1D-FEB09800E08D}"), IXLAVO.Util.TS.Translate("View/Open Muster View"), ImageResources.DBEdit_MusterView, new SingleActionHandler(DelegateCache.Instance.OpenMusterView), null, true)
                .AddCommand(new System.Guid("{A8E79A08-9CC5-4CFE-A7F7-F3325450C19E}"), IXLAVO.Util.TS.Translate("View/Open Muster View In New Tab"), ImageResources.DBEdit_MusterView, new SingleActionHandler(DelegateCache.Instance.OpenMusterViewInNewTab), null);

            // Macro commands prepare a Do action for Start and an Undo action for Stop, as the
            // Auxiliary section does.
            CommandRegistry macroCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Macro));
            // The Start action asserts Do.
            IXLAVO.Integriti.DbObjects.MacroAction macroStartAction = new IXLAVO.Integriti.DbObjects.MacroAction();
            ((IXLAVO.Integriti.DbObjects.Action)macroStartAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Do;
            // Start passes true, and its result is kept for Stop.
            CommandRegistry macroStartCommands = macroCommands
                .AddCommand(new System.Guid("{0B52C10D-76D2-4F75-B6A6-E66DE03F53C5}"), IXLAVO.Util.TS.Translate("Start"), ImageResources.DBEdit_Macro, new ActionEdgeDescriptor(macroStartAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.CanSendActionOnObject, true);
            // Stop gets a separate MacroAction set to Undo.
            IXLAVO.Integriti.DbObjects.MacroAction macroStopAction = new IXLAVO.Integriti.DbObjects.MacroAction();
            ((IXLAVO.Integriti.DbObjects.Action)macroStopAction).OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Undo;
            // Stop ends the macro chain with no trailing boolean.
            macroStartCommands
                .AddCommand(new System.Guid("{CFDB86A3-BF00-4907-A2A4-B87B2F4BAA66}"), IXLAVO.Util.TS.Translate("Stop"), ImageResources.DBEdit_Macro, new ActionEdgeDescriptor(macroStopAction, default(IXLAVO.Integriti.DbObjects.ActionEdgeType)), DelegateCache.Instance.HasSendActionAccess);

            // Map entries set CommandType = ShowOnMap in the initializer instead of passing flags
            // to the constructor. ShowInEditor is set alongside it.
            CommandRegistry mapCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.SchematicMap))
                .AddCommand(new CommandDefinition(new System.Guid("{4F126342-ED1B-41AE-A3A5-A6006BA2C7D9}"), IXLAVO.Util.TS.Translate("View/Open Map"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.OpenMaps), null, true)
                {
                    ShowInEditor = true, CommandType = CommandFlags.ShowOnMap
                });
            // The new-tab map entry has the same initializer values and passes false where the
            // first passes true.
            mapCommands
                .AddCommand(new CommandDefinition(new System.Guid("{6A3BE363-B3B6-4625-80C6-8D0EFA718BED}"), IXLAVO.Util.TS.Translate("View/Open Map In New Tab"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.OpenMapsInNewTab), null, false)
                {
                    ShowInEditor = true, CommandType = CommandFlags.ShowOnMap
                });

            // Map groups follow the same pattern as maps, with group handlers and the same icon.
            CommandRegistry mapGroupCommands = GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.SchematicMapGroup))
                .AddCommand(new CommandDefinition(new System.Guid("{5456AC12-2733-4AB6-888B-06A677B86F58}"), IXLAVO.Util.TS.Translate("View/Open Map Group"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.OpenMapGroups), null, true)
                {
                    ShowInEditor = true, CommandType = CommandFlags.ShowOnMap
                });
            // The new-tab group entry passes false and the same initializer as the map entries.
            mapGroupCommands
                .AddCommand(new CommandDefinition(new System.Guid("{C5BF226A-2DC1-4FA0-9325-CD44E9B71048}"), IXLAVO.Util.TS.Translate("View/Open Map Group In New Tab"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.OpenMapGroupsInNewTab), null, false)
                {
                    ShowInEditor = true, CommandType = CommandFlags.ShowOnMap
                });

            // Filters get one open command with no check.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.DBObjectFilter))
                .AddCommand(new System.Guid("{60E800AE-34F5-498B-83DD-731E964B7CC1}"), IXLAVO.Util.TS.Translate("View/Open Filter"), ImageResources.DBEdit_Filter, new SingleActionHandler(DelegateCache.Instance.OpenFilter), null, true);
            // The first two card entries use the shortest form. Only Send/Resend External
            // Credential(s) has a check and a trailing boolean.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Card))
                .AddCommand(new System.Guid("{3E116940-5853-4448-B3C7-6213020394E7}"), IXLAVO.Util.TS.Translate("User Card Assignment History"), ImageResources.DBEdit_User, new ActionAdapter(CardAssignmentHistoryForm.ShowCardAssignmentHistory))
                .AddCommand(new System.Guid("{C9555979-2C51-4E4F-848B-55E5A5E22289}"), IXLAVO.Util.TS.Translate("Print Card"), ImageResources.DBEdit_Photo_ID_16x16, new ActionAdapter(DelegateCache.Instance.PrintCards))
                .AddCommand(new System.Guid("{A928BD5F-DBBD-4E3A-B8B2-4C2308BB8273}"), IXLAVO.Util.TS.Translate("Send/Resend External Credential(s)"), ImageResources.SendInvitation_16x16, new SingleActionHandler(DelegateCache.Instance.SendExternalCredentials), DelegateCache.Instance.HasExternalCredentials, true);

            // Alerts get twelve commands. Action alone carries CommandFlags.AlertAction. Claim,
            // Un-Claim, Force-Finalize, Mute and Un-Mute each have their own IsAlertNotClosed*
            // check, and Save Evidence to Vault uses CanCreateEvidenceItemRights with
            // SaveEvidence.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Alert.Alert))
                .AddCommand(new System.Guid("{563F7ADA-B9C6-4D22-97AF-326EB65E24F8}"), IXLAVO.Util.TS.Translate("Action"), ImageResources.DBEdit_Alert_Action_16x16, new SingleActionHandler(ActionHelpers.ProcessSelectedAlert), DelegateCache.Instance.IsAlertNotClosed, true, CommandFlags.AlertAction)
                .AddCommand(new System.Guid("{839AB170-B9BF-49CF-A7D0-37B1D57AAA00}"), IXLAVO.Util.TS.Translate("Show Alert Summary"), ImageResources.DBEdit_Alert_Summary_16x16, new SingleActionHandler(DelegateCache.Instance.ShowAlertSummary), null, false)
                .AddCommand(new System.Guid("{D8C8BFD9-A714-46F7-9C6A-A4093674E203}"), IXLAVO.Util.TS.Translate("Show Alert Response Plan"), ImageResources.DBEdit_ResponsePlan, new SingleActionHandler(DelegateCache.Instance.ShowAlertResponsePlan), DelegateCache.Instance.HasResponsePlanLicense, false)
                .AddCommand(new System.Guid("{2CA51E5B-016E-4D5E-A8C6-CD966D323CA8}"), IXLAVO.Util.TS.Translate("Claim"), ImageResources.DBEdit_Alert_Claim_16x16, new ActionAdapter(ActionHelpers.ClaimAlerts), DelegateCache.Instance.IsAlertNotClosedForClaim, true)
                .AddCommand(new System.Guid("{CCB00844-1C0A-4063-A11A-D1FF55E0FA89}"), IXLAVO.Util.TS.Translate("Un-Claim"), ImageResources.DBEdit_Alert_Unclaim_16x16, new ActionAdapter(ActionHelpers.UnclaimAlerts), DelegateCache.Instance.IsAlertNotClosedForUnclaim, false)
                .AddCommand(new System.Guid("{AC95FF67-4EAF-4217-AAA9-86C5C19F7C40}"), IXLAVO.Util.TS.Translate("Force-Finalize"), ImageResources.DBEdit_Alert_Finalize_16x16, new ActionAdapter(ActionHelpers.FinalizeAlertsWithoutResponse), DelegateCache.Instance.IsAlertNotClosedForForceFinalize, false)
                .AddCommand(new System.Guid("{AAF3A2AC-488C-4031-80E8-87DC78C1400B}"), IXLAVO.Util.TS.Translate("Mute"), ImageResources.DBEdit_Alert_Mute_16x16, new ActionAdapter(ActionHelpers.MuteAlerts), DelegateCache.Instance.IsAlertNotClosedForMute, false)
                .AddCommand(new System.Guid("{1FF17779-CE6B-400B-85A7-EEAF8741BC09}"), IXLAVO.Util.TS.Translate("Un-Mute"), ImageResources.DBEdit_Alert_Unmute_16x16, new ActionAdapter(ActionHelpers.UnmuteAlerts), DelegateCache.Instance.IsAlertNotClosedForUnmute, false)
                .AddCommand(new System.Guid("{CE5DDE98-B39E-43D1-9958-3A8A830F9A7F}"), IXLAVO.Util.TS.Translate("Show Video"), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new SingleActionHandler(DelegateCache.Instance.ShowAlertVideo), null, false, CommandFlags.ShowVideo)
                .AddCommand(new System.Guid("{EF7BF919-8AD0-4197-B542-7FE053EFAD45}"), IXLAVO.Util.TS.Translate("Show on Map"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.ShowAlertsOnMap), null, false, CommandFlags.ShowOnMap)
                .AddCommand(new System.Guid("{BBC4EC6B-384A-4082-9177-B6F5E4F329BF}"), IXLAVO.Util.TS.Translate("Show on Map and Show Video"), ImageResources.DBEdit_SchematicAndCCTV_16x16, new ActionAdapter(ActionHelpers.ShowItemsOnSchematicsMap), null, false, CommandFlags.ShowVideo | CommandFlags.ShowOnMap)
                .AddCommand(new System.Guid("{D5E3F4F1-8687-4433-B6E2-640680C56ACA}"), IXLAVO.Util.TS.Translate("Save Evidence to Vault"), ImageResources.DBEdit_EvidenceItem, new SingleActionHandler(ActionHelpers.SaveEvidenceToVault), DelegateCache.Instance.CanCreateEvidenceItemRights, true, CommandFlags.SaveEvidence);

            // General variables get one Set Value... command, gated by HasSendActionRights, with
            // no trailing boolean.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.GeneralVariable))
                .AddCommand(new System.Guid("{7C4542AF-9159-4811-AC21-5733399C8690}"), IXLAVO.Util.TS.Translate("Set Value..."), ImageResources.DBEdit_GeneralVariable, new ActionAdapter(DelegateCache.Instance.SetGeneralVariableValues), DelegateCache.Instance.HasSendActionRights);

            // Report definitions get one Display Report command with no check.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.Reports.ReportDefinition))
                .AddCommand(new System.Guid("{24BCA03C-D653-4711-9229-6DE5AF638AAB}"), IXLAVO.Util.TS.Translate("Display Report"), ImageResources.DBEdit_Run_16x16, new SingleActionHandler(DelegateCache.Instance.DisplayReport), null, true);
            // Challenge definitions get one display command with no check.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.ChallengeDefinition))
                .AddCommand(new System.Guid("{2AF4FFF5-4D54-4BA5-B439-E5020BDC1847}"), IXLAVO.Util.TS.Translate("Display Challenge Response"), ImageResources.DBEdit_ChallengeResponse, new SingleActionHandler(DelegateCache.Instance.DisplayChallengeResponse), null, true);
            // Both guard tour definition entries use SingleActionHandler with nothing after the
            // handler.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourDefinition))
                .AddCommand(new System.Guid("{7DC81355-4489-4BD1-A0E3-D09D8EAFF3BA}"), IXLAVO.Util.TS.Translate("Show Associated Guard Tours"), ImageResources.DBEdit_GuardTour, new SingleActionHandler(DelegateCache.Instance.ShowAssociatedGuardTours))
                .AddCommand(new System.Guid("{9094787A-364D-4EF0-B6D7-38975823FB51}"), IXLAVO.Util.TS.Translate("Start Guard Tour"), ImageResources.DBEdit_GuardTour, new SingleActionHandler(DelegateCache.Instance.StartGuardTour));
            // Guard tour instance entries: Show Guard Tour Summary passes a null check but no
            // boolean. The map entries carry ShowOnMap, alone or combined with ShowVideo.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance))
                .AddCommand(new System.Guid("{A3D902CF-1A10-4A4C-8B75-750DAF00EF1F}"), IXLAVO.Util.TS.Translate("Stop Guard Tour"), ImageResources.Icon_Minus, new SingleActionHandler(DelegateCache.Instance.StopGuardTour), null, true)
                .AddCommand(new System.Guid("{4951F5E6-2006-46B4-847D-E539F409B8D0}"), IXLAVO.Util.TS.Translate("Show Guard Tour Summary"), ImageResources.DBEdit_Alert_Summary_16x16, new SingleActionHandler(DelegateCache.Instance.ShowGuardTourSummary), null)
                .AddCommand(new System.Guid("{25BFCA67-8006-461B-8CA8-ABB5C168058F}"), IXLAVO.Util.TS.Translate("Skip To Next Step"), ImageResources.NavBar_MoveLastItem_16x16, new SingleActionHandler(DelegateCache.Instance.SkipGuardTourStep), null, false)
                .AddCommand(new System.Guid("{F0282A3F-8101-4EEE-B63B-007AE2EB4B41}"), IXLAVO.Util.TS.Translate("Show Video of Current Step"), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new SingleActionHandler(DelegateCache.Instance.ShowVideoOfCurrentStep), null, true, CommandFlags.ShowVideo)
                .AddCommand(new System.Guid("{6C922FA7-591B-4906-BE0D-6D35569AFF07}"), IXLAVO.Util.TS.Translate("Show on Map"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.ShowGuardToursOnMap), null, false, CommandFlags.ShowOnMap)
                .AddCommand(new System.Guid("{358FE931-B874-4C1F-A9FF-191DF2C3A4A0}"), IXLAVO.Util.TS.Translate("Show on Map and Show Video"), ImageResources.DBEdit_SchematicAndCCTV_16x16, new ActionAdapter(ActionHelpers.ShowItemsOnSchematicsMap), null, false, CommandFlags.ShowVideo | CommandFlags.ShowOnMap);

            // Each ReviewDB entry is gated by a different HasServerAdmin* check. Enable and Delete
            // Entry pass true, and the other three pass false.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.ReviewDB))
                .AddCommand(new System.Guid("{1806B005-6D50-4A4E-B313-145A9AED28C3}"), IXLAVO.Util.TS.Translate("Enable"), ImageResources.DBEdit_OK_16x16, new ActionAdapter(DelegateCache.Instance.EnableReviewDbs), DelegateCache.Instance.HasServerAdminRights, true)
                .AddCommand(new System.Guid("{722E79FC-400D-4124-9DD4-51FA9F726B61}"), IXLAVO.Util.TS.Translate("Disable"), ImageResources.Icon_Cross, new ActionAdapter(DelegateCache.Instance.DisableReviewDbs), DelegateCache.Instance.HasServerAdminAccess, false)
                .AddCommand(new System.Guid("{0C22D50B-A4A2-48D0-989C-E08D6157031A}"), IXLAVO.Util.TS.Translate("Delete Entry"), ImageResources.Icon_Cross, new ActionAdapter(DelegateCache.Instance.DeleteReviewDbs), DelegateCache.Instance.HasServerAdminControl, true)
                .AddCommand(new System.Guid("{37F2FBC3-CC17-4AD5-A55F-C6D0BF5032B4}"), IXLAVO.Util.TS.Translate("Set Quota"), ImageResources.DBEdit_GeneralVariable, new ActionAdapter(DelegateCache.Instance.SetReviewDbQuota), DelegateCache.Instance.HasServerAdminPrivilege, false)
                .AddCommand(new System.Guid("{4C33054C-411D-47D0-8826-F56033316913}"), IXLAVO.Util.TS.Translate("Re-Process"), ImageResources.DBEdit_File_Star_Alert_16x16, new ActionAdapter(DelegateCache.Instance.ReProcessReviewDbs), DelegateCache.Instance.HasServerAdminAuthority, false);

            // Add File To Evidence wraps ImportEvidenceFromFile in a ConditionalCommand paired
            // with AlwaysAllow. It is also given CanCreateEvidenceItem as the CommandDefinition
            // check, so two separate conditions are attached to that entry.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.EvidenceItem))
                .AddCommand(new System.Guid("{2011BED3-1F94-491E-898C-2E095449671E}"), IXLAVO.Util.TS.Translate("View Evidence..."), ImageResources.DBEdit_EvidenceItem, new SingleActionHandler(DelegateCache.Instance.ViewEvidence), null, true)
                .AddCommand(new System.Guid("{63CCC387-415D-4526-BF76-54C15F2011E1}"), IXLAVO.Util.TS.Translate("Extract Evidence To..."), ImageResources.DBEdit_EvidenceItem, new SingleActionHandler(DelegateCache.Instance.ExtractEvidence), null)
                .AddCommand(new CommandDefinition(new System.Guid("{A633C9A4-3772-4019-9352-C5720C20F359}"), IXLAVO.Util.TS.Translate("Add File To Evidence ..."), ImageResources.Icon_Plus, new ConditionalCommand(DelegateCache.Instance.AlwaysAllow, ActionHelpers.ImportEvidenceFromFile), DelegateCache.Instance.CanCreateEvidenceItem, false));
            // Client connections get one Disconnect... command, built as a CommandDefinition
            // without an initializer.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.ClientConnection))
                .AddCommand(new CommandDefinition(new System.Guid("{5A110CE9-7DB4-4016-9637-30D99D90AF2D}"), IXLAVO.Util.TS.Translate("Disconnect..."), ImageResources.DBEdit_ActionList, new ActionAdapter(ActionHelpers.SendLogoutToClients), DelegateCache.Instance.HasForceClosePermission, true));
            // Communication services get one Restart command, gated by IsCommsServiceActive.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.CommunicationService))
                .AddCommand(new System.Guid("{992677BC-A902-4616-B86F-A02F8291A08F}"), IXLAVO.Util.TS.Translate("Restart"), ImageResources.DBEdit_GreenArrowRound_16x16, new SingleActionHandler(ActionHelpers.RestartCommunication), DelegateCache.Instance.IsCommsServiceActive, true);
            // Activate and Re-activate share ActionHelpers.SetMobileDevicesState. They differ only
            // in Guid, caption and check, CanEditMobileDevice versus CanEditDeactivatedDevice.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.MobileDevice))
                .AddCommand(new System.Guid("{95FFB8DB-9261-4BB2-847C-42A2271E0653}"), IXLAVO.Util.TS.Translate("Activate Device/s"), ImageResources.Icon_Tick, new ActionAdapter(ActionHelpers.SetMobileDevicesState), DelegateCache.Instance.CanEditMobileDevice, true)
                .AddCommand(new System.Guid("{5944625C-33EB-4749-A80F-EE75EA8B596F}"), IXLAVO.Util.TS.Translate("Re-activate Device/s"), ImageResources.Icon_Tick, new ActionAdapter(ActionHelpers.SetMobileDevicesState), DelegateCache.Instance.CanEditDeactivatedDevice, true)
                .AddCommand(new System.Guid("{44F6DACE-EF18-4241-973D-E98808783F12}"), IXLAVO.Util.TS.Translate("De-activate Device/s..."), ImageResources.Icon_Minus, new ActionAdapter(ActionHelpers.DeactivateMobileDevices), DelegateCache.Instance.CanEditActivatedDevice, true);

            // Custom item instances get one map command carrying ShowOnMap.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.CustomItemInstance))
                .AddCommand(new System.Guid("{F34BBD4B-979F-4F0E-94E9-4906E349F599}"), IXLAVO.Util.TS.Translate("Show on Map"), ImageResources.DBEdit_SchematicMap, new ActionAdapter(DelegateCache.Instance.ShowCustomItemsOnMap), null, false, CommandFlags.ShowOnMap);

            // The visitor management configuration command is gated by CanViewVisitorVisits.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration))
                .AddCommand(new System.Guid("{07F4495B-EF50-448B-819B-3EF6E2B0E7AC}"), IXLAVO.Util.TS.Translate("Show Visitor Management"), ImageResources.Icon_VisitorManagement, new SingleActionHandler(DelegateCache.Instance.ShowVisitorManagement), DelegateCache.Instance.CanViewVisitorVisits, true);
            // Visit entries each use SingleActionHandler with a visit-specific check, and all pass
            // true.
            GetCommandInfo(typeof(IXLAVO.Integriti.DbObjects.VisitorManagerVisit))
                .AddCommand(new System.Guid("{D888D31E-F140-4528-8115-0512519D0EA3}"), IXLAVO.Util.TS.Translate("Check In..."), ImageResources.Icon_Check_In, new SingleActionHandler(DelegateCache.Instance.CheckInVisit), DelegateCache.Instance.CanCheckInVisit, true)
                .AddCommand(new System.Guid("{29224590-D76C-4378-A496-47915D4EEE06}"), IXLAVO.Util.TS.Translate("Check Out"), ImageResources.Icon_Check_Out, new SingleActionHandler(DelegateCache.Instance.CheckOutVisit), DelegateCache.Instance.CanCheckOutVisit, true)
                .AddCommand(new System.Guid("{4DBE45D9-4562-42D7-9208-131C0C029E18}"), IXLAVO.Util.TS.Translate("Add Card"), ImageResources.Icon_AddCredential, new SingleActionHandler(DelegateCache.Instance.AddCardToVisit), DelegateCache.Instance.CanAddCardToVisit, true)
                .AddCommand(new System.Guid("{19841C04-B3D2-4372-BE31-0B3BD54EB62C}"), IXLAVO.Util.TS.Translate("Send Message to Host"), ImageResources.Icon_SendMessage, new SingleActionHandler(DelegateCache.Instance.SendMessageToHost), DelegateCache.Instance.CanNotifyHost, true);
        }
    }
}
