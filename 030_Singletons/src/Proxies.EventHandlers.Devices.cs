using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    // What ReviewEventHandler and ActionTriggerHandler read from the integrated device behind an
    // event's DeviceInfo (its review categories, input triggers/restores, associated entities and
    // cameras), the evidence they build and the input-trigger action they send.

    public partial class IntegrationServerContext
    {
        /// <summary>The integrated device a plug-in's DeviceInfo stands for (by its id); null when there is none.</summary>
        public IntegratedDevice FindIntegratedDevice(DeviceInfo info)
        {
            using (ISession session = OpenSession())
            {
                return session.GetObject<IntegratedDevice>(info.ID);
            }
        }
    }

    /// <summary>Call proxy: the device's "Generate Review Categories" (IntegratedDevice.GenerateReviewTransitions).</summary>
    internal static partial class SingletonToken092
    {
        internal static List<ReviewBase.Transitions> Call(DeviceInfo info) => Server.ServerContext.FindIntegratedDevice(info)?.GenerateReviewTransitions;
        internal static List<ReviewBase.Transitions> Invoke(DeviceInfo info) => Call(info);
    }

    // The device's "Auto Input Restores" and "Auto Input Triggers" (IntegratedDevice.AutoInputRestores/AutoInputTriggers):
    // ActionTriggerHandler de-asserts when the second list lacks the event's transition, so the second is the triggers.
    internal static partial class SingletonToken078
    {
        internal static List<ReviewBase.Transitions> Invoke(DeviceInfo info) => Server.ServerContext.FindIntegratedDevice(info)?.AutoInputRestores;
    }

    internal static partial class SingletonHolder1372
    {
        internal static List<ReviewBase.Transitions> Invoke(DeviceInfo info) => Server.ServerContext.FindIntegratedDevice(info)?.AutoInputTriggers;
    }

    /// <summary>Call proxy: whether a transition list holds a transition (List.Contains).</summary>
    internal static partial class SingletonHolder007
    {
        internal static bool Invoke(List<ReviewBase.Transitions> transitions, int transition) => transitions.Contains((ReviewBase.Transitions)transition);
    }

    /// <summary>Call proxy: the ids of the entities associated with the device (IntegratedDevice.Associations).</summary>
    internal static partial class Sentinel93
    {
        internal static IEnumerable<long> Call(DeviceInfo info) => Server.ServerContext.FindIntegratedDevice(info)?.Associations.Where(a => a.Entity != null).Select(a => a.Entity.ID);
    }

    /// <summary>
    /// Call proxy: whether an event's device may report (IntegratedDevice.DeviceValid: licensed and
    /// enabled); a device the server does not hold is not checked.
    /// </summary>
    internal static partial class Sentinel73
    {
        internal static bool Invoke(DeviceInfo info) => Server.ServerContext.FindIntegratedDevice(info)?.DeviceValid ?? true;
    }

    /// <summary>Call proxy: the integrated device behind an event's device.</summary>
    internal static partial class SingletonHolder1122
    {
        internal static IntegratedDevice Invoke(DeviceInfo info) => Server.ServerContext.FindIntegratedDevice(info);
    }

    /// <summary>Call proxy: the device's associations with devices of one type (RefCCTVCameraEntity.ReferencedIntegratedDevice).</summary>
    internal static partial class SingletonHolder016
    {
        internal static IEnumerable<RefCCTVCameraEntity> Call(IntegratedDevice device, IntegratedDeviceType type)
            => device?.Associations.Where(a => a.ReferencedIntegratedDevice?.DeviceType == type) ?? Enumerable.Empty<RefCCTVCameraEntity>();
    }

    /// <summary>Call proxy: Enumerable.FirstOrDefault.</summary>
    internal static partial class SentinelFerret
    {
        internal static RefCCTVCameraEntity Call(IEnumerable<RefCCTVCameraEntity> associations) => associations.FirstOrDefault();
    }

    /// <summary>Call proxy: the device an association refers to (RefCCTVCameraEntity.ReferencedIntegratedDevice).</summary>
    internal static partial class SharedHolder044
    {
        internal static IntegratedDeviceEndpoint Call(RefCCTVCameraEntity association) => association?.ReferencedIntegratedDevice;
    }

    /// <summary>Call proxy: the camera that records the event's device (not pinned by its caller: logged).</summary>
    internal static partial class SentinelXenops
    {
        internal static void Invoke(IntegratedDevice camera, Guid deviceId) => Log.Write(LogLevel.Debug, "{0} {1}", camera.Name, deviceId);
    }

    /// <summary>Call proxy: the evidence an event's snapshot makes (EventSnapshot.CreateEvidenceFromEventSnapshot).</summary>
    internal static partial class SharedHolder126
    {
        internal static EvidenceItem Call(EventSnapshot snapshot, Guid reviewId, IntegratedDevice camera, Entity entity, ReviewBase.Transitions transition, DateTimeOffset time)
            => snapshot.CreateEvidenceFromEventSnapshot(reviewId, camera, entity, transition, time);
    }

    // A review's id, entities and time (ReviewBase.ID, Review.Entities, ReviewBase.GeneratedDateTimeOffset).
    internal static partial class Ember { internal static Guid Invoke(ReviewBase review) => review.ID; }
    internal static partial class SharedHolder064 { internal static List<Entity> Invoke(Review review) => review.Entities; }
    internal static partial class SharedHolder0422 { internal static DateTimeOffset Invoke(ReviewBase review) => review.GeneratedDateTimeOffset; }

    /// <summary>Call proxy: stores an evidence item with its data (EvidenceService.SaveEvidenceItem).</summary>
    internal static partial class SessionWriter
    {
        internal static Guid Save(ISession session, EvidenceItem item, byte[] data) => EvidenceService.SaveEvidenceItem(session, item, data);
    }

    /// <summary>Call proxy: a snapshot's image (EventSnapshot.GetEventSnapshotImageData).</summary>
    internal static partial class SourceIdReader { internal static byte[] Invoke(EventSnapshot snapshot) => snapshot.GetEventSnapshotImageData(); }

    // The operator's user, serialized by reference, for an action message (Operator.User, DBObjectXMLSerializer.SerializeRef).
    internal static partial class SingletonHolder0082 { internal static User Call(Operator op) => op.User; }
    internal static partial class SingletonToken029 { internal static string Invoke(IXLAVO.ORM.XML.DBObjectXMLSerializer serializer, DBObject obj) => serializer.SerializeRef(obj); }

    // The output an input-trigger action targets (EntityManager.CreateInstance from its id; EntityAction.Entity), and
    // the action made ready before it is serialized (Action.PrepareActionForUse).
    internal static partial class SharedHolder121 { internal static Entity Call(long id) => EntityManager.CreateInstance(id); }
    internal static partial class SingletonToken007 { internal static void Invoke(TriggerInputAction action, Entity entity) => action.Entity = entity; }
    internal static partial class SingletonHolder090 { internal static void Invoke(IXLAVO.Integriti.DbObjects.Action action) => action.PrepareActionForUse(); }

    public static class EventSnapshotEvidence
    {
        /// <summary>
        /// The evidence item for an event's snapshot image (its data is stored apart, by
        /// EvidenceService.SaveEvidenceItem); null when there is no snapshot or no image.
        /// </summary>
        public static EvidenceItem CreateEvidenceFromEventSnapshot(this EventSnapshot snapshot, Guid reviewId, IntegratedDevice camera, Entity entity, ReviewBase.Transitions transition, DateTimeOffset time)
        {
            byte[] data = snapshot?.GetEventSnapshotImageData();
            if (data == null || data.Length == 0) return null;
            return new EvidenceItem
            {
                Type = EvidenceType.Image,
                FileName = transition.ToString(),
                FileExtension = snapshot.FileExtension,
                FileSizeBytes = data.Length,
                AssociatedTime = time,
                AssociatedReview_ID = reviewId,
                AssociatedDevice = camera,
                AssociatedEntity = entity
            };
        }
    }
}
