/*
 * Edits an Active Directory settings object through a property grid and two field-mapping panels,
 * one for import and one for export. Assigning DataSource stores the settings and runs
 * RefreshDetails. RefreshDetails may ask the user for a domain, resolves the navigation groups,
 * binds the mappings and loads schema details from the server once per domain. SetDataFromServer
 * supplies attribute names to both mapping panels and turns organisational units and groups into
 * parent-linked lists for the tree editors. The property grid swaps in custom editors for groups,
 * container OU and password. The group popup converts between checked tree nodes and a
 * semicolon-joined string of distinguished names, and shares the chosen entries with the
 * display-text handler through m_selectedEntry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Logging;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
    public class EditActiveDirectorySettingsControl : XtraUserControl, IDataSourceEditor
    {
        /// <summary>
        /// Domain name returned by the last successful schema load. RefreshDetails compares it with
        /// ADPath to decide whether to reload, and uses it as the default ADPath.
        /// </summary>
        private string m_lastKnownDomain;
        /// <summary>
        /// Set when the automatic load in RefreshDetails throws. While no domain is known it stops
        /// later refreshes from retrying, but an ADPath that differs from m_lastKnownDomain still
        /// triggers a load.
        /// </summary>
        private bool m_loadDetailsFromServerFailed;
        /// <summary>
        /// Window holding the latest test import results. It is disposed before a new one is shown
        /// and when this control is disposed.
        /// </summary>
        private DataTableForm m_testImportResultsForm;
        private ActiveDirectorySettings m_settings;

        public EditActiveDirectorySettingsControl( )
        {
            InitializeComponent( );
            ctlFieldMappingsExport.PropertyNameColumnVisible = false;
            ctlFieldMappingsExport.KeyColumnVisible = false;
            // Order is sorted first and descending, so entries marked with Order 1 (the container
            // OU and its ancestors) appear above the rest; Name then sorts ascending.
            colCustomOrder.SortIndex = 0;
            colName.SortIndex = 1;
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public object DataSource
        {
            set
            {
                // Any object that is not an ActiveDirectorySettings becomes null, and
                // RefreshDetails then returns without touching the editors.
                m_settings = value as ActiveDirectorySettings;
                RefreshDetails( );
            }

            get { return m_settings; }
        }

        private void RefreshDetails( )
        {
            if( m_settings == null ) return;

            if( String.IsNullOrWhiteSpace( m_settings.ADPath ) )
                m_settings.ADPath = m_lastKnownDomain;

            // The prompt appears only when neither the settings nor an earlier load supplied a
            // domain, so the server query can be narrowed instead of loading defaults.
            if( String.IsNullOrWhiteSpace( m_settings.ADPath )
                && MessageBox.Show( TS.Translate( "Loading default Active Directory settings can be very slow on larger systems.\r\nWould you like to (optionally) set the Domain and Container OU of the desired Active Directory server to help reduce load times?" ), TS.Translate( "Set Domain and Container OU?" ),
                                    MessageBoxButtons.YesNo ) == DialogResult.Yes )
            {
                m_settings.ADPath = XtraInputBox.Show( FindForm( ), TS.Translate( "Set Active Directory Domain" ), TS.Translate( "Active Directory Domain" ), "" );
                // The organisational unit is asked for only after a non-blank domain was entered.
                if( !String.IsNullOrWhiteSpace( m_settings.ADPath ) )
                {
                    m_settings.ContainerOU = XtraInputBox.Show( FindForm( ), TS.Translate( "Set Organisational Unit (Optional)" ), TS.Translate( "Organisational Unit (Optional)" ), m_settings.ContainerOU );
                }
            }
            
            // The navigation group object is reloaded when it is missing or its ID no longer
            // matches the serialized one. With no serialized group, ID 1 is requested.
            if( m_settings.ImportSettings.NavigationGroup == null || !Equals( m_settings.ImportSettings.NavigationGroup.ID, m_settings.ImportSettings.NavigationGroupSerialized.ID ) )
                m_settings.ImportSettings.NavigationGroup = ClientContext.ClientSession.DataServices.GetObjectById<NavigationGroup>( m_settings.ImportSettings.NavigationGroupSerialized?.ID ?? 1 );
            if( m_settings.ExportSettings.NavigationGroup == null || !Equals( m_settings.ExportSettings.NavigationGroup.ID, m_settings.ExportSettings.NavigationGroupSerialized.ID ) )
                m_settings.ExportSettings.NavigationGroup = ClientContext.ClientSession.DataServices.GetObjectById<NavigationGroup>( m_settings.ExportSettings.NavigationGroupSerialized?.ID ?? 1 );


            ctlFieldMappingsImport.Mappings = m_settings.ImportSettings;
            // The import key column is hidden when no mapping uses a key lookup; the export key
            // column was already hidden in the constructor.
            if( !m_settings.ImportSettings.ColumnMappings.Any( mapping => mapping.KeyLookupSet ) )
                ctlFieldMappingsImport.KeyColumnVisible = false;

            ctlFieldMappingsExport.ShowNestedProperties = false;
            ctlFieldMappingsExport.Mappings = m_settings.ExportSettings;

            try
            {
                // Loads on the first refresh (no domain known and no earlier failure) or whenever
                // ADPath differs from the last discovered domain. Example: last domain
                // "corp.local" with ADPath "corp.local" skips the load; ADPath "other.local"
                // reloads.
                if( ( !m_loadDetailsFromServerFailed && m_lastKnownDomain == null ) ||
                    ( m_lastKnownDomain != m_settings.ADPath ) )
                    SetDataFromServer();
            }
            catch ( Exception ex )
            {
                m_loadDetailsFromServerFailed = true;
                Log.WriteException( LogLevel.Error, ex, TS.Translate( "Error initialising Active Directory Settings for '{0}'" ), m_settings.Name );
            }
                
            // The grid is bound last so it shows any ADPath and ContainerOU values filled in
            // above.
            propertyGrid.SelectedObject = m_settings;

        }

        /// <summary>
        /// Performs a test import from Active Directory to allow the user to see what data will be imported from Active Directory
        /// </summary>
        private void OnTestImport( object sender, EventArgs e )
        {
            try
            {
                // At least a container OU or a group list is required to limit what the server
                // reads.
                if( string.IsNullOrWhiteSpace( m_settings.GroupNames ) && string.IsNullOrWhiteSpace( m_settings.ContainerOU ) )
                {
                    XtraMessageBox.Show( TS.Translate( "Unable to perform Test Import:\r\nPlease select a Container OU or Group to monitor and try again." ), TS.TranslateFS( "Invalid Configuration" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    return;
                }

                using( var waitForm = new WaitFormScope( FindForm( ), TS.Translate( "Performing Test Import" ), TS.Translate( "Performing test import with selected settings" ) ) )
                {
                    List<string> additionalColumnHint;
                    //If the user holds ctrl, show all the columns by not passing a list of custom attributes
                    if( ModifierKeys.HasFlag( Keys.Control ) )
                        additionalColumnHint = null;
                    else
                        additionalColumnHint = GetColumnMappingColumns( m_settings.ImportSettings.ColumnMappings );

                    using( var dataTable = ClientContext.ClientSession.Services.UtilityServices.TestImportFromActiveDirectorySettings( m_settings.ADPath, m_settings.ContainerOU, additionalColumnHint?.ToArray(), m_settings.GroupNames, m_settings.WindowsUsername, m_settings.WindowsPassword ) )
                    {
                        // Expected columns are the hint list or, when Ctrl sent no hint, every
                        // non-blank attribute name in the import panel. Each returned column
                        // removes case-insensitive matches, and whatever remains is reported as
                        // empty. Example: hint [mail, title] with a result column MAIL leaves
                        // "title" reported.
                        var columnsToBeRemoved = additionalColumnHint ?? ctlFieldMappingsImport.ColumnNames.Where( x => !string.IsNullOrWhiteSpace( x ) ).ToList();
                        foreach( DataColumn column in dataTable.Columns )
                            columnsToBeRemoved.RemoveAll( x => column.ColumnName.Equals( x, StringComparison.InvariantCultureIgnoreCase ) );

                        var messageColumns = "";
                        if( columnsToBeRemoved.Any() )
                            messageColumns = "The following columns do not contain any data:\r\n" + String.Join( ", ", columnsToBeRemoved );

                        // The wait form is closed before the results window opens, so the results
                        // window is not covered.
                        waitForm.CloseForm( );

                        m_testImportResultsForm?.Dispose( );
                        m_testImportResultsForm = DataTableForm.ShowDataTable( dataTable, TS.TranslateFS( "Test Import from {0}", m_settings.ADPath ), messageColumns );
                    }
                }
            }
            catch ( Exception ex )
            {
                Log.WriteException( LogLevel.Error, ex, "Error performing test import on Active Directory Communication Handler '{0}'", m_settings.Name );
                MessageBox.Show( ex.Message, TS.Translate( "Error Performing AD Test Import" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// Flattens mappings depth first, adding a mapping's nested column names before its own
        /// name and skipping blank names. Example: a "manager" mapping with nested "mail" yields
        /// [mail, manager].
        /// </summary>
        private List<string> GetColumnMappingColumns( List<IXLAVO.Integriti.Common.ImportExport.ImportColumnMapping> columnMappings )
        {
            var columns = new List<string>();
            foreach( var columnMapping in columnMappings )
            {
                if( columnMapping.NestedColumns != null && columnMapping.NestedColumns.Count > 0 )
                {
                    columns.AddRange( GetColumnMappingColumns( columnMapping.NestedColumns ) );
                }
                if( !string.IsNullOrWhiteSpace( columnMapping.ColumnName ) )
                {
                    columns.Add( columnMapping.ColumnName );
                }
            }
            return columns;
        }

        private void SetDataFromServer( )
        {
            // Server queries are skipped when this control is hosted inside an AuditHistoryForm.
            if( ParentForm is AuditHistoryForm ) return;

            using( new WaitFormScope( FindForm( ), TS.Translate( "Loading Active Directory Settings" ), TS.Translate( "Please wait, this could take some time..." ) ) )
            {
                var adSchemaDetails = ClientContext.ClientSession.Services.UtilityServices.GetADSchemaDetails( m_settings.ADPath, m_settings.ContainerOU, m_settings.WindowsUsername, m_settings.WindowsPassword  );
                m_lastKnownDomain = adSchemaDetails.DomainName;
                // The leading blank entry lets a mapping choose no attribute. The attributes
                // follow in alphabetical order, and both panels receive the same list instance.
                var availableUserAttributes = new List<string> { "" };
                availableUserAttributes.AddRange( adSchemaDetails.UserAttributes.OrderBy( x => x ) );
                ctlFieldMappingsImport.ColumnNames = availableUserAttributes;
                ctlFieldMappingsExport.ColumnNames = availableUserAttributes;

                // A still-blank ADPath takes the domain the server reported.
                if( String.IsNullOrWhiteSpace( m_settings.ADPath ) )
                    m_settings.ADPath = m_lastKnownDomain;

                m_repositoryTreeListOrganisationalUnits.AutoExpandAllNodes = true;

                var organisationalUnits = GetHierarchialList( adSchemaDetails.OrganisationalUnits );
                m_repositoryTreeListOrganisationalUnits.DataSource = organisationalUnits;

                var groups = GetHierarchialList( adSchemaDetails.Groups );
                m_treeListGroups.DataSource = groups;
            }
        }

        /// <summary>
        /// Copies the server entries, then appends the missing ancestors of each original entry so
        /// every ParentDN can resolve to a node in the tree lists. The loop runs over a snapshot,
        /// so appended ancestors are not walked again. Because the growing list is passed down, an
        /// ancestor already added for an earlier entry is not created a second time.
        /// </summary>
        private List<ActiveDirectoryEntryDetails> GetHierarchialList( IEnumerable<ActiveDirectoryEntryDetails> list )
        {
            var hierarchialList = new List<ActiveDirectoryEntryDetails>( list );
            foreach( var item in hierarchialList.ToList() )
            {
                hierarchialList.AddRange( GetHierarchialList( item, hierarchialList ) );
            }
            return hierarchialList;
        }

        private List<ActiveDirectoryEntryDetails> GetHierarchialList( ActiveDirectoryEntryDetails parentEntry, IEnumerable<ActiveDirectoryEntryDetails> allEntries )
        {
            var hierarchialList = new List<ActiveDirectoryEntryDetails>();
            // Recursion stops at an entry with no parent DN, at a domain-component DN, or when the
            // parent already exists among allEntries.
            if( string.IsNullOrWhiteSpace( parentEntry.ParentDN ) || parentEntry.DistinguishedName.StartsWith( "DC=" ) || allEntries.Any( x => x.DistinguishedName.Equals( parentEntry.ParentDN ) ) ) return hierarchialList;

            // Builds the missing parent and then recurses upward from it. Example: ParentDN
            // "OU=Sales,DC=corp,DC=local" gives an entry "Sales" whose parent is
            // "DC=corp,DC=local". The next call adds "corp.local" with parent "DC=local", and the
            // call after that stops because that DN starts with "DC=".
            var grandParentEntry = new ActiveDirectoryEntryDetails( ExtractParentInfoFromDn( parentEntry.ParentDN ), parentEntry.ParentDN, ExtractGrandParentDN( parentEntry.ParentDN ) );
            // Containment is a substring test, so the configured OU itself and each of its
            // ancestor DNs are marked with Order 1 and sort first.
            if( !string.IsNullOrWhiteSpace( m_settings.ContainerOU ) && m_settings.ContainerOU.Contains( grandParentEntry.DistinguishedName ) )
            {
                grandParentEntry.Order = 1;
            }
            hierarchialList.Add( grandParentEntry );
            hierarchialList.AddRange( GetHierarchialList( grandParentEntry, allEntries.Concat( hierarchialList ) ) );
            return hierarchialList;
        }

        private string ExtractGrandParentDN( string entryDistinguishedName )
        {
            // Drops the first relative name by cutting after the first comma, so
            // "OU=Sales,DC=corp" becomes "DC=corp". With no comma, IndexOf gives -1 and the whole
            // string is returned.
            var indexOfFirstComma = entryDistinguishedName.IndexOf( ',' ) + 1;
            return entryDistinguishedName.Substring( indexOfFirstComma, entryDistinguishedName.Length - indexOfFirstComma );
        }        

        private string ExtractParentInfoFromDn( string entryDistinguishedName )
        {
            if( entryDistinguishedName.StartsWith( "DC=" ) )
            {
                // A DN made only of domain components becomes a dotted domain name, for example
                // "DC=corp,DC=local" becomes "corp.local".
                return entryDistinguishedName.Replace( "DC=", "" ).Replace( ",", "." );
            }
            // Otherwise the result is the value of the first relative name, from after the first
            // '=' up to the next comma; "OU=Sales,DC=corp" becomes "Sales".
            var indexOfFirstBackSlash = entryDistinguishedName.IndexOf( "=" ) + 1;
            var reversedDistinguishedName = entryDistinguishedName.Substring( indexOfFirstBackSlash );
            var indexOfFirstComma = reversedDistinguishedName.IndexOf( ',' );
            return reversedDistinguishedName.Substring( 0, indexOfFirstComma );
        }

        /// <summary>
        /// Manual reload from the button. Unlike the load in RefreshDetails, a failure here is
        /// shown to the user and does not set m_loadDetailsFromServerFailed.
        /// </summary>
        private void OnLoadDetailsFromServer( object sender, EventArgs e )
        {
            try
            {
                SetDataFromServer( );
            }
            catch ( Exception ex )
            {
                Log.WriteException( LogLevel.Error, ex, TS.Translate( "Error loading Active Directory details for '{0}'" ), m_settings.Name );
                MessageBox.Show( ex.Message, "Error loading Active Directory details", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        private void OnRepositoryEditor( object sender, CustomRepositoryEditorEventArgs e )
        {
            // Property names with no match leave Handled false, so the grid keeps its default
            // editor for them.
            if( e.RowProperties.FieldName == "GroupNames" )
                e.RepositoryItem = m_repositoryPopupGroups;
            else if( e.RowProperties.FieldName == "ContainerOU" )
                e.RepositoryItem = m_repositoryTreeListOrganisationalUnits;
            else if( e.RowProperties.FieldName == "UIWindowsPassword" )
                e.RepositoryItem = m_repositoryTxtEditPassword;
            else return;
            e.Handled = true;
        }

        private void m_repositoryTxtEditPassword_ParseEditValue( object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e )
        {
            // The edit value is replaced only when EncryptPassword changed it; otherwise the
            // default parsing stands.
            var newPassword = EncryptPassword( e.Value as string );
            if( newPassword != e.Value as string )
            {
                e.Value = newPassword;
                e.Handled = true;
            }
        }

        private string EncryptPassword( string currentPassword )
        {
            var cryptoHelper = new EasyCrypto( new Guid( "{00000000-0000-0000-0000-000000000000}" ) );
            // Empty input, the masked placeholder and text that already decrypts are returned
            // unchanged, so re-parsing a stored value does not encrypt it a second time.
            if( string.IsNullOrEmpty( currentPassword ) || currentPassword.Equals( "********" ) || cryptoHelper.TryDecrypt( currentPassword, out string _, "<passphrase>", (string)null ) )
                return currentPassword;
            return cryptoHelper.Encrypt( currentPassword, "<passphrase>", (string)null );
        }

        private void m_repositoryPopupGroups_Popup( object sender, EventArgs e )
        {
            // A null value means all groups, so every node is checked. An empty string only
            // expands the tree. Any other value resets the tree and then checks each
            // semicolon-separated entry.
            var groupNames = ( sender as BaseEdit ).EditValue as string;
            if( groupNames == null )
            {
                m_treeListGroups.CheckAll( );
                return;
            }

            if( groupNames == "" )
            {
                m_treeListGroups.ExpandAll( );
                return;
            }

            m_treeListGroups.CollapseAll( );
            m_treeListGroups.SetFocusedNode( m_treeListGroups.Nodes.FirstNode );
            m_treeListGroups.UncheckAll( );
            // Names are processed in reverse, so the first listed group is the last one made
            // visible and is left in view. Each name is matched by distinguished name (the key
            // field) first, then by Name.
            foreach( var groupName in groupNames.Split( new[] { ';' } ).AsEnumerable( ).Reverse( ) )
            {
                //Find the node
                var node = m_treeListGroups.FindNodeByKeyID( groupName ) ??
                           m_treeListGroups.FindNodeByFieldValue( "Name", groupName );
                if( node != null )
                {
                    m_treeListGroups.SetNodeCheckState( node, CheckState.Checked, true );
                    m_treeListGroups.MakeNodeVisible( node );
                }
            }
        }

        private void m_repositoryPopupGroups_QueryResultValue( object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e )
        {
            // With nothing checked the value becomes null, which the editor shows as its "All
            // Groups" null text.
            if( m_treeListGroups.NodesIterator.All.All( node => !node.Checked ) )
            {
                m_selectedEntry.Clear( );
                e.Value = null;
                return;
            }

            // Only checked leaf nodes are kept, so a checked parent contributes its leaf groups
            // rather than itself.
            m_selectedEntry = m_treeListGroups.GetAllCheckedNodes( )
                .Where( node => !node.HasChildren )
                .Select( GetDataRecordByNode )
                .ToList( );

            e.Value = String.Join( ";",
                                   m_selectedEntry
                                       .Select( entry => entry.DistinguishedName ) );
        }

        private void m_repositoryPopupGroups_CustomDisplayText( object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e )
        {
            // Before the popup has produced a selection, the stored GroupNames string is shown as
            // it is, or "All Groups" when that string is blank.
            if( !m_selectedEntry.Any( ) )
            {
                if( !string.IsNullOrWhiteSpace( m_settings.GroupNames ) )
                {
                    e.DisplayText = m_settings.GroupNames;
                    return;
                }
                e.DisplayText = TS.Translate( "All Groups" );
                return;
            }

            e.DisplayText = string.Join( ", ", m_selectedEntry
                                                   .Select( entry => entry.Name ) );
        }

        private ActiveDirectoryEntryDetails GetDataRecordByNode( TreeListNode node )
        {
            return m_treeListGroups.GetDataRecordByNode( node ) as ActiveDirectoryEntryDetails;
        }

        private void DisposeTestImportResultsForm( )
        {
            m_testImportResultsForm?.Dispose( );
        }

        protected override void Dispose( bool disposing )
        {
            // The test result window is disposed whether or not disposing is true, before the
            // designer components are released.
            DisposeTestImportResultsForm( );
            if( disposing && components != null )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent( )
        {
            btnTestImport = new SimpleButton( );
            btnUpdateGroups = new SimpleButton( );
            ctlFieldMappingsImport = new FieldMappingControl( );
            xtraTabControl1 = new XtraTabControl( );
            tabImportFromAD = new XtraTabPage( );
            tabExportToAD = new XtraTabPage( );
            ctlFieldMappingsExport = new FieldMappingControl( );
            m_repositoryPopupGroups = new RepositoryItemPopupContainerEdit( );
            m_groupPopupControl = new PopupContainerControl( );
            m_treeListGroups = new TreeList( );
            colName = new TreeListColumn( );
            colDistinguishedName = new TreeListColumn( );
            colRID = new TreeListColumn( );
            colNumMembers = new TreeListColumn( );
            colCustomOrder = new TreeListColumn( );
            m_repositoryTreeListOrganisationalUnits = new RepositoryItemTreeListLookUpEdit( );
            m_treeListOrganisationalUnit = new TreeList( );
            m_repositoryTxtEditPassword = new RepositoryItemTextEdit( );
            splitContainerControl1 = new SplitContainerControl( );
            propertyGrid = new SearchablePropertyGrid( );
            ( (ISupportInitialize)xtraTabControl1 ).BeginInit( );
            xtraTabControl1.SuspendLayout( );
            tabImportFromAD.SuspendLayout( );
            tabExportToAD.SuspendLayout( );
            ( (ISupportInitialize)m_repositoryPopupGroups ).BeginInit( );
            ( (ISupportInitialize)m_groupPopupControl ).BeginInit( );
            m_groupPopupControl.SuspendLayout( );
            ( (ISupportInitialize)m_treeListGroups ).BeginInit( );
            ( (ISupportInitialize)m_repositoryTreeListOrganisationalUnits ).BeginInit( );
            ( (ISupportInitialize)m_treeListOrganisationalUnit ).BeginInit( );
            ( (ISupportInitialize)m_repositoryTxtEditPassword ).BeginInit( );
            ( (ISupportInitialize)splitContainerControl1 ).BeginInit( );
            splitContainerControl1.SuspendLayout( );
            SuspendLayout( );
            // 
            // btnTestImport
            // 
            btnTestImport.Dock = DockStyle.Bottom;
            btnTestImport.Location = new Point( 0, 202 );
            btnTestImport.Margin = new Padding( 3, 4, 3, 4 );
            btnTestImport.Name = "btnTestImport";
            btnTestImport.Size = new Size( 871, 28 );
            btnTestImport.TabIndex = 15;
            btnTestImport.Text = TS.Translate( "Test Import..." );
            btnTestImport.Click += OnTestImport;
            // 
            // btnUpdateGroups
            // 
            btnUpdateGroups.Dock = DockStyle.Top;
            btnUpdateGroups.Location = new Point( 0, 0 );
            btnUpdateGroups.Margin = new Padding( 3, 4, 3, 4 );
            btnUpdateGroups.Name = "btnUpdateGroups";
            btnUpdateGroups.Size = new Size( 871, 28 );
            btnUpdateGroups.TabIndex = 16;
            btnUpdateGroups.Text = TS.Translate( "Update Group Names and Attributes" );
            btnUpdateGroups.Click += OnLoadDetailsFromServer;
            // 
            // ctlFieldMappingsImport
            // 
            ctlFieldMappingsImport.Dock = DockStyle.Fill;
            ctlFieldMappingsImport.Location = new Point( 0, 28 );
            ctlFieldMappingsImport.Margin = new Padding( 3, 5, 3, 5 );
            ctlFieldMappingsImport.Name = "ctlFieldMappingsImport";
            ctlFieldMappingsImport.ShowNestedProperties = true;
            ctlFieldMappingsImport.Size = new Size( 871, 174 );
            ctlFieldMappingsImport.TabIndex = 0;
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Location = new Point( 0, 0 );
            xtraTabControl1.Margin = new Padding( 3, 4, 3, 4 );
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = tabImportFromAD;
            xtraTabControl1.Size = new Size( 873, 260 );
            xtraTabControl1.TabIndex = 17;
            xtraTabControl1.TabPages.AddRange( new XtraTabPage[] { tabImportFromAD, tabExportToAD } );
            // 
            // tabImportFromAD
            // 
            tabImportFromAD.Controls.Add( ctlFieldMappingsImport );
            tabImportFromAD.Controls.Add( btnUpdateGroups );
            tabImportFromAD.Controls.Add( btnTestImport );
            tabImportFromAD.Margin = new Padding( 3, 4, 3, 4 );
            tabImportFromAD.Name = "tabImportFromAD";
            tabImportFromAD.Size = new Size( 871, 230 );
            tabImportFromAD.Text = TS.Translate( "Import From AD" );
            // 
            // tabExportToAD
            // 
            tabExportToAD.Controls.Add( ctlFieldMappingsExport );
            tabExportToAD.Margin = new Padding( 3, 4, 3, 4 );
            tabExportToAD.Name = "tabExportToAD";
            tabExportToAD.Size = new Size( 871, 227 );
            tabExportToAD.Text = TS.Translate( "Export To AD" );
            // 
            // ctlFieldMappingsExport
            // 
            ctlFieldMappingsExport.Dock = DockStyle.Fill;
            ctlFieldMappingsExport.Location = new Point( 0, 0 );
            ctlFieldMappingsExport.Margin = new Padding( 3, 5, 3, 5 );
            ctlFieldMappingsExport.Name = "ctlFieldMappingsExport";
            ctlFieldMappingsExport.ShowNestedProperties = true;
            ctlFieldMappingsExport.Size = new Size( 871, 227 );
            ctlFieldMappingsExport.TabIndex = 0;
            // 
            // m_repositoryPopupGroups
            // 
            m_repositoryPopupGroups.AutoHeight = false;
            m_repositoryPopupGroups.Buttons.AddRange( new EditorButton[] { new EditorButton( ButtonPredefines.Combo ) } );
            m_repositoryPopupGroups.Name = "m_repositoryPopupGroups";
            m_repositoryPopupGroups.NullText = "All Groups";
            m_repositoryPopupGroups.PopupControl = m_groupPopupControl;
            m_repositoryPopupGroups.TextEditStyle = TextEditStyles.Standard;
            m_repositoryPopupGroups.QueryResultValue += m_repositoryPopupGroups_QueryResultValue;
            m_repositoryPopupGroups.Popup += m_repositoryPopupGroups_Popup;
            m_repositoryPopupGroups.CustomDisplayText += m_repositoryPopupGroups_CustomDisplayText;
            // 
            // m_groupPopupControl
            // 
            m_groupPopupControl.Controls.Add( m_treeListGroups );
            m_groupPopupControl.Location = new Point( 0, 0 );
            m_groupPopupControl.Name = "m_groupPopupControl";
            m_groupPopupControl.Size = new Size( 500, 400 );
            m_groupPopupControl.TabIndex = 0;
            // 
            // m_treeListGroups
            // 
            m_treeListGroups.Columns.AddRange( new TreeListColumn[] { colName, colDistinguishedName, colNumMembers, colRID, colCustomOrder } );
            m_treeListGroups.DataSource = typeof( ActiveDirectoryEntryDetails );
            m_treeListGroups.Dock = DockStyle.Fill;
            m_treeListGroups.KeyFieldName = "DistinguishedName";
            m_treeListGroups.Location = new Point( 0, 0 );
            m_treeListGroups.Name = "m_treeListGroups";
            m_treeListGroups.OptionsBehavior.AllowRecursiveNodeChecking = true;
            m_treeListGroups.OptionsBehavior.Editable = false;
            m_treeListGroups.OptionsBehavior.ReadOnly = true;
            m_treeListGroups.OptionsFilter.AllowFilterEditor = false;
            m_treeListGroups.OptionsFilter.ExpandNodesOnFiltering = true;
            m_treeListGroups.OptionsFind.AllowIncrementalSearch = true;
            m_treeListGroups.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Check;
            m_treeListGroups.OptionsView.ShowAutoFilterRow = true;
            m_treeListGroups.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            m_treeListGroups.OptionsView.ShowIndentAsRowStyle = true;
            m_treeListGroups.ParentFieldName = "ParentDN";
            m_treeListGroups.Size = new Size( 500, 400 );
            m_treeListGroups.TabIndex = 0;
            // 
            // colName
            // 
            colName.Caption = TS.Translate( "Name" );
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            colName.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            colName.Visible = true;
            colName.VisibleIndex = 0;
            colName.Width = 50;
            // 
            // colDistinguishedName
            // 
            colDistinguishedName.Caption = TS.Translate( "Distinguished Name" );
            colDistinguishedName.FieldName = "DistinguishedNameUI";
            colDistinguishedName.Name = "colDistinguishedName";
            colDistinguishedName.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            colDistinguishedName.Visible = true;
            colDistinguishedName.VisibleIndex = 1;
            // 
            // colRID
            // 
            colRID.Caption = TS.Translate( "RID" );
            colRID.FieldName = "RID";
            colRID.MaxWidth = 60;
            colRID.Name = "colRID";
            colRID.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            colRID.Visible = true;
            colRID.VisibleIndex = 2;
            colRID.Width = 60;
            // 
            // colCustomOrder
            // 
            colCustomOrder.FieldName = "Order";
            colCustomOrder.Name = "colCustomOrder";
            colCustomOrder.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            colCustomOrder.SortOrder = System.Windows.Forms.SortOrder.Descending;
            // 
            // colNumMembers
            // 
            colNumMembers.Caption = TS.Translate( "Members" );
            colNumMembers.FieldName = "NumMembersUI";
            colNumMembers.MaxWidth = 60;
            colNumMembers.Name = "colNumMembers";
            colNumMembers.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            colNumMembers.Visible = true;
            colNumMembers.VisibleIndex = 2;
            colNumMembers.Width = 60;
            // 
            // m_repositoryTreeListOrganisationalUnits
            // 
            m_repositoryTreeListOrganisationalUnits.AutoHeight = false;
            m_repositoryTreeListOrganisationalUnits.Buttons.AddRange( new EditorButton[] { new EditorButton( ButtonPredefines.Combo ) } );
            m_repositoryTreeListOrganisationalUnits.DataSource = typeof( ActiveDirectoryEntryDetails );
            m_repositoryTreeListOrganisationalUnits.DisplayMember = "Name";
            m_repositoryTreeListOrganisationalUnits.Name = "m_repositoryTreeListOrganisationalUnits";
            m_repositoryTreeListOrganisationalUnits.NullText = "All Organisational Units";
            m_repositoryTreeListOrganisationalUnits.TextEditStyle = TextEditStyles.Standard;
            m_repositoryTreeListOrganisationalUnits.TreeList = m_treeListOrganisationalUnit;
            m_repositoryTreeListOrganisationalUnits.ValueMember = "DistinguishedName";
            // 
            // m_treeListOrganisationalUnit
            // 
            m_treeListOrganisationalUnit.Columns.AddRange( new TreeListColumn[] { colName, colDistinguishedName } );
            m_treeListOrganisationalUnit.KeyFieldName = "DistinguishedName";
            m_treeListOrganisationalUnit.Location = new Point( 0, 0 );
            m_treeListOrganisationalUnit.Name = "m_treeListOrganisationalUnit";
            m_treeListOrganisationalUnit.OptionsBehavior.Editable = false;
            m_treeListOrganisationalUnit.OptionsBehavior.ReadOnly = true;
            m_treeListOrganisationalUnit.OptionsFilter.AllowFilterEditor = false;
            m_treeListOrganisationalUnit.OptionsFilter.ExpandNodesOnFiltering = true;
            m_treeListOrganisationalUnit.OptionsFind.AllowIncrementalSearch = true;
            m_treeListOrganisationalUnit.OptionsView.ShowAutoFilterRow = true;
            m_treeListOrganisationalUnit.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            m_treeListOrganisationalUnit.OptionsView.ShowIndentAsRowStyle = true;
            m_treeListOrganisationalUnit.ParentFieldName = "ParentDN";
            m_treeListOrganisationalUnit.Size = new Size( 400, 200 );
            m_treeListOrganisationalUnit.TabIndex = 0;
            // 
            // m_repositoryTxtEditPassword
            // 
            m_repositoryTxtEditPassword.AutoHeight = false;
            m_repositoryTxtEditPassword.Name = "m_repositoryTxtEditPassword";
            m_repositoryTxtEditPassword.UseSystemPasswordChar = true;
            m_repositoryTxtEditPassword.ParseEditValue += m_repositoryTxtEditPassword_ParseEditValue;
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.CollapsePanel = SplitCollapsePanel.Panel1;
            splitContainerControl1.Dock = DockStyle.Fill;
            splitContainerControl1.FixedPanel = SplitFixedPanel.None;
            splitContainerControl1.Horizontal = false;
            splitContainerControl1.Location = new Point( 0, 0 );
            splitContainerControl1.Margin = new Padding( 3, 4, 3, 4 );
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add( propertyGrid );
            splitContainerControl1.Panel1.Text = TS.Translate( "Panel1" );
            splitContainerControl1.Panel2.Controls.Add( xtraTabControl1 );
            splitContainerControl1.Panel2.Text = TS.Translate( "Panel2" );
            splitContainerControl1.Size = new Size( 873, 570 );
            splitContainerControl1.SplitterPosition = 298;
            splitContainerControl1.TabIndex = 18;
            splitContainerControl1.Text = TS.Translate( "splitContainerControl1" );
            // 
            // propertyGrid
            // 
            propertyGrid.DisplayMode = ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Default;
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.EditingValue = null;
            propertyGrid.EnableContextMenu = false;
            propertyGrid.HighLighting = null;
            propertyGrid.Location = new Point( 0, 0 );
            propertyGrid.Margin = new Padding( 3, 5, 3, 5 );
            propertyGrid.MultiSelectEditMode = false;
            propertyGrid.Name = "ctlIntegritiSearchablePropertyGrid1";
            propertyGrid.SelectedObject = null;
            propertyGrid.SelectedObjects = new object[0];
            propertyGrid.ShowRootCategories = true;
            propertyGrid.Size = new Size( 873, 298 );
            propertyGrid.TabIndex = 0;
            propertyGrid.CustomRepositoryEditor += OnRepositoryEditor;
            // 
            // EditActiveDirectorySettingsControl
            // 
            AutoScaleDimensions = new SizeF( 7f, 16f );
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add( splitContainerControl1 );
            Margin = new Padding( 3, 4, 3, 4 );
            Name = "ctlEditActiveDirectorySettings";
            Size = new Size( 873, 570 );
            ( (ISupportInitialize)xtraTabControl1 ).EndInit( );
            xtraTabControl1.ResumeLayout( false );
            tabImportFromAD.ResumeLayout( false );
            tabExportToAD.ResumeLayout( false );
            ( (ISupportInitialize)m_repositoryPopupGroups ).EndInit( );
            ( (ISupportInitialize)m_groupPopupControl ).EndInit( );
            m_groupPopupControl.ResumeLayout( false );
            ( (ISupportInitialize)m_treeListGroups ).EndInit( );
            ( (ISupportInitialize)m_repositoryTreeListOrganisationalUnits ).EndInit( );
            ( (ISupportInitialize)m_treeListOrganisationalUnit ).EndInit( );
            ( (ISupportInitialize)m_repositoryTxtEditPassword ).EndInit( );
            ( (ISupportInitialize)splitContainerControl1 ).EndInit( );
            splitContainerControl1.ResumeLayout( false );
            ResumeLayout( false );
        }

        private IContainer components = null;
        private FieldMappingControl ctlFieldMappingsImport;
        private SimpleButton btnTestImport;
        private SimpleButton btnUpdateGroups;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage tabImportFromAD;
        private XtraTabPage tabExportToAD;
        private FieldMappingControl ctlFieldMappingsExport;
        private SplitContainerControl splitContainerControl1;
        private SearchablePropertyGrid propertyGrid;
        private RepositoryItemTextEdit m_repositoryTxtEditPassword;
        private RepositoryItemPopupContainerEdit m_repositoryPopupGroups;
        private PopupContainerControl m_groupPopupControl;
        private TreeList m_treeListGroups;
        private RepositoryItemTreeListLookUpEdit m_repositoryTreeListOrganisationalUnits;
        private TreeList m_treeListOrganisationalUnit;
        private TreeListColumn colName;
        private TreeListColumn colDistinguishedName;
        private TreeListColumn colRID;
        private TreeListColumn colCustomOrder;
        private TreeListColumn colNumMembers;

        /// <summary>
        /// Group entries last chosen in the popup; m_repositoryPopupGroups_QueryResultValue writes
        /// them and m_repositoryPopupGroups_CustomDisplayText reads them.
        /// </summary>
        private List<ActiveDirectoryEntryDetails> m_selectedEntry = new List<ActiveDirectoryEntryDetails>( );
    }
}
