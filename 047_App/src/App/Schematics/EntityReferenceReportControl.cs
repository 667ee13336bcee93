using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Lists the references the server finds between the selected records and one other type
    /// (users to the doors they reach, doors to the users that reach them).
    /// </summary>
    public class EntityReferenceReportControl : XtraUserControl
    {
        private GridControl m_grid;
        private GridView m_view;

        public EntityReferenceReportControl()
        {
            InitializeComponent();
        }

        /// <summary>The doors the selected users reference.</summary>
        public static void ShowDoorReferenceReport(IEnumerable<DBObject> entities)
        {
            ShowReferenceReport(entities, typeof(Door), false, TS.Translate("User Reference Report"));
        }

        /// <summary>The users that reference the selected doors.</summary>
        public static void ShowUserReferenceReport(IEnumerable<DBObject> entities)
        {
            ShowReferenceReport(entities, typeof(User), true, TS.Translate("Door-User Reference Report"));
        }

        private static void ShowReferenceReport(IEnumerable<DBObject> entities, Type referencedType, bool fromReferences, string title)
        {
            List<TypedIdentifier> sources = entities.Select(e => new TypedIdentifier(e.GetType(), e.GetIdentity())).ToList();
            if (sources.Count == 0)
                return;

            List<EntityReferenceObject> references = ClientContext.ClientSession.DataServices.GetEntityReferences(sources, new List<Type> { referencedType }, new List<string>(), fromReferences);
            EntityReferenceReportControl control = new EntityReferenceReportControl { Dock = DockStyle.Fill };
            control.LoadReferences(references);

            XtraForm frm = new XtraForm { Text = title, Width = 700, Height = 450 };
            frm.Controls.Add(control);
            frm.Show(ClientMetadataHolder.Instance.MainForm);
        }

        public void LoadReferences(List<EntityReferenceObject> references)
        {
            m_grid.DataSource = references.Select(r => new ReferenceRow
            {
                Source = r.SrcObject?.Name,
                Reference = r.Results?.Name,
                Path = r.Path,
            }).ToList();
        }

        public class ReferenceRow
        {
            public string Source { get; set; }
            public string Reference { get; set; }
            public string Path { get; set; }
        }

        private void InitializeComponent()
        {
            this.m_grid = new GridControl();
            this.m_view = new GridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grid
            // 
            this.m_grid.Dock = DockStyle.Fill;
            this.m_grid.MainView = this.m_view;
            this.m_grid.Name = "m_grid";
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.m_view });
            // 
            // m_view
            // 
            this.m_view.GridControl = this.m_grid;
            this.m_view.Name = "m_view";
            this.m_view.OptionsBehavior.Editable = false;
            // 
            // EntityReferenceReportControl
            // 
            this.Controls.Add(this.m_grid);
            this.Name = "EntityReferenceReportControl";
            this.Size = new System.Drawing.Size(700, 450);
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
