using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace Singletons
{
    // What the integration event handlers (ReviewEventHandler, ActionTriggerHandler) read from an
    // event (IntegrationEventDetails) and write into the review it makes (ReviewBase).

    /// <summary>Call proxy: when the event happened (IntegrationEventDetails.DateTimeGenerated).</summary>
    internal static partial class SharedHolder0792
    {
        internal static DateTimeOffset Invoke(IntegrationEventDetails details) => details.DateTimeGenerated;
    }

    /// <summary>Call proxy: who caused the event (IntegrationEventDetails.Actor).</summary>
    internal static partial class ActorReader
    {
        internal static Actor Invoke(IntegrationEventDetails details) => details.Actor;
    }

    /// <summary>Call proxy: the event's review transition (IntegrationEventDetails.EventType).</summary>
    internal static partial class SingletonHolder0912
    {
        internal static ReviewBase.Transitions Invoke(IntegrationEventDetails details) => details.EventType;
    }

    /// <summary>Call proxy: the event's text (IntegrationEventDetails.Message).</summary>
    internal static partial class SentinelIguana
    {
        internal static string Invoke(IntegrationEventDetails details) => details.Message;
    }

    /// <summary>Call proxy: the controller the event came through (IntegrationEventDetails.Controller).</summary>
    internal static partial class ControllerReader
    {
        internal static ControllerBase Invoke(IntegrationEventDetails details) => details.Controller;
    }

    /// <summary>Call proxy: the controller number the event names (IntegrationEventDetails.ControllerID).</summary>
    internal static partial class SharedHolder0992
    {
        internal static int Invoke(IntegrationEventDetails details) => details.ControllerID;
    }

    /// <summary>Call proxy: the event's device (IntegrationEventDetails.Device).</summary>
    internal static partial class SentinelHare
    {
        internal static DeviceInfo Invoke(IntegrationEventDetails details) => details.Device;
    }

    /// <summary>Call proxy: the event's second device (IntegrationEventDetails.SecondaryDevice).</summary>
    internal static partial class Sentinel121
    {
        internal static DeviceInfo Invoke(IntegrationEventDetails details) => details.SecondaryDevice;
    }

    /// <summary>Call proxy: the event's system (IntegrationEventDetails.System).</summary>
    internal static partial class SharedHolder1212
    {
        internal static DeviceInfo Invoke(IntegrationEventDetails details) => details.System;
    }

    /// <summary>Call proxy: the plug-in the event came from (IntegrationEventDetails.SourcePluginDesc).</summary>
    internal static partial class SharedHolder040
    {
        internal static IPluginDescription Invoke(IntegrationEventDetails details) => details.SourcePluginDesc;
    }

    /// <summary>Call proxy: whether the event changes a user's state (IntegrationEventDetails.ContainsUserStateChange).</summary>
    internal static partial class SharedHolder014
    {
        internal static bool Invoke(IntegrationEventDetails details) => details.ContainsUserStateChange;
    }

    // The event's associated entities, first to fifth (IntegrationEventDetails.EntityNId), and the
    // review's (ReviewBase.Entity_N_ID).
    internal static partial class SentinelBear { internal static long Invoke(IntegrationEventDetails d) => d.Entity2Id; }
    internal static partial class SharedHolder0332 { internal static long Invoke(IntegrationEventDetails d) => d.Entity3Id; }
    internal static partial class Sentinel64 { internal static long Invoke(IntegrationEventDetails d) => d.Entity4Id; }
    internal static partial class Sentinel18 { internal static long Invoke(IntegrationEventDetails d) => d.Entity5Id; }
    internal static partial class SingletonHolder091 { internal static void Invoke(ReviewBase r, long id) => r.Entity_1_ID = id; }
    internal static partial class Rust { internal static void Invoke(ReviewBase r, long id) => r.Entity_2_ID = id; }
    internal static partial class SharedHolder006 { internal static void Invoke(ReviewBase r, long id) => r.Entity_3_ID = id; }
    internal static partial class SharedHolder093 { internal static void Invoke(ReviewBase r, long id) => r.Entity_4_ID = id; }
    internal static partial class SingletonToken018 { internal static void Invoke(ReviewBase r, long id) => r.Entity_5_ID = id; }

    /// <summary>Call proxy: the review an event makes (new Review(time, actor, transition, level, text, controller)).</summary>
    internal static partial class SingletonToken122
    {
        internal static Review Call(DateTimeOffset timeGenerated, Actor actor, ReviewBase.Transitions transition, ReviewBase.Levels level, string message, ControllerBase controller)
            => new Review(timeGenerated, actor, transition, level, message, controller);
    }

    /// <summary>Call proxy: the controller number of a review (ReviewBase.Controller_ID).</summary>
    internal static partial class ReviewControllerSetter
    {
        internal static void Invoke(ReviewBase review, int controllerId) => review.Controller_ID = controllerId;
    }

    /// <summary>Call proxy: a review's transition (ReviewBase.Transition).</summary>
    internal static partial class SharedHolder0022
    {
        internal static ReviewBase.Transitions Invoke(ReviewBase review) => review.Transition;
    }

    /// <summary>Call proxy: the event's review level (IntegrationEventDetails.ReviewLevel).</summary>
    internal static partial class SharedHolder060 { internal static ReviewBase.Levels Invoke(IntegrationEventDetails d) => d.ReviewLevel; }

    /// <summary>Call proxy: a controller's number (ControllerBase.ID).</summary>
    internal static partial class SharedHolder1112 { internal static int Call(ControllerBase controller) => controller.ID; }

    /// <summary>Call proxy: the event's first associated entity (IntegrationEventDetails.Entity1Id).</summary>
    internal static partial class Sentinel02 { internal static long Invoke(IntegrationEventDetails d) => d.Entity1Id; }

    // The event's two free objects (IntegrationEventDetails.Object1/Object2) and the review's (ReviewBase.Object_1/Object_2).
    internal static partial class Sentinel134 { internal static object Invoke(IntegrationEventDetails d) => d.Object1; }
    internal static partial class SingletonHolder0722 { internal static object Invoke(IntegrationEventDetails d) => d.Object2; }
    internal static partial class Sentinel62 { internal static void Invoke(ReviewBase r, object value) => r.Object_1 = value; }
    internal static partial class SingletonToken074 { internal static void Invoke(ReviewBase r, object value) => r.Object_2 = value; }

    /// <summary>Call proxy: the event's snapshot (IntegrationEventDetails.Snapshot).</summary>
    internal static partial class SingletonHolder022 { internal static EventSnapshot Invoke(IntegrationEventDetails d) => d.Snapshot; }

    /// <summary>Call proxy: a session on the server's database (DatabaseManager.GetSession).</summary>
    internal static partial class SingletonHolder011 { internal static IXLAVO.ORM.ISession Invoke(DatabaseManager manager) => manager.GetSession(); }

    /// <summary>Call proxy: the entity type an id encodes (NaturalKey.GetEntityType).</summary>
    internal static partial class SharedHolder123 { internal static EntityType Call(long id) => NaturalKey.GetEntityType(id); }

    /// <summary>Call proxy: a serializer over a session (new DBObjectXMLSerializer(session)).</summary>
    internal static partial class Sentinel41 { internal static IXLAVO.ORM.XML.DBObjectXMLSerializer Invoke(IXLAVO.ORM.ISession session) => new IXLAVO.ORM.XML.DBObjectXMLSerializer(session as IXLAVO.ORM.IDBObjectGetter); }

    /// <summary>Call proxy: an object as XML (DBObjectXMLSerializer.Serialize).</summary>
    internal static partial class SharedHolder0122 { internal static string Invoke(IXLAVO.ORM.XML.DBObjectXMLSerializer serializer, IXLAVO.ORM.DBObject obj) => serializer.Serialize(obj); }

    /// <summary>Call proxy: string.Concat of parts.</summary>
    internal static partial class SingletonHolder043 { internal static string Call(string[] parts) => string.Concat(parts); }

    /// <summary>Call proxy: a plug-in device's name (DeviceInfo.Name).</summary>
    internal static partial class SingletonHolder0602 { internal static string Invoke(DeviceInfo device) => device.Name; }

    // The input trigger an event sends to each mapped output (new TriggerInputAction; Action.OnAssert/OnDeAssert; TriggerInputAction.InputState).
    internal static partial class SingletonHolder0742 { internal static TriggerInputAction Call() => new TriggerInputAction(); }
    internal static partial class SentinelHummingbird { internal static void Invoke(IXLAVO.Integriti.DbObjects.Action a, ActionPredicate p) => a.OnAssert = p; }
    internal static partial class Nickel { internal static void Invoke(IXLAVO.Integriti.DbObjects.Action a, ActionPredicate p) => a.OnDeAssert = p; }
    internal static partial class SingletonHolder0992 { internal static void Invoke(TriggerInputAction a, GlobalState state) => a.InputState = state; }

    /// <summary>Call proxy: a fresh message id (Guid.NewGuid).</summary>
    internal static partial class MessageIdSource { internal static Guid Call() => Guid.NewGuid(); }

    /// <summary>Call proxy: the message asking controllers to run an action (new InvokeActionMessage).</summary>
    internal static partial class SingletonHolder018
    {
        internal static IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage Call(Guid actionId, string actionXml, string userXml, ActionEdgeType edge)
            => new IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage(actionId, actionXml, userXml, edge);
    }
}
