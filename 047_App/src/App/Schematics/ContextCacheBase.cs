namespace App.Schematics
{
    using System.Collections.ObjectModel;
    using System;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.Util;

    /// <summary>
    /// Holds the available widget contexts and the current one. CurrentContextChanged carries a context
    /// and ContextChanged a ContextChangeArgs.
    /// </summary>
    public interface ContextCacheBase
    {
        Type ContextType { get; set; }

        WidgetContextBase CurrentContext { get; set; }

        ReadOnlyCollection<WidgetContextBase> Contexts { get; }

        event EventHandler<EventArgs<WidgetContextBase>> CurrentContextChanged;

        event EventHandler<EventArgs<ContextChangeArgs>> ContextChanged;
    }
}
