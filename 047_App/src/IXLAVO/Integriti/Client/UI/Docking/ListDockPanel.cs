/*
 * Hosts an entity list grid in a managed dock panel and links it to a single item editor window.
 * CreatePanel builds the grid control and subscribes to its selection and navigator events.
 * Selection changes and data refreshes go to the OnListChanged hook, and a current-item change
 * opens or focuses the editor. Teardown waits for both the panel being hidden and the editor being
 * gone. Whichever happens last disposes the grid, the panel and the editor, then raises Closed.
 * The grid layout is saved and restored as XML wrapped in a layoutData element.
 */
using App.Schematics;
using DevExpress.Data;
using DevExpress.XtraBars.Docking;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public abstract class ListDockPanel : ManagedDockPanel
    {
        protected EntityListView m_listControl;
        protected EntityNavigator m_navigator;
        protected ItemEditorForm m_editor;

        protected ListDockPanel() : base() { }

        /// <summary>
        /// Must be set before CreatePanel, because the choice between the compact and full list
        /// control is made only there.
        /// </summary>
        public bool ViewMode { get; set; } = false;

        public override void CreatePanel()
        {
            base.CreatePanel();

            m_listControl = ViewMode ? (EntityListView)new ChangeBarMenuCompact() : new ChangeBarMenu();
            m_listControl.Dock = DockStyle.Fill;
            // The grid goes into the base class's host control, so base.CreatePanel must run
            // first.
            ParentControl.Controls.Add(m_listControl);

            m_listControl.GridView.SelectionChanged += GridView_SelectionChanged;

            m_navigator = m_listControl.Navigation;
            m_navigator.DataRefreshed += m_navigator_ListChanged;
            m_navigator.StateChanged += m_navigator_CurrentChanged;
            m_navigator.CurrentItemChanged += m_navigator_ShowEditor;
        }
        public void SetQueryParameters(App.Grid.ListQuery parameters)
        {
            m_listControl.ApplyItemPermissions(parameters);
        }
        public override void RefreshVisibility()
        {
            m_listControl.RefreshVisibility();
        }
        public override void UpdateVisibility(bool bIsVisible)
        {
            m_listControl.UpdateVisibility(bIsVisible);
        }
        public void SetFocusedItem(Type type, object id)
        {
            m_navigator.SelectItem(type, id);
        }
        /// <summary>
        /// Moving the navigator's current item can raise CurrentItemChanged, which opens the editor
        /// through ShowEditor. The returned value is whatever m_editor holds afterwards and may be
        /// null.
        /// </summary>
        public ItemEditorForm EditItemById(Type type, object id)
        {
            m_navigator.SetCurrentItemByIdentity(type, id);
            return m_editor;
        }
        public ItemEditorForm AddNewItem(Type type)
        {
            m_navigator.AddNewEntity(type);
            return m_editor;
        }
        public ItemEditorForm EditAsNew(object toEdit)
        {
            m_navigator.SetCurrentItem(toEdit);
            return m_editor;
        }
        public void ShowEditor()
        {
            // Reuses a live editor instead of opening a second one. A minimized editor is restored
            // before focusing.
            if (m_editor != null && !m_editor.IsDisposed)
            {
                if (m_editor.WindowState == FormWindowState.Minimized)
                {
                    m_editor.WindowState = FormWindowState.Normal;
                }
                m_editor.Focus();
                return;
            }
            try
            {
                m_editor = new ItemEditorForm(new ObjectEditorProvider());
                // FormClosed routes to EditorClosed, which disposes the form and may finish
                // closing a panel that was hidden while the editor was open.
                m_editor.FormClosed += m_editor_FormClosed;
                m_editor.Navigator = m_navigator;
                // Owning the editor by the main form keeps it tied to the main window rather than
                // to this panel.
                m_editor.Owner = ClientMetadataHolder.Instance.MainForm;
                m_editor.Show();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Exception Showing Editor");
                MessageBox.Show(ex.Message, TS.Translate("Error Showing Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_editor.ReleaseData();
                this.EditorClosed();
            }
        }
        private void GridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.OnListChanged();
        }
        private void m_navigator_ListChanged(object sender, EventArgs e)
        {
            this.OnListChanged();
        }
        private void m_navigator_CurrentChanged(object sender, EventArgs e)
        {
        }
        private void m_navigator_ShowEditor(object sender, EventArgs e)
        {
            this.ShowEditor();
        }
        private void m_editor_FormClosed(object sender, FormClosedEventArgs e)
        {
            EditorClosed();
        }
        /// <summary>
        /// Clearing m_editor lets the next ShowEditor create a fresh form. CloseIfNeeded then
        /// finishes a teardown that OnPanelClosed had deferred.
        /// </summary>
        private void EditorClosed()
        {
            m_editor.Dispose();
            m_editor = null;

            CloseIfNeeded();
        }

        /// <summary>
        /// When the editor is still visible, nothing is torn down yet, and EditorClosed repeats
        /// this check later.
        /// </summary>
        protected override void OnPanelClosed()
        {
            CloseIfNeeded();
        }
        /// <summary>
        /// Hook for derived panels, such as refreshing a caption from row and selection counts.
        /// Does nothing here.
        /// </summary>
        protected virtual void OnListChanged()
        {
        }
        private void CloseIfNeeded()
        {
            // Teardown needs the panel hidden and no visible editor. Example: the panel closes
            // while the editor is open, so nothing happens. When the editor closes later, this
            // runs again and disposes everything.
            if(Panel.Visibility == DockVisibility.Hidden)
            {
                if(m_editor == null || !m_editor.Visible)
                {
                    m_listControl.Dispose();
                    this.DisposePanel();

                    if(m_editor != null)
                    {
                        m_editor.Dispose();
                    }
                    m_editor = null;

                    RaiseClosed();
                }
            }
        }
        /// <summary>
        /// Produces a document of the form layoutData containing a GridLayout element, with the
        /// grid's own layout XML as escaped text inside that element.
        /// </summary>
        public string SaveLayoutDataToXML()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<layoutData />");

            var panelNode = (XmlNode)doc.SelectSingleNode("layoutData");

            var gridDocNode = doc.CreateElement("GridLayout");
            gridDocNode.InnerText = m_listControl.LayoutXml;
            panelNode.AppendChild(gridDocNode);

            return doc.OuterXml;
        }
        /// <summary>
        /// Accepts the format written by SaveLayoutDataToXML. If the GridLayout element is missing,
        /// the grid's layout is left unchanged. Malformed XML throws from LoadXml.
        /// </summary>
        public void RestoreLayoutFromXML(string layoutData)
        {
            var doc = new XmlDocument();
            doc.LoadXml(layoutData);

            var gridNode = (XmlNode)doc.SelectSingleNode("layoutData/GridLayout");
            if (gridNode != null)
            {
                m_listControl.LayoutXml = gridNode.InnerText;
            }
        }
        public override void UpdateActiveDisplayTheme()
        {
            m_listControl.UpdateActiveDisplayTheme();
        }
    }
}
