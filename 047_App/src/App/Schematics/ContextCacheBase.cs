namespace App.Schematics
{
    using System.Collections.ObjectModel;
    using System;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.Util;

    /// <summary>
    /// Holds the available widget contexts and the current one. ContextChanged carries a context
    /// and SelectionChanged a ContextChangeArgs.
    /// </summary>
    public interface ContextCacheBase
    {
        Type ContextType { get; set; }

        WidgetContextBase CurrentContext { get; set; }

        ReadOnlyCollection<WidgetContextBase> AvailableContexts { get; }

        event EventHandler<EventArgs<WidgetContextBase>> ContextChanged;

        event EventHandler<EventArgs<ContextChangeArgs>> SelectionChanged;
    }
}
