/*
 * Shows live system warnings in a managed dock panel and keeps its header showing the visible
 * warning count. CreatePanel builds the warnings control, subscribes to its count changes and
 * starts monitoring. Visibility refreshes and changes then pause the control while the user cannot
 * see it and resume it when they can. Closing disposes the control if it was created.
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
  using IXLAVO.UI;
  using IXLAVO.Integriti.DbObjects;

  using App.Schematics;

  public class SystemWarningDockPanel : ManagedDockPanel
  {
    public SystemWarningDockPanel()
    {}

    /// <summary>
    /// Gets the icon from Resources for system warnings.
    /// </summary>
    protected override object Icon
    {
      get { return ImageResources.DBEdit_Warning; }
    }

    [XmlIgnore()]
    public SystemWarningsControl2 SystemWarningsControl { get; private set; }

    public override void CreatePanel()
    {
      base.CreatePanel();

      this.UpdatePanelTextAndHeader(TS.Translate("System Warnings"), null);
      this.SystemWarningsControl = new SystemWarningsControl2();
      this.SystemWarningsControl.Dock = DockStyle.Fill;
      this.ParentControl.Controls.Add(this.SystemWarningsControl);

      // The handler is attached before monitoring starts, so the first count change already
      // reaches the header.
      this.SystemWarningsControl.TotalCountChanged += SystemWarningsControl_WarningCountChanged;
      this.SystemWarningsControl.StartMonitoring();
    }

    private void SystemWarningsControl_WarningCountChanged(object sender, EventArgs<Int32> e)
    {
      // Count changes can arrive off the panel's thread; the handler then re-invokes itself on
      // that thread and returns, so the header is only updated there.
      if(this.Panel.InvokeRequired)
      {
        this.Panel.Invoke(new MethodInvoker(()=>this.SystemWarningsControl_WarningCountChanged(sender, e)));
        return;
      }
      // The #,0 format groups thousands, so a count of 12345 shows as 12,345 under an English
      // culture.
      this.UpdatePanelTextAndHeader(TS.TranslateFS("System Warnings ({0:#,0} Visible)", e.Data), null);
    }

    public override void RefreshVisibility()
    {
      base.RefreshVisibility();

      if(IXLAVO.UI.Misc.IsControlVisibleToUser(this.SystemWarningsControl))
        this.SystemWarningsControl.Resume();
      else
        this.SystemWarningsControl.Pause();
    }

    public override void UpdateVisibility(Boolean bIsVisible)
    {
      base.UpdateVisibility(bIsVisible);
      if(bIsVisible)
        this.SystemWarningsControl.Resume();
      else
        this.SystemWarningsControl.Pause();
    }

    protected override void OnPanelClosed()
    {
      base.OnPanelClosed();
      this.SystemWarningsControl?.Dispose();
      this.DisposePanel();
      this.RaiseClosed();
    }
  }
}
