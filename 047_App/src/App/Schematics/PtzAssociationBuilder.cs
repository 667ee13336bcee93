/*
 * Builds proposed PTZ camera associations for integrated device endpoints from stored mappings and
 * schematic positions, then writes the accepted proposals back to the devices. BuildAssociations
 * first builds a lookup of each saved endpoint's combined bounds and fields of view. It then loads
 * every existing mapping as a Remove proposal and runs two position passes, which turn matched
 * mappings into None or Update and add Add proposals for new matches. ApplyAssociations takes the
 * resulting sets, possibly after the user edits the Update flags, mutates each device's
 * association list and saves every device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    public static class PtzAssociationBuilder
    {
        /// <summary>
        /// Returns one DeviceAssociationSet per IntegratedDeviceEndpoint in objectData. New
        /// endpoints also get a set, but they are absent from the lookup, so neither position pass
        /// matches anything for them.
        /// </summary>
        public static List<DeviceAssociationSet> BuildAssociations(
            List<DBObject> objectData)
        {
            var associations = new List<DeviceAssociationSet>();
            // Keyed by device ID. The value holds the device bounds merged with all its
            // field-of-view bounds, which serves as a coarse intersection test, plus the raw
            // field-of-view list, which may be null. Dictionary.Add throws if two saved endpoints
            // share an ID.
            var fovLookup =
                new Dictionary<Guid, (ILocationContainer, List<FieldOfViewBounds>)>();
            foreach (var device in objectData.OfType<IntegratedDeviceEndpoint>())
            {
                if (device.IsNew()) continue;
                var bounds = device.Bounds.AsLocationContainer();
                var fieldOfView = device.FieldsOfView;
                if (fieldOfView != null)
                {
                    foreach (var fovBounds in fieldOfView)
                    {
                        bounds.Append(fovBounds.Bounds.AsLocationContainer());
                    }
                }

                fovLookup.Add(device.ID, (bounds, fieldOfView));
            }

            // Existing mappings start as Remove with ExistingMapping set. A mapping survives only
            // if a position pass later finds the same entity or device and resets its ChangeType.
            // Manual mappings are Locked, so ChangeType reports Locked2 and Update reports false
            // for them.
            foreach (var device in objectData.OfType<IntegratedDeviceEndpoint>())
            {
                var cctvDevice = new DeviceAssociationSet(device);
                associations.Add(cctvDevice);
                foreach (var association in device.Associations)
                {
                    if (association.Entity != null)
                    {
                        cctvDevice.Associations.Add(new EntityAssociation(
                            association.Entity)
                            {
                                PtzId = association.PtzId,
                                ExistingMapping = true,
                                ChangeType = AssociationChangeType.Remove,
                                Locked = association.AssociationSource
                                         == RefCCTVCameraEntity.
                                         AssociationSourceType.Manual
                            });
                    }
                    else if (association.ReferencedIntegratedDevice != null)
                    {
                        cctvDevice.Associations.Add(new DeviceAssociation(association.ReferencedIntegratedDevice)
                        {
                            PtzId = association.PtzId,
                            ExistingMapping = true,
                            ChangeType = AssociationChangeType.Remove,
                            Locked = association.AssociationSource
                                     == RefCCTVCameraEntity.
                                     AssociationSourceType.Manual
                        });
                    }
                }

                // Entity matches run before device matches. Both passes only touch the same set,
                // and they look up different association subclasses.
                AddPositionAssociationsForEntity(objectData, device, cctvDevice, fovLookup);
                AddAssociationsForPositionMatches(objectData, device, cctvDevice, fovLookup);
            }

            return associations;
        }

        /// <summary>
        /// Entities with no State are logged and skipped. An entity is matched against the device's
        /// nearest field of view whose bounds the entity state contains. If there is no such match,
        /// it falls back to a plain containment test against the device's Status, which gives an
        /// association with no PTZ ID. The fallback runs even when the device has no field-of-view
        /// list, as long as the device is in the lookup.
        /// </summary>
        private static void AddPositionAssociationsForEntity(List<DBObject> objectData,
            IntegratedDeviceEndpoint deviceEntity,
            DeviceAssociationSet associatedDevice,
            Dictionary<Guid, (ILocationContainer, List<FieldOfViewBounds>)> fovLookup)
        {
            var entities = objectData.OfType<Entity>();
            foreach (var entity in entities)
            {
                var entityFound = false;
                if (entity.State == null)
                {
                    IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.WARN,
                        "Could not generate Association From Position for Entity [{0}] without state.", entity.Name);
                    continue;
                }

                if (fovLookup.TryGetValue(deviceEntity.ID, out (ILocationContainer, List<FieldOfViewBounds>) fov))
                {
                    if (fov.Item2 != null)
                    {
                        // Cheap rejection against the merged bounds before the per-field-of-view
                        // ordering and tests.
                        if (entity.State.Intersects(fov.Item1))
                        {
                            // Squared distance is enough for ordering. The first containing field
                            // of view in this order wins, so when several qualify the entity gets
                            // the closest one's PTZ ID.
                            var orderedFov =
                                fov.Item2.OrderBy(x => Vec2DHelpers.LengthSqr(entity.State.GetPosition(), x.GetPosition()));

                            foreach (var fieldOfView in orderedFov)
                            {
                                if (entity.State.Contains(fieldOfView.Bounds))
                                {
                                    SetAssociationFromPosition(associatedDevice, entity,
                                        fieldOfView);
                                    entityFound = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!entityFound)
                    {
                        if (entity is ILocationBoundsProvider entityBoundsProvider)
                        {
                            if (deviceEntity.Status.Contains(entityBoundsProvider.Bounds))
                            {
                                SetAssociationFromPosition(associatedDevice, entity);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles one position match with the set. Existing entry: it becomes Update only when
        /// a field of view is given and its PTZ ID differs, with null compared as empty. For
        /// example, "3" against "5" gives Update, while null against null or "3" against "3" gives
        /// None. Missing entry: a new Add entry is created.
        /// </summary>
        private static void SetAssociationFromPosition(
            DeviceAssociationSet associatedDevice,
            Entity entity,
            FieldOfViewBounds fieldOfView = null)
        {
            var otherAssociation = associatedDevice.Associations.OfType<EntityAssociation>()
                .FirstOrDefault(x => x.Entity?.ID == entity.ID);

            if (otherAssociation != null)
            {
                // This also writes the hidden _changeType of locked entries, but their getter
                // keeps reporting Locked2.
                otherAssociation.ChangeType = fieldOfView != null &&
                                              !(otherAssociation.PtzId ?? "").Equals(fieldOfView.PtzId ?? "")
                    ? AssociationChangeType.Update
                    : AssociationChangeType.None;
            }
            else
            {
                otherAssociation = new EntityAssociation(entity)
                {
                    ChangeType = AssociationChangeType.Add
                };
                associatedDevice.Associations.Add(otherAssociation);
            }

            // Locked entries keep their stored PTZ ID. Fallback matches pass no field of view and
            // leave PtzId untouched.
            if (fieldOfView != null && !otherAssociation.Locked)
            {
                otherAssociation.PtzId = fieldOfView.PtzId;
            }
        }

        /// <summary>
        /// Links this device to other endpoints whose fields of view contain this device's Status.
        /// It picks the nearest containing field of view of the other device and records that field
        /// of view's PTZ ID. The device is never matched against itself.
        /// </summary>
        private static void AddAssociationsForPositionMatches(List<DBObject> objectData,
            IntegratedDeviceEndpoint deviceEntity,
            DeviceAssociationSet associatedDevice,
            Dictionary<Guid, (ILocationContainer, List<FieldOfViewBounds>)> fovLookup)
        {
            if (deviceEntity is CCTVCamera
                    { VideoStreamingSupported: true })
            {
                // Cameras that support streaming are not associated by position
                return;
            }

            var matches = objectData.OfType<IntegratedDeviceEndpoint>();
            foreach (var other in matches)
            {
                if (deviceEntity.ID == other.ID)
                {
                    continue;
                }

                if (fovLookup.TryGetValue(other.ID, out (ILocationContainer, List<FieldOfViewBounds>) fov))
                {
                    if (fov.Item2 != null)
                    {
                        if (deviceEntity.Status.Intersects(fov.Item1))
                        {
                            var orderedFov =
                                fov.Item2.OrderBy(x =>
                                    Vec2DHelpers.LengthSqr(deviceEntity.Status.GetPosition(), x.GetPosition()));
                            foreach (var fieldOfView in orderedFov)
                            {
                                if (deviceEntity.Status.Contains(fieldOfView.Bounds))
                                {
                                    SetAssociationFromPosition(associatedDevice, other, fieldOfView);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same reconciliation as the entity overload, keyed by the referenced device ID. Both
        /// callers always pass a field of view here.
        /// </summary>
        private static void SetAssociationFromPosition(
            DeviceAssociationSet associatedDevice,
            IntegratedDeviceEndpoint device,
            FieldOfViewBounds fieldOfView)
        {
            var otherAssociation = associatedDevice.Associations.OfType<DeviceAssociation>()
                .FirstOrDefault(x => x.ReferenceDevice?.ID == device.ID);

            if (otherAssociation != null)
            {
                otherAssociation.ChangeType = fieldOfView != null &&
                                              !(otherAssociation.PtzId ?? "").Equals(fieldOfView.PtzId ?? "")
                    ? AssociationChangeType.Update
                    : AssociationChangeType.None;
            }
            else
            {
                otherAssociation = new DeviceAssociation(device)
                {
                    ChangeType = AssociationChangeType.Add
                };
                associatedDevice.Associations.Add(otherAssociation);
            }

            if (fieldOfView != null && !otherAssociation.Locked)
            {
                otherAssociation.PtzId = fieldOfView.PtzId;
            }
        }

        /// <summary>
        /// Applies each set in turn and returns every device, whether or not anything changed.
        /// Entries whose Update is false, meaning unticked or locked, are ignored entirely.
        /// </summary>
        public static List<IntegratedDevice> ApplyAssociations(
            List<DeviceAssociationSet> data)
        {
            var returnList = new List<IntegratedDevice>();
            foreach (var device in data)
            {
                // Removals are only collected here and applied in bulk after the loop. RemoveAll
                // drops every association with a matching ID, including any added earlier in the
                // same pass.
                var processedReferenceDevices = new HashSet<long>();
                var processedIntegratedDevices = new HashSet<Guid>();
                foreach (var association in device.Associations)
                {
                    if (!association.Update)
                    {
                        continue;
                    }

                    if (association.ChangeType == AssociationChangeType.Remove)
                    {
                        if (association is EntityAssociation entity)
                        {
                            processedReferenceDevices.Add(entity.Entity.ID);
                        }
                        else if (association is DeviceAssociation idevice)
                        {
                            processedIntegratedDevices.Add(idevice.ReferenceDevice.ID);
                        }
                    }
                    else if (association.ChangeType == AssociationChangeType.Add)
                    {
                        // New mappings are tagged FromSchematics, not Manual, so the next build
                        // does not treat them as Locked.
                        if (association is EntityAssociation entity)
                        {
                            device.Device.Associations.Add(new RefCCTVCameraEntity(device
                                    .Device, entity.Entity)
                                {
                                    PtzId = association.PtzId,
                                    AssociationSource = RefCCTVCameraEntity.AssociationSourceType.FromSchematics
                                });
                        }
                        else if (association is DeviceAssociation idevice)
                        {
                            // For device links the referenced device is passed first and this
                            // set's device second, the reverse of the entity case. The result
                            // still goes into this device's list.
                            device.Device.Associations.Add(new RefCCTVCameraEntity(idevice
                                    .ReferenceDevice, device.Device)
                                {
                                    PtzId = association.PtzId,
                                    AssociationSource = RefCCTVCameraEntity.AssociationSourceType.FromSchematics
                                });
                        }
                    }
                    else if (association.ChangeType == AssociationChangeType.Update)
                    {
                        // Both ID comparisons must hold. For an entity entry the device side
                        // compares against null, so only mappings without a referenced device
                        // match. For a device entry the entity side likewise requires x.Entity to
                        // be null. If nothing matches, the update is silently dropped.
                        var existing = device.Device.Associations.FirstOrDefault(x =>
                            x.Entity?.ID == (association as EntityAssociation)?.Entity?.ID &&
                            x.ReferencedIntegratedDevice?.ID == (association as DeviceAssociation)?.ReferenceDevice?.ID);
                        if (existing != null)
                        {
                            existing.PtzId = association.PtzId;
                        }
                    }
                }

                if (processedReferenceDevices.Any())
                {
                    device.Device.Associations.RemoveAll(x =>
                        x.Entity != null && processedReferenceDevices.Contains(x.Entity.ID));
                }

                if (processedIntegratedDevices.Any())
                {
                    device.Device.Associations.RemoveAll(x => x.ReferencedIntegratedDevice != null &&
                                                              processedIntegratedDevices.Contains(
                                                                  x.ReferencedIntegratedDevice
                                                                      .ID));
                }

                // Saves synchronously through the shared client session for every set, even when
                // no association was applied.
                ClientContext.ClientSession.DataServices.SaveEntity(device.Device);
                returnList.Add(device.Device);
            }

            return returnList;
        }

        /// <summary>
        /// One row per camera or endpoint, holding its proposed associations. UpdateState is a
        /// tri-state bulk toggle over them.
        /// </summary>
        public class DeviceAssociationSet
        {
            public DeviceAssociationSet(IntegratedDeviceEndpoint device)
            {
                Device = device;
            }

            [IXLAVO.Util.Translation.IRDisplayName("Device")]
            public IntegratedDeviceEndpoint Device { get; set; }

            public List<AssociationBase> Associations { get; set; } = new List<AssociationBase>();

            [IXLAVO.Util.Translation.IRDisplayName("Update")]
            public bool? UpdateState
            {
                get
                {
                    // An empty list or an all-locked list reports true, since locked entries count
                    // as accepted.
                    if (Associations.All(x => x.Update || x.Locked))
                    {
                        return true;
                    }

                    if (Associations.All(x => !x.Update))
                    {
                        return false;
                    }

                    // Mixed: some entries are ticked and some unlocked entries are not.
                    return null;
                }
                set
                {
                    // A null assignment, the indeterminate state, changes nothing. Otherwise every
                    // entry's stored flag is set, though locked entries still read false.
                    if (!value.HasValue)
                    {
                        return;
                    }

                    foreach (var association in Associations)
                    {
                        association.Update = value.Value;
                    }
                }
            }

            public bool HasChanges
            {
                get
                {
                    // An unticked entry reports None through ChangeType, so unticking all
                    // proposals makes this false.
                    return Associations.Any(x =>
                        x.ChangeType != AssociationChangeType.Locked2 && x.ChangeType != AssociationChangeType.None);
                }
            }
        }

        /// <summary>
        /// Shared state of one proposed association. The getters layer Locked over Update over the
        /// stored change type.
        /// </summary>
        public abstract class AssociationBase
        {
            private AssociationChangeType _changeType;
            /// <summary>
            /// Proposals start accepted. Locked entries still read false through the Update getter.
            /// </summary>
            private bool _update = true;

            [IXLAVO.Util.Translation.IRDisplayName("PTZ ID")]
            public string PtzId { get; set; }

            public bool ExistingMapping { get; set; }

            [IXLAVO.Util.Translation.IRDisplayName("Change Type")]
            public AssociationChangeType ChangeType
            {
                get
                {
                    // Precedence: Locked wins, then an unticked Update forces None, and only then
                    // the stored value is returned. The setter keeps the raw value, so re-ticking
                    // restores the earlier proposal.
                    if (Locked)
                    {
                        return AssociationChangeType.Locked2;
                    }

                    if (!Update)
                    {
                        return AssociationChangeType.None;
                    }

                    return _changeType;
                }
                set { _changeType = value; }
            }

            [IXLAVO.Util.Translation.IRDisplayName("Update")]
            public bool Update
            {
                // Locked entries can never be applied, whatever was assigned.
                get { return _update && !Locked; }
                set { _update = value; }
            }

            public bool Locked { get; set; }
        }

        public class EntityAssociation : AssociationBase
        {
            public EntityAssociation(Entity entity)
            {
                Entity = entity;
            }

            [IXLAVO.Util.Translation.IRDisplayName("Entity")]
            public Entity Entity { get; set; }
        }

        public class DeviceAssociation : AssociationBase
        {
            public DeviceAssociation(IntegratedDeviceEndpoint referenceDevice)
            {
                ReferenceDevice = referenceDevice;
            }

            [IXLAVO.Util.Translation.IRDisplayName("Device")]
            public IntegratedDeviceEndpoint ReferenceDevice { get; set; }
        }

        /// <summary>
        /// The type converter lets the description attributes serve as display text for each value.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AssociationChangeType
        {
            [IXLAVO.Util.Translation.IRDescription("No Change")]
            None,
            [IXLAVO.Util.Translation.IRDescription("Add")]
            Add,
            [IXLAVO.Util.Translation.IRDescription("Remove")]
            Remove,

            /// <summary>
            /// Only ever produced by the ChangeType getter for locked entries; no code assigns it.
            /// </summary>
            [IXLAVO.Util.Translation.IRDescription("Locked")]
            Locked2,
            [IXLAVO.Util.Translation.IRDescription("Update")]
            Update
        }
    }
}
