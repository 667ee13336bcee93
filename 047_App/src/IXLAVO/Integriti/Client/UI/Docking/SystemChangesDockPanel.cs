/*
 * Hosts the recent system changes control in a managed dock panel with a fixed resource icon.
 * CreatePanel creates the control, fills the parent area with it, and sets the translated header
 * and a 550 by 440 floating size. OnPanelClosed runs the base handling, disposes the control,
 * disposes the panel and raises the closed notification, in that order.
 */
namespace IXLAVO.Integriti.Client.UI.Docking
{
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

  public class SystemChangesDockPanel : ManagedDockPanel
  {
    public SystemChangesDockPanel()
    {}

    /// <summary>
    /// Gets the icon from Resources for recent system changes.
    /// </summary>
    protected override object Icon
    {
      // The icon is a fixed image resource rather than one looked up from the entity registry.
      get { return ImageResources.DBEdit_SystemChanges; }
    }

    [XmlIgnore()]
    public RecentSystemChangesControl RecentSystemChangesControl { get; private set; }

    public override void CreatePanel()
    {
      base.CreatePanel();

      this.RecentSystemChangesControl = new RecentSystemChangesControl();
      this.RecentSystemChangesControl.Dock = DockStyle.Fill;
      this.ParentControl.Controls.Add(this.RecentSystemChangesControl);
      this.UpdatePanelTextAndHeader(TS.Translate("Recent System Changes"), null);
			Panel.FloatSize = new System.Drawing.Size(550, 440);
    }

    protected override void OnPanelClosed ()
    {
      base.OnPanelClosed();
      this.RecentSystemChangesControl.Dispose();
      this.DisposePanel();
      this.RaiseClosed();
    }
  }
}
