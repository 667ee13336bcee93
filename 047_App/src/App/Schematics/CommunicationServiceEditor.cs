/*
 * Edits a CommunicationService record by binding its fields to the editors laid out in the
 * designer and hosting a CommunicationSettingsEditor for the handler settings. When that child
 * editor reports an editor type, a control of that type is created and placed in the lower panel
 * to edit the service data, and changes to that data are written to the record's Status object and
 * saved right away. Saving is split: RefreshNested copies the handler settings back and records
 * any error, and GetMarginOptions then reports that error or persists the panel's service data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Class used to edit Communication Tasks.
    /// </summary>
    public partial class CommunicationServiceEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, IHighlightable
    {
        /// <summary>
        /// type of editor currently being used
        /// </summary>
        private Type m_serviceDataEditorType;
        /// <summary>
        /// Set only through DataSource as a cast of the value. The methods below dereference it
        /// without checking.
        /// </summary>
        private CommunicationService m_communicationService;
        private IControlHighlighter m_highlighting;
        /// <summary>
        /// Integration servers sorted by descending Heartbeat, so First() in UpdateBinding picks
        /// the one with the highest value.
        /// </summary>
        private List<ServerInstance> m_servers = new List<ServerInstance>();

        /// <summary>
        /// Class used to edit Communication Tasks.
        /// </summary>
        public CommunicationServiceEditor()
        {
            InitializeComponent();
            // Needs InitializeComponent first because it changes layout items built there; the
            // service-data panel starts hidden.
            LoadServiceDataEditor( false);

            //Setup the Run Mode Combobox
            ActionHelpers.PopulateEnumItems( cboRunMode, typeof( CommsServiceRunMode ) );

            //setup the iServer combobox
            m_servers = ClientContext.ClientSession.DataServices.CreateQuery<ServerInstance>().Where( ( IXLAVO.ORM.Criteria.FilterExpression ) IXLAVO.ORM.Filter.Equal( "ServerType", ServerType.IntegrationServer ) ).List().OrderByDescending( server => server.Heartbeat ).ToList();
            foreach ( var iServer in m_servers )
            {
                // Shows "HostName:first IP", e.g. "host1:" when the server has no addresses. The
                // item's value is the ServerInstance itself, so it can match the bound Server
                // property.
                cboEditServer.Properties.Items.Add( new DevExpress.XtraEditors.Controls.ImageComboBoxItem( string.Format( "{0}:{1}", iServer.HostName, iServer.IPAddresses?.FirstOrDefault()?.IPAddress ), iServer ) );
            }

            //eventHandlers
            ctlEditCommunicationSettings1.SerialisedServiceDataChanged += HandleCommServiceSettingsChanged;
        }

        /// <summary>
        /// The data that is being edited by this custom editor.
        /// </summary>
        public object DataSource
        {
            get
            {
                return m_communicationService;
            }
            set
            {
                m_communicationService = value as CommunicationService;
                // Every assignment rebinds, even if the same object is passed again.
                UpdateBinding();
            }
        }

        public void RefreshBindings()
        {
            // false re-reads the bound values without rebuilding the schema.
            taskBindingSource.ResetBindings( false );
        }

        private void UpdateBinding()
        {
            taskBindingSource.DataSource = m_communicationService;
            // A service with no server gets the first listed server, but only if at least one
            // integration server exists.
            if ( m_communicationService.Server == null && m_servers.Count > 0 )
            {
                m_communicationService.Server = m_servers.First();
            }
            // Hands the record's ID to the settings editor, which otherwise cannot tell which
            // record it works on.
            ctlEditCommunicationSettings1.ObjectId = m_communicationService.ID;
        }

        public IControlHighlighter HighLighting
        {
            get
            {
                return m_highlighting;
            }
            set
            {
                m_highlighting = value;
            }
        }

        private string m_saveError;

        /// <summary>
        /// pushes the edited settings of this communication task to its underlying DbObject
        /// </summary>
        public void RefreshNested()
        {
            // Cleared first so an error from an earlier call cannot block a later save.
            m_saveError = null;
            // Must run before the copy below so the child editor's DataSource includes its latest
            // edits.
            ctlEditCommunicationSettings1.RefreshEditor();
            m_communicationService.XmlSenderSettings = ctlEditCommunicationSettings1.DataSource;
            if ( m_communicationService != null )
            {
                m_communicationService.HandlerType = ctlEditCommunicationSettings1.HandlerType;

                // A handler type of None is recorded as an error that GetMarginOptions shows and
                // uses to fail the save.
                if ( m_communicationService.HandlerType == CommunicationHandlerType.None )
                {
                    m_saveError = IXLAVO.Util.TS.Translate( "Cannot save this communication handler. You must choose one of the handlers to use." );
                }
            }
        }

        private void HandleServiceDataChanged( string serviceData )
        {
            if ( null == m_communicationService.Status )
            {
                // Status is created on first use. It is saved here on its own, separately from the
                // service record.
                m_communicationService.Status = new IXLAVO.Integriti.DbObjects.Communication.CommunicationServiceStatus( m_communicationService );
            }
            m_communicationService.Status.ServiceData = serviceData;
            ClientContext.ClientSession.DataServices.SaveEntity( m_communicationService.Status );
        }

        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            // Reads the error left by RefreshNested, so that method must run first for this check
            // to be current.
            if ( !string.IsNullOrEmpty( m_saveError ) )
            {
                MessageBox.Show( m_saveError, IXLAVO.Util.TS.Translate( "Communication handler cannot be saved" ) );
                return SaveResult.Failed;
            }
            // Visible only after LoadServiceDataEditorTypeFromCommHandler has placed a control
            // that implements the service-data interface, so the cast holds.
            if ( layoutItemServiceData.Visible )
            {
                HandleServiceDataChanged( ( ( IEkoTekListenerSettings ) layoutItemServiceData.Control ).ServiceData );
            }
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }

        /// <summary>
        /// Display or hide the server selection depending on the run mode setting.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleRunModeChanged( object sender, EventArgs e )
        {
            // The item's Value is the enum value that PopulateEnumItems stored.
            CommsServiceRunMode runMode = ( CommsServiceRunMode ) ( ( DevExpress.XtraEditors.Controls.ImageComboBoxItem ) cboRunMode.SelectedItem ).Value;
            // The server choice is shown only in Service run mode; any other mode hides it outside
            // customization.
            layoutItemServer.Visibility = runMode == CommsServiceRunMode.Service ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
        }

        /// <summary>
        /// loads the selected service data editor from the selected communication handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadServiceDataEditorTypeFromCommHandler( object sender, EditorTypeChangedEventArgs e )
        {
            // A null type, a failed creation or a control without the service-data interface all
            // hide the panel and clear the recorded type.
            if ( e.ServiceDataEditorType == null )
            {
                LoadServiceDataEditor( false );
                return;
            }
            Control aControl = ( Control ) Activator.CreateInstance( e.ServiceDataEditorType );
            if ( aControl == null )
            {
                LoadServiceDataEditor( false );
                return;
            }
            IEkoTekListenerSettings serviceDataEditorControl = aControl as IEkoTekListenerSettings;
            if ( serviceDataEditorControl == null )
            {
                LoadServiceDataEditor( false );
                return;
            }
            // Null when the record has no Status yet; the editor and the settings control both
            // receive that null.
            string serviceData = m_communicationService.Status?.ServiceData;
            serviceDataEditorControl.ServiceData = serviceData;
            ctlEditCommunicationSettings1.SetSerialisedServiceData( serviceData );
            // BeginInit/EndInit wrap the swap so the layout updates once. Detaching the old
            // control removes it from the form.
            layoutItemServiceData.BeginInit();
            Control oldSkinEditor = layoutItemServiceData.Control;
            layoutItemServiceData.Control = ( Control ) serviceDataEditorControl;
            layoutItemServiceData.Control.Dock = DockStyle.Fill;
            if ( oldSkinEditor != null )
            {
                oldSkinEditor.Parent = null;
            }
            layoutItemServiceData.EndInit();
            // Keeps the type so HandleCommServiceSettingsChanged can build a fresh editor of the
            // same kind.
            LoadServiceDataEditor( true, e.ServiceDataEditorType );
        }

        private void HandleCommServiceSettingsChanged( object sender, string serviceData )
        {
            Log.Write( LogLevel.Debug, "Persisting the following service data: " + serviceData );
            // Saves first and then rebuilds the panel, so the new editor reads the data just
            // stored in Status.
            HandleServiceDataChanged( serviceData );
            LoadServiceDataEditorTypeFromCommHandler( null, new EditorTypeChangedEventArgs( m_serviceDataEditorType ) );
        }

        private void LoadServiceDataEditor( bool visible, Type editorType = null )
        {
            // Panel and splitter are shown or hidden together. A call without editorType records
            // null, which is the case when hiding.
            layoutItemServiceData.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            splitterItem2.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            m_serviceDataEditorType = editorType;
        }
    }
}
