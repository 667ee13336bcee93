/*
 * Looks up dock panels through the ManagedDockPanel object kept in each DockManager panel's Tag,
 * filtering by type and an optional predicate. GetOrCreatePanel takes the first match, or else
 * creates and sets up a new panel, and then shows it.
 */
namespace App.Schematics;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars.Docking;
using IXLAVO.Integriti.Client.UI.Docking;

public static class DockManagerExtensions
{
    public static T? FindPanel<T>(this DockManager manager,Func<T,bool>? selector = null)
        where T : ManagedDockPanel => 
        manager.EnumeratePanels<T>(selector).FirstOrDefault();

    public static IEnumerable<T> EnumeratePanels<T>(this DockManager manager, Func<T,bool>? selector = null)
        where T : ManagedDockPanel {
        // OfType drops panels whose Tag is null or of another type, and matches are yielded lazily
        // as the panel list is walked.
        foreach (var dockPanel in manager.Panels.Select(m => m.Tag).OfType<T>()) {
            if(selector is not null && selector(dockPanel) == false)
                continue;

            yield return dockPanel;
        }
    }
    public static IEnumerable<ManagedDockPanel> EnumeratePanels(this DockManager manager,Type type, Func<ManagedDockPanel,bool>? selector = null) {
        // Matching uses the runtime type, so subclasses of the given type are included.
        foreach (var dockPanel in manager.Panels.Select(m => m.Tag).OfType<ManagedDockPanel>().Where(m=>type.IsAssignableFrom(m.GetType()))) {
            if(selector is not null && selector(dockPanel) == false)
                continue;

            yield return dockPanel;
        }
    }

    public static T GetOrCreatePanel<T>(this DockManager manager,
        Func<T,bool>? selector,
        Func<T> creator,
        Action<T>? configure = null)
        where T : ManagedDockPanel {
        var dock = manager.FindPanel(selector);
        if (dock is null) {
            dock = creator();
            // These setup calls run only for a newly created panel; the configure callback and
            // ShowPanel below also apply to a panel that was found.
            dock.CreatePanel();
            dock.ConfigureDocument();
        }

        configure?.Invoke(dock);
        dock.ShowPanel();
        return dock;
    }
}
