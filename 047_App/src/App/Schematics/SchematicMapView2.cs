/*
 * Hosts a schematic map inside a browser-hosted control and loads it only once the browser is
 * ready and a schematic has been assigned, in either order. SchematicMapViewBase clears any
 * existing layers, calls LoadMap, and on failure logs the error and shows a message.
 * SchematicMapView2 adds one SchematicMapView layer per load, attaches its element and selection
 * events, and detaches them when that layer is removed. The file also has an equality comparer
 * that matches SchematicObjectInfo by associated object id, and a descriptor that wraps a list of
 * multi-item entities.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

#endregion

namespace App.Schematics;

public class SchematicMapView2 : SchematicMapViewBase
{
    #region Constructor(s)

    public SchematicMapView2()
    {
    }

    #endregion


    #region Properties (overrides)

    public override bool IsLoadDeferred => false;

    #endregion


    #region Methods (overrides)


    protected override void LoadMap(SchematicMap map)
    {
        base.LoadMap(map);

        // A fresh layer is built on every load; TryLoadMap has already cleared the previous layers
        // before LoadMap runs.
        var x = new SchematicMapView(this);

        Layers.Add(x);
        x.AssignMap(map);

        // These three subscriptions are undone in RemoveElement, so any handler added here needs a
        // matching removal there.
        x.ElementAdded += OnElementAdded;
        x.ElementRemoved += OnElementRemoved;
        x.Selection.SelectionChanged += OnSelectionChanged;
    }

    protected override void RemoveElement(LayerContainer layer)
    {
        // Only SchematicMapView layers had handlers attached; other layer types go straight to the
        // base removal.
        if (layer is SchematicMapView x)
        {
            x.ElementAdded -= OnElementAdded;
            x.ElementRemoved -= OnElementRemoved;
            x.Selection.SelectionChanged -= OnSelectionChanged;
        }

        base.RemoveElement(layer);
    }

    #endregion
}

public abstract class SchematicMapViewBase : BrowserHostedControl
{
    #region Constructor(s)

    protected SchematicMapViewBase()
    {
    }

    #endregion


    #region Properties

    public SchematicMap Map { get; private set; }

    #endregion


    #region Fields

    private bool m_disposed;

    #endregion


    #region Event(s)

    public event EventHandler CaptionChanged;

    /// <summary>
    /// Starts empty rather than null, so Caption is non-null until null is assigned.
    /// </summary>
    private string m_caption = "";

    public string Caption
    {
        get => m_caption;
        set
        {
            m_caption = value;
            // Subscribers receive null event args and must not read them.
            CaptionChanged?.Invoke(this, null);
        }
    }

    #endregion


    #region Methods (overrides)

    protected override void OnBrowserLoaded(object sender, EventArgs e)
    {
        base.OnBrowserLoaded(sender, e);
        TryLoadMap();
    }

    /// <summary>
    /// Initialises the viewer control with the data from the schematic object
    /// </summary>
    /// <param name="schematic"></param>
    public override void SetSchematic(IXLAVO.Integriti.DbObjects.Schematics.Schematic schematic)
    {
        // A schematic that is not a SchematicMap leaves Map null.
        Map = schematic as SchematicMap;
        ReadyToLoadMap = true;
        TryLoadMap();
    }

    //Loads the map and the visual elements (Map must be set before calling)
    protected override void TryLoadMap()
    {
        // Both flags are required; whichever of OnBrowserLoaded or SetSchematic happens second
        // triggers the load.
        if (!BrowserReady || !ReadyToLoadMap)
            return;

        if (Layers.Any())
            ClearLayers();

        try
        {
            // A failed load is logged and reported to the user instead of being rethrown, and
            // base.TryLoadMap still runs afterwards.
            LoadMap(Map);
        }
        catch (Exception ex)
        {
            Log.WriteException(LogLevel.Warn, ex, "Unable to load schematic map '{0}'.", Map?.Name);
            MessageBox.Show(TS.Translate("Unable to load the Schematic Map. See the log file for more information."), TS.Translate("Unable to Open"));
        }

        base.TryLoadMap();
    }

    /// <summary>
    /// Releases all resources used by this control.
    /// </summary>
    /// <param name="disposing">Disposing resources?</param>
    protected override void Dispose(bool disposing)
    {
        // The flag makes ClearLayers run once even if Dispose is called repeatedly, while
        // base.Dispose is still called every time.
        if (!m_disposed)
        {
            ClearLayers();
            m_disposed = true;
        }

        base.Dispose(disposing);
    }

    #endregion
}

public class SchematicObjectInfoComparer : IEqualityComparer<SchematicObjectInfo>
{
    public SchematicObjectInfoComparer()
    {
    }

    public bool Equals(SchematicObjectInfo x, SchematicObjectInfo y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
        {
            return false;
        }

        // Two infos that point to the same typed id are equal even if their Keyname or
        // TargetTypeName differ; two null ids also compare equal.
        return object.Equals(x.AssociatedObjectTypedId, y.AssociatedObjectTypedId);
    }

    public int GetHashCode(SchematicObjectInfo obj)
    {
        // Null infos and infos without an id all hash to 0, which matches Equals treating two null
        // ids as equal.
        if (ReferenceEquals(obj, null)) return 0;

        if (!ReferenceEquals(obj.AssociatedObjectTypedId, null))
        {
            return obj.AssociatedObjectTypedId.GetHashCode();
        }

        return 0;
    }
}

#region Entity Property Cache

public class MultiItemTypeDescriptor : TypeDescriptorBase
{
    private List<SchematicMapMultiItemEntity> m_schematicMapMultiItemEntityArray;

    public MultiItemTypeDescriptor(List<SchematicMapMultiItemEntity> entities)
    {
        m_schematicMapMultiItemEntityArray = entities;
    }

    public List<SchematicMapMultiItemEntity> Entities => m_schematicMapMultiItemEntityArray;

    public IEnumerable<PropertyDescriptor> GetProperties(System.Type type)
    {
        // The type argument is ignored; descriptors always come from the stored entity list.
        return SchematicMultiItemStateModel.GetPropertyDescriptors(m_schematicMapMultiItemEntityArray);
    }

    public Type ComponentType => typeof(SchematicMultiItemStateModel);
}

#endregion
