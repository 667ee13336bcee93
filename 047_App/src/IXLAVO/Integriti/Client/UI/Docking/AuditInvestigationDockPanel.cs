/*
 * Hosts an audit investigation view in a managed dock panel. CreatePanel builds the control, fills
 * the parent area with it, sets the translated "Global Audit" header and a 550 by 440 floating
 * size. OnPanelClosed lets the base react first, then disposes the control and the panel and
 * raises the closed notification.
 */
namespace IXLAVO.Integriti.Client.UI.Docking
{
  using System.Linq;
  using System.Windows.Forms;
  using System.Xml.Serialization;

  using DevExpress.Utils;
  using DevExpress.XtraBars;
  using DevExpress.XtraBars.Docking;

  using IXLAVO.Util;
  using IXLAVO.Integriti.DbObjects;

  using App.Schematics;

  public class AuditInvestigationDockPanel : ManagedDockPanel
  {
    private const string PanelType = "AuditInvestigation";
    public AuditInvestigationDockPanel()
    {}

    /// <summary>
    /// Gets the icon (if found) from Resources that is represented by <see cref="AuditEntry"/>
    /// </summary>
    protected override object Icon
    {
      get
      {
        EntityInfo iType = EntityInfo.Registry.GetTypeInfo(typeof(AuditEntry));
        // Prefers the SVG icon registered for AuditEntry and falls back to its small image; the
        // result is null when the registry has no entry for the type.
        return (object)iType?.IconSvg ?? iType?.SmallIconImage;
      }
    }

    [XmlIgnore()]
    public AuditInvestigationControl AuditInvestigationControl { get; private set; }

    public override void CreatePanel()
    {
      base.CreatePanel();

      this.AuditInvestigationControl = new AuditInvestigationControl();
      this.AuditInvestigationControl.Dock = DockStyle.Fill;
      this.ParentControl.Controls.Add(this.AuditInvestigationControl);
      this.UpdatePanelTextAndHeader(TS.Translate("Global Audit"), null);
      Panel.FloatSize = new System.Drawing.Size(550, 440);
    }

    protected override void OnPanelClosed ()
    {
      base.OnPanelClosed();
      this.AuditInvestigationControl.Dispose();
      this.DisposePanel();
      this.RaiseClosed();
    }
  }
}
