using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Edits the drop-down values (value and display text) of a custom field definition: rows can
    /// be typed in, added and removed; the list bound as DataSource is changed in place.
    /// </summary>
    public class CustomFieldPresetEditor : XtraUserControl
    {
        private GridControl m_grid;
        private GridView m_view;
        private SimpleButton btnAdd;
        private SimpleButton btnRemove;
        private List<CustomFieldTextPreset> m_presets;

        public CustomFieldPresetEditor()
        {
            InitializeComponent();
        }

        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CustomFieldTextPreset> DataSource
        {
            get { return m_presets; }
            set
            {
                m_presets = value;
                m_grid.DataSource = null;
                m_grid.DataSource = m_presets;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (m_presets == null)
                return;
            m_presets.Add(new CustomFieldTextPreset());
            DataSource = m_presets;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            CustomFieldTextPreset preset = m_view.GetRow(m_view.FocusedRowHandle) as CustomFieldTextPreset;
            if (m_presets == null || preset == null)
                return;
            m_presets.Remove(preset);
            DataSource = m_presets;
        }

        private void InitializeComponent()
        {
            this.m_grid = new GridControl();
            this.m_view = new GridView();
            this.btnAdd = new SimpleButton();
            this.btnRemove = new SimpleButton();
            ((ISupportInitialize)(this.m_grid)).BeginInit();
            ((ISupportInitialize)(this.m_view)).BeginInit();
            this.SuspendLayout();
            this.m_grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grid.Location = new System.Drawing.Point(0, 0);
            this.m_grid.MainView = this.m_view;
            this.m_grid.Name = "m_grid";
            this.m_grid.Size = new System.Drawing.Size(374, 330);
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.m_view });
            this.m_view.GridControl = this.m_grid;
            this.m_view.Name = "m_view";
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAdd.Location = new System.Drawing.Point(218, 336);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.Text = TS.Translate("Add");
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRemove.Location = new System.Drawing.Point(299, 336);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.Text = TS.Translate("Remove");
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Name = "CustomFieldPresetEditor";
            this.Size = new System.Drawing.Size(374, 362);
            ((ISupportInitialize)(this.m_grid)).EndInit();
            ((ISupportInitialize)(this.m_view)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
