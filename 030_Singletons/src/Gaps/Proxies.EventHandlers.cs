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
}
