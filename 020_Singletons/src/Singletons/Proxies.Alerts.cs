using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
    // Call proxies of the alert handlers (ReviewAlertRefresher, CustomGroupManager, Interface.cs's
    // refresher, ScheduledTriggerCache); each hides one call, under the names its callers use.
    internal static class DefaultHolder003
    {
        internal static void Invoke(ThrottledAction throttle, System.Action action, bool alwaysRunOnTimerThread) => throttle.Debounce(action, alwaysRunOnTimerThread);
        internal static void Run(ThrottledAction throttle, System.Action action, bool alwaysRunOnTimerThread) => throttle.Debounce(action, alwaysRunOnTimerThread);
        internal static void Trigger(ThrottledAction throttle, System.Action action, bool alwaysRunOnTimerThread) => throttle.Debounce(action, alwaysRunOnTimerThread);
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(ThrottledAction throttle, System.Action action, bool alwaysRunOnTimerThread) => throttle.Debounce(action, alwaysRunOnTimerThread);
    }

    internal static class LiftHolder15
    {
        internal static void Invoke(ThrottledAction throttle) => throttle.Dispose();
        internal static void Cancel(ThrottledAction throttle) => throttle.Dispose();
        internal static void DisposeAction(ThrottledAction throttle) => throttle.Dispose();
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(ThrottledAction throttle) => throttle.Dispose();
    }

    internal static class VersionGate
    {
        internal static AlertSourceConfig Invoke(AlertDefinition definition) => definition.AlertSource;
        internal static AlertSourceConfig GetSource(AlertDefinition definition) => definition.AlertSource;
    }

    /// <summary>Call proxy: the query's results as a list.</summary>
    internal static class SharedHolder52
    {
        internal static List<T> Invoke<T>(IQuery<T> query) => query.ToList();
    }

    internal static class SelfHolder071
    {
        internal static IQuery<T> Invoke<T>(IQuery<T> query, FilterExpression filter) => query.Where(filter);
        internal static IQuery<T> Filter<T>(IQuery<T> query, FilterExpression filter) => query.Where(filter);
    }

    /// <summary>Call proxy: the context of an alert raised by a changed custom item.</summary>
    internal static class InstanceHolder0876
    {
        internal static AlertTriggeredByCustomItemChangedContext Execute(CustomItemInstance item, IXLAVO.Integriti.DbObjects.Alert.Alert alert, Operator op) => new AlertTriggeredByCustomItemChangedContext(item, alert, op);
    }

    internal static class SharedHolder08
    {
        internal static AlertTriggeredByReviewContext CreateContext(ReviewJoinEntities review, IXLAVO.Integriti.DbObjects.Alert.Alert alert, Operator op) => new AlertTriggeredByReviewContext(review, alert, op);
    }
}

namespace IXLAVO.ORM
{
    /// <summary>The typed query's results as a list (its List()), under the name the server's callers use.</summary>
    internal static class QueryListExtensions
    {
        internal static System.Collections.Generic.List<T> ToList<T>(this IQuery<T> query) => query.List();
    }
}
