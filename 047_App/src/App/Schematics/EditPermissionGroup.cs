/*
 * Edits one PermissionGroup: designer-built editors bind through m_parentBindingSource, and
 * setting DataSource points that binding source and the permissions editor at the new object.
 * Layout saving, loading, defaults and customization are all handed to the layout control, and its
 * customization event is passed on through CustomizationShown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace App.Schematics
{
    /// <summary>
    /// User control that displays the details of the current PermissionGroup.
    /// </summary>

    public partial class EditPermissionGroup : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor
    {
        private object _dataSource = null;
        private LayoutBinder m_permissionListMgr = null;
        private IControlHighlighter _highlighting = null;

        public EditPermissionGroup()
        {
            // create the underlying layout control
            InitializeComponent();
            // The designer leaves QpairType null, so it is set here, after InitializeComponent has
            // run.
            m_editQpair.QpairType = typeof(PermissionGroupPermission);
            m_permissionListMgr = new LayoutBinder(m_layout, null, m_parentBindingSource);
			m_layout.ShowCustomization += new EventHandler(OnCustomizationShow);
        }

		public event EventHandler CustomizationShown;
		private void OnCustomizationShow(object sender, EventArgs e)
		{
			// The sender raised is the layout control's customization form, not this control.
			if (CustomizationShown != null)
				CustomizationShown((sender as DevExpress.XtraLayout.LayoutControl).CustomizationForm, new EventArgs());
		}
		#region INTEGRITI MANAGED CONTROL

		/// <summary>
		/// Gets or sets the control's data source.
		/// </summary>
		public object DataSource
		{
			get { return _dataSource; }
			// Every set reapplies the source, even when the same object is assigned again.
			set { _dataSource = value; ApplyDataSource(); }
		}

		public IControlHighlighter HighLighting
		{
			get { return _highlighting; }
			set { _highlighting = value; }
		}

        /// <summary>
        /// Reset controls bindings.
        /// </summary>
        public void RefreshBindings()
        {
            // Passing false makes bound editors re-read their values without treating the schema
            // as changed.
            m_parentBindingSource.ResetBindings(false);
        }

        #endregion

		protected override void OnLoad(EventArgs e)
		{
			// Runs before base.OnLoad, so the default layout is recorded before any Load handlers
			// run.
			m_layout.SetDefaultLayout();
			base.OnLoad(e);
		}

		public DevExpress.XtraLayout.LayoutControl LayoutControl
		{
			get { return m_layout; }
		}

		public void RestoreDefaultLayout2()
		{
			m_layout.RestoreDefaultLayout();
		}

		public string SaveLayout()
		{
			return m_layout.SaveLayoutToString();
		}

		public void LoadLayout(string xml)
		{
			m_layout.RestoreLayoutFromString(xml);
		}

		public void SetCustomizationAllowed(bool userCustomize)
		{
			m_layout.AllowCustomization = userCustomize;
		}

		public void ToggleCustomizationForm()
		{
			// Uses the layout control's customization mode to decide whether to show or hide the
			// form.
			if (m_layout.EnableCustomizationMode == false)
				m_layout.ShowCustomizationForm();
			else
				m_layout.HideCustomizationForm();
		}

		protected virtual void ApplyDataSource()
		{
			if ( HighLighting != null )
				HighLighting.ApplyToControls(m_layout.Controls.Cast<System.Windows.Forms.Control>());

			m_parentBindingSource.DataSource = _dataSource;
            // A source that is not a PermissionGroup gives null here, which clears the editor's
            // parent entity.
            m_editQpair.ParentEntity = _dataSource as PermissionGroup;
		}
    }
}
