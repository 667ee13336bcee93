/*
 * Wraps a HardwareService so that callers only see hardware the current operator is permitted to
 * see, and must pass feature checks before controller commands or discovery. Hardware lists and
 * change events from the inner service are both filtered through IsAuthorisedHardwareItem, which
 * works out a parent entity type and key and asks the operator's permissions about them. Other
 * calls go straight through to the inner service. The wrapper subscribes to the inner
 * HardwareChanged event on construction and must be disposed to unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.RPC;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace App.Reporting
{
    using ChangeType = IXLAVO.ORM.ChangeType;
    internal sealed class PermissionedHardwareServices : IHardwareServices
    {
        /// <summary>
        /// Operator captured once at construction; all hardware visibility filtering uses this
        /// operator, while CheckCommandAccess reads the current OperatorContext on each call.
        /// </summary>
        private readonly OperatorContext2 _user;
        private readonly HardwareService _innerHardwareServices;
        /// <summary>
        /// Raised only with items that passed filtering, and never with an empty list.
        /// </summary>
        public event EventHandler<ListDataChangedEventArgs<HardwareInfo>> HardwareChanged;

        public PermissionedHardwareServices(HardwareService innerHardwareServices)
        {
            _innerHardwareServices = innerHardwareServices;
            _user = OperatorContext2.OperatorContext;
            _innerHardwareServices.HardwareChanged += InnerHardwareServices_HardwareChanged;
        }

        private void InvokeHardwareChanged(ListDataChangedEventArgs<HardwareInfo> e)
        {
            var handler = HardwareChanged;
            if (handler != null) handler(this, e);
        }

        private void InnerHardwareServices_HardwareChanged(object sender, ListDataChangedEventArgs<HardwareInfo> e)
        {
            // Deletions pass without a permission check, so subscribers can still remove items
            // they were shown earlier.
            var authorisedItems = e.Items.Where(i => i.ChangeType == ChangeType.Delete ||
                                                     IsAuthorisedHardwareItem(i.Item)).ToList();
            // If every changed item is filtered out, no event is raised at all.
            if (authorisedItems.Any())
                InvokeHardwareChanged(new ListDataChangedEventArgs<HardwareInfo> { Items = authorisedItems });
        }

        public List<HardwareInfo> GetSystemHardware(int partitionID)
        {
            // The inner call goes through DeadlockVictimAvenger.SaveVictim, and the resulting list
            // is then filtered item by item.
            var systemHardware = DeadlockVictimAvenger.SaveVictim(StringPool.ReadString(40241), () => _innerHardwareServices.GetSystemHardware(partitionID), 5);
            var authorisedSystemHardware = new List<HardwareInfo>();

            foreach (var h in systemHardware)
                if (IsAuthorisedHardwareItem(h))
                    authorisedSystemHardware.Add(h);

            return authorisedSystemHardware;
        }

        private bool IsAuthorisedHardwareItem(HardwareInfo hardwareInfo)
        {
            // A null parent type, which is returned only for RIUMatrix items, means the item is
            // visible without any permission check.
            var parentType = GetParentEntityType(hardwareInfo);
            if (parentType == null) return true;

            // A reader on a module is checked against its parent module's key; every other item,
            // including a reader on a controller, is checked against its own key.
            var parentId = Convert.ToInt64(hardwareInfo._Type == HardwareInfoType.Reader &&
                                     hardwareInfo.ParentType == HardwareInfoType.Module
                                         ? hardwareInfo.ParentID.NaturalKey
                                         : hardwareInfo.NaturalKey);

            // A missing SiteID is passed as 0 to the entity check, and the site access check is
            // skipped. A present SiteID must pass both checks.
            var authorised = _user.Permissions.HasEntityPermissionDeep(hardwareInfo.SiteID.GetValueOrDefault(),
                                                         parentType.Type,
                                                         parentId) &&
                             (hardwareInfo.SiteID.HasValue
                                  ? _user.Permissions.HasSiteAccess(hardwareInfo.SiteID.Value)
                                  : true);

            switch (hardwareInfo._Type)
            {
                case HardwareInfoType.Controller:
                case HardwareInfoType.Reader:
                case HardwareInfoType.Module:
                    // The controller id is taken as the partition of the item's natural key, so
                    // controllers, readers and modules also need deep permission on their owning
                    // controller.
                    var controllerId = NaturalKey.GetPartition(hardwareInfo.NaturalKey);

                    return authorised && _user.Permissions.HasEntityPermissionDeep(hardwareInfo.SiteID.GetValueOrDefault(),
                                                         typeof(Controller),
                                                         controllerId);
            }

            return authorised;
        }

        /// <summary>
        /// Maps an item to the entity type that its permission is checked against: modules use
        /// their LAN module type, and readers use their parent's type.
        /// </summary>
        private EntityManager.Entry GetParentEntityType(HardwareInfo hardwareInfo)
        {
            if (hardwareInfo._Type == HardwareInfoType.Module)
                return EntityManager.GetEntityInfo(hardwareInfo.LANModuleType);
            if (hardwareInfo._Type == HardwareInfoType.Controller)
                return EntityManager.GetEntityInfo(ModuleType.Controller);
            if (hardwareInfo._Type == HardwareInfoType.RIUMatrix)
                return null;
            if (hardwareInfo._Type == HardwareInfoType.Reader)
            {
                if (hardwareInfo.ParentType == HardwareInfoType.Controller)
                    return EntityManager.GetEntityInfo(typeof(Controller));
                if (hardwareInfo.ParentType == HardwareInfoType.Module)
                    return EntityManager.GetEntityInfo(NaturalKey.GetEntityType(hardwareInfo.Parent_ID));

            }
            // Any other item type, or a reader whose parent is neither a controller nor a module,
            // throws here. That exception then escapes from GetSystemHardware or from the
            // change-event filter.
            throw new NotImplementedException();
        }

        /// <summary>
        /// This call and the pass-through calls below reach the inner service with no permission
        /// check in this class.
        /// </summary>
        public void SetInputAndAuxiliaryNamesToDefaults(long[] ids)
        {
            _innerHardwareServices.SetInputAndAuxiliaryNamesToDefaults(ids);
        }

        public void SetSite(int keywordId, object hardwareId)
        {
            _innerHardwareServices.SetSite(keywordId, hardwareId);
        }

        public IPAddress GetHardwareItemIPAddress(HardwareInfoID id)
        {
            return _innerHardwareServices.GetHardwareItemIPAddress(id);
        }

        public IControllerDiscoveryContext CreateControllerDiscovery()
        {
            // The EnrolControllers feature is checked before any discovery context is created.
            _user.Permissions.ValidateFeaturePredicate(p => p.EnrolControllers);
            return _innerHardwareServices.CreateControllerDiscovery();
        }

        public void SendControllerCommand(ControllerOperationMessage msg)
        {
            CheckCommandAccess(msg.Action);
            _innerHardwareServices.SendControllerCommand(msg);
        }

        public void SendControllerCommand(HardwareInfoID hwId, ControllerOperationMessage.Operation operation)
        {
            CheckCommandAccess(operation);
            _innerHardwareServices.SendControllerCommand(hwId, operation);
        }

        /// <summary>
        /// Operations not listed in this switch are sent with no feature check. Update, LAN update
        /// and the bulk lock and unlock operations need CanLockLAN, while single lock and unlock
        /// operations need CanDisableModules.
        /// </summary>
        private void CheckCommandAccess(ControllerOperationMessage.Operation operation)
        {
            switch (operation)
            {
                case ControllerOperationMessage.Operation.Update:
                case ControllerOperationMessage.Operation.LANUPDATE:
                    OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(p => p.CanLockLAN);
                    break;
                case ControllerOperationMessage.Operation.Lock:
                case ControllerOperationMessage.Operation.Unlock:
                case ControllerOperationMessage.Operation.ModuleLock:
                case ControllerOperationMessage.Operation.ModuleUnlock:
                    OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(p => p.CanDisableModules);
                    break;
                case ControllerOperationMessage.Operation.BulkModuleUnlock:
                case ControllerOperationMessage.Operation.BulkModuleLock:
                    OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(p => p.CanLockLAN);
                    break;
            }
        }

        public void MoveReviewPointer(ReviewPointerManipulationMessage message)
        {
            _innerHardwareServices.MoveReviewPointer(message);
        }

        public void Dispose()
        {
            // Detaches from the inner service, so after disposal this wrapper receives no more
            // change events and raises none.
            _innerHardwareServices.HardwareChanged -= InnerHardwareServices_HardwareChanged;
        }
    }
}
