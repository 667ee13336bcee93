namespace Singletons
{
    using System;
    using IXLAVO.Integriti.DbObjects;

    /// <summary>Call proxy: DateTimeOffset.Now.</summary>
    internal static class InstanceHolder7
    {
        internal static DateTimeOffset Current2() => DateTimeOffset.Now;
    }

    /// <summary>Call proxy: new Review(time, actor, transition, level, message, controller).</summary>
    internal static class InstanceHolder12112
    {
        internal static Review Create(DateTimeOffset time, Actor actor, ReviewBase.Transitions transition, ReviewBase.Levels level, string message, ControllerBase controller)
            => new Review(time, actor, transition, level, message, controller);
        internal static Review Invoke(DateTimeOffset time, Actor actor, ReviewBase.Transitions transition, ReviewBase.Levels level, string message, ControllerBase controller)
            => new Review(time, actor, transition, level, message, controller);
    }
}
