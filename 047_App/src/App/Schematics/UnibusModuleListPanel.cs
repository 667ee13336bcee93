/*
 * Shows LAN modules in a grid with a checkbox column and an expandable detail level listing Unibus
 * modules. Ticked IDs live in a private set, not on the rows. The grid reads and writes the
 * unbound checkbox through the CustomUnboundColumnData handler, and CheckedIds, SetCheckedIds and
 * ApplyModuleTypeFilter read or reset that same set. The checkbox column, detail view and entity
 * filter exist only after OnLoad has run. Switching to a defined module type collapses expanded
 * rows and clears the ticks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Integriti.Client;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using IXLAVO.UI;



namespace App.Schematics
{
    public class UnibusModuleListPanel : EntityGrid
    {
        private GridColumn m_colSelected;
        /// <summary>
        /// Its Name is set in OnLoad to the value the ShownEditor handler looks for, so both
        /// strings must stay equal for the checkbox to become editable.
        /// </summary>
        private RepositoryItemCheckEdit m_editSelected = new RepositoryItemCheckEdit();
        private GridView m_gridViewNestedFields;
        private System.ComponentModel.IContainer components;
        

        /// <summary>
        /// HashSet used to hold LANModules selected by the User
        /// </summary>
        private HashSet<long> m_selectedModules = new HashSet<long>();

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public UnibusModuleListPanel()
        {
            InitializeComponent();

            // The Selected column is unbound, so without this handler it would have no values to
            // show and its edits would be lost.
            m_gridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(EntityTree_CustomUnboundColumnData);
            m_gridView.ShownEditor += new EventHandler(gvLANModules_ShownEditor);

        }

        /// <summary>
        /// Runs whenever a cell editor opens. Only the selection checkbox is made writable,
        /// recognised by the repository item name given in OnLoad.
        /// </summary>
        void gvLANModules_ShownEditor(object sender, EventArgs e)
        {
            if (this.m_gridView.ActiveEditor.Properties.Name.Equals("m_editSelectedCheckbox"))
            {
                this.m_gridView.ActiveEditor.Properties.ReadOnly = false; 
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer there is no data to show, so the grid setup below is skipped.
            if (IXLAVO.UI.Misc.ThoroughIsDesignTime(this))
                return;

            m_gridView.OptionsDetail.EnableMasterViewMode = true;
            m_gridView.OptionsDetail.ShowDetailTabs = false;


            #region Setup Nested Fields

            // Second view on the same grid control, used as the detail level beneath each LAN
            // module row.
            m_gridViewNestedFields = new GridView(m_gridView.GridControl);
            m_gridViewNestedFields.Name = "m_gridViewNestedFields";

            m_gridViewNestedFields.OptionsCustomization.AllowFilter = false;
            m_gridViewNestedFields.OptionsCustomization.AllowGroup = false;
            m_gridViewNestedFields.OptionsCustomization.AllowQuickHideColumns = false;
            m_gridViewNestedFields.OptionsDetail.EnableMasterViewMode = false;

            m_gridViewNestedFields.OptionsView.ShowGroupPanel = false;

            // The grid matches this detail level to row data by the relation name "UnibusModules".
            m_gridView.GridControl.LevelTree.Nodes.Add("UnibusModules", m_gridViewNestedFields);

            // An empty UnibusModule list is enough to create one column per property of that type;
            // no rows are loaded here.
            m_gridViewNestedFields.PopulateColumns(new BindingList<UnibusModule>());

            m_gridViewNestedFields.BeginUpdate();
            try
            {
                //Hide all columns that are not basic info.
                foreach (GridColumn col in m_gridViewNestedFields.Columns.Cast<GridColumn>().Where(
                    col => !(new [] { "Address", "UnibusType", "UnibusNumber", "SerialNumber", "FirmwareVersion" }.Any(
                        f => f.Equals(col.FieldName)))))
                    col.Visible = false;
            }
            finally
            {
                m_gridViewNestedFields.EndUpdate();
            }

            #endregion

            // Restricts the master rows to entities of type LANModuleBase.
            EntityTypeFilter = new EntityFilter(typeof(LANModuleBase));

            m_editSelected.Name = "m_editSelectedCheckbox";

            // Unbound Boolean column: its values never reach the entities and come only from
            // m_selectedModules via the handler.
            m_colSelected = new GridColumn()
            {
                Caption = TS.Translate("Selected"),
                ColumnEdit = m_editSelected,
                FieldName = "colSelected",
                Name = "colSelected",
                UnboundType = DevExpress.Data.UnboundColumnType.Boolean,
                Visible = true,
                VisibleIndex = 0,
                Width = 70
            };

            m_colSelected.OptionsColumn.FixedWidth = true;
            m_colSelected.OptionsColumn.ReadOnly = false;
            // The view and the column must both allow editing, or the checkbox cannot be ticked.
            m_gridView.OptionsBehavior.ReadOnly = false;
            m_gridView.BeginUpdate();
            try
            {
                //Hide all columns that are not basic info.
                foreach (GridColumn col in m_gridView.Columns.Cast<GridColumn>().Where(
                    col => !(new [] { "TypeID", "Site.Name", "Controller.Name", "Address", "Name", "State.SerialNumber", "State.FirmwareVersion", "State.Summary"  }.Any(
                        f => f.Equals(col.FieldName)))))
                    col.Visible = false;

                // Inserted only after the hiding loop, because its field name colSelected is not
                // in the kept list and would otherwise be hidden too.
                m_gridView.Columns.Insert(0, m_colSelected);
            }
            finally
            {
                m_gridView.EndUpdate();
            }
        }

        /// <summary>
        /// Reads return true only when the row is an Entity whose ID is in the set. Writes add or
        /// remove that ID and ignore non-entity rows. Ticking the row with ID 42 adds 42 and
        /// unticking removes it. Ticking it twice still leaves a single entry, since the set drops
        /// duplicates.
        /// </summary>
        private void EntityTree_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (m_colSelected != e.Column)
                return;

            var module = e.Row as Entity;

            if (e.IsGetData)
            {
                e.Value = module != null && m_selectedModules.Contains(module.ID);
            }
            else
            {
                if (null == module)
                    return;

                if (true.Equals(e.Value))
                {
                    m_selectedModules.Add(module.ID);
                }
                else
                {
                    m_selectedModules.Remove(module.ID);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns a new list built from the set, so callers may change it freely. Its order
        /// follows the HashSet, not the grid.
        /// </summary>
        public List<long> CheckedIds => m_selectedModules.ToList();

        /// <summary>
        /// Drops the entity filter whatever type is passed; the ticks are left as they are.
        /// </summary>
        internal void ClearFilter(UnibusType type)
        {
            EntityFilter = null;
        }

        internal void ApplyModuleTypeFilter(ModuleType type)
        {
            // we need to ensure that the selected modules of one type
            // doesnt carry over to other types of modules so we collapse all of the master rows
            SetAllExpanded(false);

            // Undefined shows every module and returns before the set is cleared, so ticks are
            // kept in this case.
            if (type == ModuleType.Undefined)
            {
                EntityFilter = null;
                return;
            }

            // The module type is mapped to its entity type, and rows are filtered on the Type
            // field by that entity type's integer value.
            EntityManager.Entry entry = EntityManager.GetEntityInfo(type);
            EntityFilter = Filter.Equal("Type", (int)entry.EntityType);
            m_selectedModules.Clear();
        }

        /// <summary>
        /// Replaces the selection rather than merging with it. The update block makes the grid
        /// repaint once and re-read every checkbox from the new set.
        /// </summary>
        internal void SetCheckedIds(IEnumerable<long> modules)
        {
            m_gridView.BeginUpdate();
            try
            {
                // clear selected modules to ensure no stray selections are in the set
                m_selectedModules.Clear();
                foreach (var module in modules)
                {
                    m_selectedModules.Add(module);
                }
            }
            finally
            {
                m_gridView.EndUpdate();
            }
        }

        /// <summary>
        /// Handle the method that expands and collapses all module types that are hosted within the LAN
        /// </summary>
        /// <param name="bSwitch">True = Expanded, False = Collapsed</param>
        internal void SetAllExpanded(bool bSwitch)
        {
            // Collapsing needs no loop. Expanding walks the data row handles from 0 to
            // DataRowCount - 1, so with 3 rows it expands handles 0, 1 and 2.
            if (!bSwitch)
            {
                m_gridView.CollapseAllDetails();
            }
            else
            {
                var rowCount = m_gridView.DataRowCount;
                m_gridView.BeginUpdate();

                try
                {
                    for (var i = 0; i < rowCount; i++)
                    {
                        m_gridView.SetMasterRowExpanded(i, true);
                    }

                }
                finally
                {
                    m_gridView.EndUpdate();
                }
               
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true and the container was
            // created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
    }
}
