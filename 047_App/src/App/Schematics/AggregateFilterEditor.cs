using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// One group row of a FilterExpressionEditor: picks the group's operator and adds conditions or
    /// sub-groups beneath it through its Controller (the editor, which keeps the tree and handles
    /// drag and drop). Written from its callers (FilterExpressionEditor, FilterDragObject).
    /// </summary>
    public class AggregateFilterEditor : XtraUserControl
    {
        private readonly ImageComboBoxEdit m_cboOperator = new ImageComboBoxEdit();
        private readonly SimpleButton m_btnAddCondition = new SimpleButton();
        private readonly SimpleButton m_btnAddGroup = new SimpleButton();
        private readonly SimpleButton m_btnRemove = new SimpleButton();
        private AggregateExpression m_dataSource;

        public AggregateFilterEditor()
        {
            ActionHelpers.PopulateEnumItems(m_cboOperator, typeof(GroupOperator));
            m_cboOperator.Width = 120;
            m_cboOperator.EditValueChanged += (s, e) =>
            {
                if (m_dataSource != null && m_cboOperator.EditValue is GroupOperator op)
                    m_dataSource.OperatorType = op;
            };
            m_btnAddCondition.Text = TS.Translate("Add Condition");
            m_btnAddCondition.Click += (s, e) => Controller?.CreatePropertyControl(null, this);
            m_btnAddGroup.Text = TS.Translate("Add Group");
            m_btnAddGroup.Click += (s, e) => Controller?.CreateAggregateControl(null, this);
            m_btnRemove.Text = TS.Translate("Remove");
            // The root group has no parent to be removed from.
            m_btnRemove.Click += (s, e) =>
            {
                if (Controller != null && Controller.RootNode != this)
                    Controller.RemoveControl(this);
            };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            panel.Controls.AddRange(new Control[] { m_cboOperator, m_btnAddCondition, m_btnAddGroup, m_btnRemove });
            Controls.Add(panel);
            Height = 40;
            AllowDrop = true;
        }

        public FilterExpressionEditor Controller { get; set; }

        public AggregateExpression DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value;
                m_cboOperator.EditValue = value?.OperatorType;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The group being dragged is drawn pressed, as the condition rows are.
            if (Controller != null && Controller.IsPressed(this))
                ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }
    }
}
