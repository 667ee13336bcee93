/*
 * Wraps a performance monitoring history control in a managed dock panel, with the ServerInstance
 * icon. CreatePanel creates and docks the control and sets a translated header and a 550 by 440
 * floating size. The visibility overrides then drive the control: a refresh reloads its data, and
 * a visibility change enables or disables its list. Both rely on CreatePanel having already set
 * the control.
 */
namespace IXLAVO.Integriti.Client.UI.Docking
{
  using System;
  using System.Linq;
  using System.Windows.Forms;
  using System.Xml.Serialization;

  using DevExpress.Utils;
  using DevExpress.XtraBars;
  using DevExpress.XtraBars.Docking;
  using DevExpress.XtraBars.Ribbon;

  using IXLAVO.Util;
  using IXLAVO.Integriti.DbObjects;

  using App.Schematics;

  public class PerformanceMonitoringHistoryDockPanel : ManagedDockPanel
  {
    public PerformanceMonitoringHistoryDockPanel()
    {}

    /// <summary>
    /// Gets the icon (if found) from Resources that is represented by <see cref="ServerInstance"/>
    /// </summary>
    protected override object Icon
    {
      get
      {
        EntityInfo iType = EntityInfo.Registry.GetTypeInfo(typeof(ServerInstance));
        // The SVG icon for ServerInstance if the registry has one, else its small image, else
        // null.
        return (object)iType?.IconSvg ?? iType?.SmallIconImage;
      }
    }

    [XmlIgnore()]
    public PerformanceMonitoringHistoryControl PerformanceMonitoringHistoryControl { get; private set; }

    public override void CreatePanel()
    {
      base.CreatePanel();

      this.PerformanceMonitoringHistoryControl = new PerformanceMonitoringHistoryControl();
      this.PerformanceMonitoringHistoryControl.Dock = DockStyle.Fill;
      this.ParentControl.Controls.Add(this.PerformanceMonitoringHistoryControl);
      this.UpdatePanelTextAndHeader(TS.Translate("Performance Monitoring History"), null);
			Panel.FloatSize = new System.Drawing.Size(550, 440);
    }

    protected override void OnPanelClosed ()
    {
      base.OnPanelClosed();
      this.PerformanceMonitoringHistoryControl.Dispose();
      this.DisposePanel();
      this.RaiseClosed();
    }
    
    public override void RefreshVisibility()
    {
      this.PerformanceMonitoringHistoryControl.ReloadData();
    }

    /// <summary>
    /// A hidden panel disables the control's list, and a shown one enables it again.
    /// </summary>
    public override void UpdateVisibility(Boolean bIsVisible)
    {      
      this.PerformanceMonitoringHistoryControl.SetListEnabled(bIsVisible);
    }
  }
}
