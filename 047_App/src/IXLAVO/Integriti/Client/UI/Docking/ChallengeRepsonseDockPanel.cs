/*
 * Shows an operator challenge widget for one ChallengeDefinition inside a managed dock panel. The
 * definition can arrive before or after the widget exists. Setting it directly or through the
 * serialized Guid calls ProcessDefinition, which does nothing until CreatePanel has built the
 * widget. CreatePanel calls it again, so a definition restored earlier is applied then. Closing
 * disposes the widget, clears the reference and disposes the panel.
 */
namespace IXLAVO.Integriti.Client.UI.Docking
{
  using System;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows.Forms;
  using System.Xml.Serialization;

  using DevExpress.Utils;
  using DevExpress.XtraBars;
  using DevExpress.XtraBars.Docking;

  using IXLAVO.Util;
  using IXLAVO.Integriti.DbObjects;

  using App.Schematics;

  public class ChallengeRepsonseDockPanel : ManagedDockPanel
  {
    private ChallengeDefinition m_challengeDefinition = null;

    public ChallengeRepsonseDockPanel()
    {}

    /// <summary>
    /// Gets the icon (if found) from Resources that is represented by <see cref="ChallengeResponse"/>
    /// </summary>
    protected override object Icon
    {
      get
      {
        EntityInfo iType = EntityInfo.Registry.GetTypeInfo(typeof(ChallengeResponse));
        return (object)iType?.IconSvg ?? iType?.SmallIconImage;
      }
    }

    [XmlIgnore()]
    public ChallengeWidgetViewer ChallengeControl { get; private set; }

    [XmlIgnore()]
    public ChallengeDefinition ChallengeDefinition
    {
      get { return m_challengeDefinition; }
      set {
        // Only a changed value is pushed to the widget, so reassigning the same definition does
        // not redo the header update.
        if (m_challengeDefinition != value)
        {
          m_challengeDefinition = value;
          this.ProcessDefinition();
        }
      }
    }

    [Browsable(false)]
    [XmlElement("View")]
    //Expose the challenge definition Guid which is used as the defined identifier of the panel.
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    public Guid ChallengeSerialized {
      get {
        // Guid.Empty stands for no definition in both directions, so a panel saved without a
        // challenge restores to an empty one.
        if (ChallengeDefinition == null)
          return Guid.Empty;
        else
          return this.ChallengeDefinition.ID;
      }
      set
      {
        if (value == Guid.Empty)
        {
          this.ChallengeDefinition = null;
        }
        else
        {
          // Restoring a saved layout fetches the definition by its ID from the client session's
          // data services.
          this.ChallengeDefinition =
              ClientContext.ClientSession.DataServices.GetObjectById<ChallengeDefinition>(value);
        }
      }
    }

    private void ProcessDefinition()
    {
        if ((ChallengeDefinition == null) || (ChallengeControl == null))
            return;

        this.ChallengeControl.ChallengeDefinition = ChallengeDefinition;
        // Runs the header update through Invoke on the thread that owns the panel.
        this.Panel.Invoke(new MethodInvoker(()=>
          {
            this.UpdatePanelTextAndHeader(TS.TranslateFS("Operator Challenge - {0}",ChallengeDefinition.Name), null);
          }));

    }

    public override void CreatePanel()
    {

        base.CreatePanel();

        this.ChallengeControl = new ChallengeWidgetViewer();
        this.ChallengeControl.SubscribeAlerts();
        this.ChallengeControl.Dock = DockStyle.Fill;
        this.ParentControl.Controls.Add(this.ChallengeControl);

        // this allows the onepiece drag and drop to the clients
        this.Panel.AllowDrop = true;
        this.ProcessDefinition();
    }

    protected override void OnPanelClosed ()
    {
        if (ChallengeControl != null)
        {
            this.ChallengeControl.Dispose();
            this.ChallengeControl = null;
        }
        this.DisposePanel();
        this.RaiseClosed();
    }
  }
}
