using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// Edits the periods of a time period (or of an override) as rows, each row in the colour the
    /// period has in the time period display; reports the row selected and any edit.
    /// </summary>
    public class TimePeriodsSetControl : XtraUserControl
    {
        private GridControl m_grid;
        private GridView m_view;
        private List<TimePeriodElement> m_dataSource;

        public class RowIndexEventArgs : EventArgs
        {
            public RowIndexEventArgs(int item) { Item = item; }
            public int Item { get; }
        }

        /// <summary>Raised when another period is selected; the arguments are RowIndexEventArgs.</summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>Raised when a period is edited.</summary>
        public event EventHandler ElementsChanged;

        public TimePeriodsSetControl()
        {
            InitializeComponent();
        }

        /// <summary>Colours of the periods, by index; null leaves the rows uncoloured.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color[] DisplayColors { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TimePeriodElement> DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                m_grid.DataSource = value;
            }
        }

        public void SelectElement(int item)
        {
            m_view.FocusedRowHandle = item;
        }

        private void m_view_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            SelectedItemChanged?.Invoke(this, new RowIndexEventArgs(e.FocusedRowHandle));
        }

        private void m_view_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            ElementsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void m_view_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (DisplayColors != null && e.RowHandle >= 0 && DisplayColors.Length > 0)
                e.Appearance.BackColor = DisplayColors[e.RowHandle % DisplayColors.Length];
        }

        private void InitializeComponent()
        {
            this.m_grid = new GridControl();
            this.m_view = new GridView();
            ((ISupportInitialize)(this.m_grid)).BeginInit();
            ((ISupportInitialize)(this.m_view)).BeginInit();
            this.SuspendLayout();
            this.m_grid.Dock = DockStyle.Fill;
            this.m_grid.MainView = this.m_view;
            this.m_grid.Name = "m_grid";
            this.m_grid.ViewCollection.AddRange(new BaseView[] { this.m_view });
            this.m_view.GridControl = this.m_grid;
            this.m_view.Name = "m_view";
            this.m_view.FocusedRowChanged += new FocusedRowChangedEventHandler(this.m_view_FocusedRowChanged);
            this.m_view.CellValueChanged += new CellValueChangedEventHandler(this.m_view_CellValueChanged);
            this.m_view.RowStyle += new RowStyleEventHandler(this.m_view_RowStyle);
            this.Controls.Add(this.m_grid);
            this.Name = "TimePeriodsSetControl";
            ((ISupportInitialize)(this.m_grid)).EndInit();
            ((ISupportInitialize)(this.m_view)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// The holidays of a time period: listed by name and dates; Add picks holidays to add, Remove
    /// takes the selected one off. The list bound as DataSource is changed in place.
    /// </summary>
    public class HolidaysControl : XtraUserControl
    {
        private GridControl m_grid;
        private GridView m_view;
        private SimpleButton btnAdd;
        private SimpleButton btnRemove;
        private List<Holiday> m_dataSource;

        public HolidaysControl()
        {
            InitializeComponent();
        }

        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Holiday> DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                m_grid.DataSource = null;
                m_grid.DataSource = value;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (m_dataSource == null)
                return;
            IEnumerable<Holiday> picked = FindEntityForm.SelectObjects<Holiday>();
            if (picked == null)
                return;
            foreach (Holiday holiday in picked)
            {
                if (!m_dataSource.Contains(holiday))
                    m_dataSource.Add(holiday);
            }
            DataSource = m_dataSource;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            Holiday holiday = m_view.GetRow(m_view.FocusedRowHandle) as Holiday;
            if (m_dataSource == null || holiday == null)
                return;
            m_dataSource.Remove(holiday);
            DataSource = m_dataSource;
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
            this.m_grid.Location = new Point(0, 0);
            this.m_grid.MainView = this.m_view;
            this.m_grid.Name = "m_grid";
            this.m_grid.Size = new Size(400, 270);
            this.m_grid.ViewCollection.AddRange(new BaseView[] { this.m_view });
            this.m_view.GridControl = this.m_grid;
            this.m_view.Name = "m_view";
            this.m_view.OptionsBehavior.Editable = false;
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAdd.Location = new Point(244, 276);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.Text = IXLAVO.Util.TS.Translate("Add");
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRemove.Location = new Point(325, 276);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.Text = IXLAVO.Util.TS.Translate("Remove");
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Name = "HolidaysControl";
            this.Size = new Size(400, 300);
            ((ISupportInitialize)(this.m_grid)).EndInit();
            ((ISupportInitialize)(this.m_view)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
