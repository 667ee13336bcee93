/*
 * Sets up a single shared action-menu registry for the client and adds entity settings and menu
 * commands on top of what the base registry provides. RunPreflight is the entry point: under a
 * lock it creates the one PreflightPlugin, installs it as the registry through
 * EntityInfo.SetRegistry, then calls LoadMappedTypes on it with the caller's progress reporter.
 * RegisterEntities and RegisterActions each call their base version first, then add a column, a
 * refresh property, remote modify and delete flags for a set of types, and toolbar commands keyed
 * by fixed GUIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.Util;
using App.Schematics;
using Singletons;

namespace Client
{
    /// <summary>
    /// The constructor takes a string but stores nothing, so the attribute carries no value that
    /// can be read back.
    /// </summary>
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }

    public sealed class PreflightPlugin : ActionMenuRegistry
    {
        /// <summary>
        /// Holds the one registry that RunPreflight creates; while it is non-null, later
        /// RunPreflight calls do nothing.
        /// </summary>
        private static PreflightPlugin instance;

        public PreflightPlugin()
        {
        }

        /// <summary>
        /// Lets only one thread at a time check and assign instance, so two threads calling at once
        /// cannot each build a registry.
        /// </summary>
        private static object syncLock = new object();

        /// <summary>
        /// Only the first call reports progress and does work; later calls return at once. Because
        /// instance is assigned before LoadMappedTypes runs, an exception from LoadMappedTypes
        /// still leaves instance set, and later calls will not retry.
        /// </summary>
        internal static void RunPreflight(IProgressReporter progress)
        {
            lock (syncLock)
            {
                if (instance != null)
                {
                    return;
                }

                // Reports status as step 1 of 100 with a translated message before any registry
                // work starts.
                progress.ReportStatus(ProgressEventArgs.ProgressStatus.InProgress, 1, 100, TS.Translate("Performing Preflight Checks"), null);
                instance = new PreflightPlugin();
                // The new object becomes the active registry before LoadMappedTypes is called on
                // it.
                EntityInfo.SetRegistry(instance);
                instance.LoadMappedTypes(progress);
            }
        }

        /// <summary>
        /// Base registrations run first, so the calls below build on the base set.
        /// </summary>
        protected override void RegisterEntities()
        {
            base.RegisterEntities();

            // Adds a Notes column for ControllerBase, and its setup lambda gives the view a
            // ViewIndexWeight of 100.
            this.GetTypeInfo(typeof(ControllerBase))
                .CreateColumn("Notes", (ItemEditor view) => view.ViewIndexWeight = 100);

            // The flags are combined with bitwise OR. Entity and IntegritiObject get only the two
            // save messages, while the other types below also get ClearListsMessage and
            // UpdateAllFieldEditorsMessage.
            this.GetTypeInfo(typeof(Entity)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage);
            this.GetTypeInfo(typeof(IntegritiObject)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage);
            this.GetTypeInfo(typeof(LANModuleBase)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);

            // Adds CredentialDescription as a refresh property for User.
            this.GetTypeInfo(typeof(User)).AddRefreshProperty("CredentialDescription");

            this.GetTypeInfo(typeof(Door)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);
            this.GetTypeInfo(typeof(Area)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);

            this.GetTypeInfo(typeof(ReviewJoinEntities)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);
            this.GetTypeInfo(typeof(Review)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);

            this.GetTypeInfo(typeof(NamedAction)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);
            this.GetTypeInfo(typeof(ActionList)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);


            this.GetTypeInfo(typeof(CredentialBase)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);
            this.GetTypeInfo(typeof(CardAssignmentHistory)).SetRemoteModifyDeleteRight(ModifyItemEnum.SaveTabsMessage | ModifyItemEnum.SaveParentMessage | ModifyItemEnum.ClearListsMessage | ModifyItemEnum.UpdateAllFieldEditorsMessage);
        }

        protected override void RegisterActions()
        {

            // Base commands are added first. Each command added below has a fixed GUID, a
            // translated label and an icon. The Entity command passes only the selected items that
            // are Entity to AffectedAlertsForm.ShowForEntities.
            base.RegisterActions();

            // This false value is passed as the last argument of both AlertView
            // CommandDefinitions. Those two commands are chained, and each uses a
            // ConditionalCommand whose condition always returns true. Both call
            // OpenAlertViewPanel(null, true, …); Combined View passes false as the last argument
            // and Claimed Alert Summary passes true.
            var DoWorkMessageComponent = false;

            // Custom Entity Buttons
            this.GetCommandInfo(typeof(Entity)).AddCommand(
                        new Guid("{BFCC3FA6-A738-4274-AB40-5FD26F173863}"),
                        TS.Translate("Show Un-finalized Alerts"),
                        ImageResources.DBEdit_Alert_16x16,
                        new ActionAdapter(
                            (IEnumerable<DBObject> items) => AffectedAlertsForm.ShowForEntities(items.OfType<Entity>())
                        ));

            // RTLS Asset Buttons
            this.GetCommandInfo(typeof(RTLSAsset)).AddCommand(
                        new Guid("{122A8595-221F-4D6B-B5DC-48C28C89242C}"),
                        TS.Translate("Associate User"),
                        ImageResources.DBEdit_User,
                        new ActionAdapter(
                            (IEnumerable<DBObject> items) => ActionHelpers.AssignUserToAssets(items)
                        ));

            // Like Associate User, this uses an ActionAdapter, so the handler gets the whole
            // selection as an IEnumerable<DBObject>.
            this.GetCommandInfo(typeof(RTLSAsset)).AddCommand(
                        new Guid("{9CB659AA-DEDF-4886-8488-E497838A06D5}"),
                        TS.Translate("Clear User"),
                        ImageResources.DBEdit_User,
                        new ActionAdapter(
                            (IEnumerable<DBObject> items) => ActionHelpers.ClearRtlsAssetUsers(items)
                        ));

            // Unlike the other commands, this uses a SingleActionHandler, so the lambda gets one
            // DBObject rather than a collection.
            this.GetCommandInfo(typeof(User)).AddCommand(
                        new Guid("{74E047E2-D75F-4324-B230-BC3780DD5E41}"),
                        TS.Translate("Associate RTLS Asset"),
                        ImageResources.DBEdit_IntegratedDevice_RTLSSystem,
                        new SingleActionHandler(
                            (DBObject item) => ActionHelpers.AssignUserToAsset(item)
                        ));

            // This clears the selected users from assets through an ActionAdapter, so it handles a
            // multi-item selection even though Associate RTLS Asset takes one item.
            this.GetCommandInfo(typeof(User)).AddCommand(
                        new Guid("{E929B421-B322-44D6-969D-84B55EF1C2EC}"),
                        TS.Translate("Clear RTLS Asset"),
                        ImageResources.DBEdit_IntegratedDevice_RTLSSystem,
                        new ActionAdapter(
                            (IEnumerable<DBObject> items) => ActionHelpers.ClearUserFromAssets(items)
                        ));

            // Alert View Buttons
            this.GetCommandInfo(typeof(AlertView))
                .AddCommand(new CommandDefinition(
                            new Guid("{2B3BB8EE-ACB4-44E7-BA26-4D0DCEF0903C}"),
                            TS.Translate("Combined View"),
                            ImageResources.DBEdit_Alert_Group,
                            new ConditionalCommand(
                                () => true,
                                () => ClientMetadataHolder.Instance.OpenAlertViewPanel(null, true, false)
                                ),
                            null,
                            DoWorkMessageComponent
                        )
                )
                .AddCommand(new CommandDefinition(
                            new Guid("{CCA3508A-6CC9-4054-B374-01563D242A6F}"),
                            TS.Translate("Claimed Alert Summary"),
                            ImageResources.DBEdit_Alert_Claim_16x16,
                            new ConditionalCommand(
                                () => true,
                                () => ClientMetadataHolder.Instance.OpenAlertViewPanel(null, true, true)
                                ),
                            null,
                            DoWorkMessageComponent
                        )
                );
        }
    }
}
