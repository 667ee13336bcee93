using System;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;

// Call proxies of the review translator (ACVReviewTranslator): each stands for the one call its callers make.
namespace Holders
{
    internal static class SingletonHolder402 { internal static void Invoke(DataCache cache) => cache.Dispose(); }
    internal static class Sentinel076 { internal static Review Call(DateTimeOffset timeGenerated, Actor actor, ReviewBase.Transitions transition, ReviewBase.Levels level, string reviewMessage, ControllerBase controller) => new Review(timeGenerated, actor, transition, level, reviewMessage, controller); }
    internal static class Marker035 { internal static Actor Invoke(ControllerBase controller) => controller.Actor; }
    internal static class InstanceHolder0599 { internal static void Invoke(ReviewBase review, ReviewBase.ReviewTypes type) => review.Type = type; internal static void Apply(ReviewBase review, ReviewBase.ReviewTypes type) => review.Type = type; }
    internal static class StaticHolder1193 { internal static void Invoke(ReviewBase review, long sequence) => review.Record = sequence; }
    internal static class InstanceHolder13510 { internal static void Invoke(ReviewBase review, byte[] data) => review.Data = data; }
    internal static class Sentinel61 { internal static void Invoke(ReviewBase review, string text) => review.Text = text; }
}
