/*
 * Edits a list of Review filter rows that are combined with OR. Each row is a
 * PropertyExpressionFilterEditor whose property list comes from ReviewPropertyProvider, which
 * offers only two time properties. Rows are added by the Add button, or one per sub-expression
 * when DataSource is set, and each row removes itself through its RowDeleted event. Reading
 * DataSource rebuilds an AggregateExpression from the rows present at that moment.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class ReviewPeriodFilterControl : XtraUserControl
    {
        private FilterExpression m_FilterExpression;
        private bool m_showAskAtRuntime;
        /// <summary>
        /// One provider instance is shared by every row.
        /// </summary>
        private ReviewPropertyProvider m_ComboItemProvider = new ReviewPropertyProvider();

        public ReviewPeriodFilterControl()
        {
            InitializeComponent();
            // The control starts with one empty row.
            SetDataSource(null);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterExpression DataSource
        {
            get
            {
                // The getter replaces the stored expression with one built from the current rows,
                // so a value given to the setter is not returned as it was.
                UpdateDataSource();
                return m_FilterExpression;
            }
            set
            {
                m_FilterExpression = value;
                UpdateUI();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindableAttribute(true)]
        public bool ShowAskAtRuntime
        {
            get
            {
                return m_showAskAtRuntime;
            }
            set
            {
                m_showAskAtRuntime = value;
            }
        }

        private void UpdateDataSource()
        {
            // With no rows left, the result is an Or aggregate with no sub-expressions.
            m_FilterExpression = new AggregateExpression(
              GroupOperator.Or
            , Controls.OfType<PropertyExpressionFilterEditor>().Select(ctl => ctl.DataSource)
        );
        }

        private void UpdateUI()
        {
            // Null or any non-aggregate expression is stored but leaves the existing rows
            // unchanged.
            if (!(m_FilterExpression is AggregateExpression ex))
            {
                return;
            }
            SuspendLayout();
            Controls.Clear();
            // Clearing also removed the Add panel, so it is added back before the rows are
            // rebuilt.
            Controls.Add(m_pnlAdd);//LAYOUT workaround
            try
            {
                foreach (FilterExpression exSub in ex.SubExpressions)
                {
                    SetDataSource(exSub);
                }
            } finally
            {
                ResumeLayout();
            }
        }


        private void btnAdd_Click(object sender, EventArgs e)
        {
            SetDataSource(null);
        }

        /// <param name="ex"></param>
        private void SetDataSource(FilterExpression ex)
        {
            SuspendLayout();
            try
            {
                PropertyExpressionFilterEditor ctl = new PropertyExpressionFilterEditor
                {
                    PromptAvailable = ShowAskAtRuntime,
                    ComboItemProvider = m_ComboItemProvider
                    ,TargetType = typeof(Review)
                };
                ctl.DeleteRowButton.Visible = true;
                ctl.RowDeleted += Ctl_OnDelete;
                ctl.Dock = DockStyle.Top;
                // A null expression gives a new empty PropertyExpression, which is how the
                // constructor and the Add button create blank rows.
                ctl.DataSource = ex ?? new PropertyExpression();
                Controls.Add(ctl);
                ctl.BringToFront();
                // Bringing the panel to the front after each new row keeps it ahead of every row
                // in the z-order, which fixes where it docks among the top-docked rows.
                m_pnlAdd.BringToFront();
            } finally
            {
                ResumeLayout();
            }
        }

        private void Ctl_OnDelete(object sender, EventArgs e)
        {
            // The removed row drops out of the next DataSource read, since UpdateDataSource
            // collects only rows still in Controls.
            Controls.Remove(sender as PropertyExpressionFilterEditor);
        }

        private class ReviewPropertyProvider : TypeDescriptorBase
        {
            /// <summary>
            /// The argument is ignored; LocalTimeGenerated and UTCTimeGenerated of Review are
            /// always returned, in that order.
            /// </summary>
            public IEnumerable<PropertyDescriptor> GetProperties(Type t)
            {
                DBObjectTypeInfo info = DBObjectTypeInfo.Get(typeof(Review));
 #pragma warning disable IDE0007
                PropertyDescriptor localTimeGenerated = info.GetPropertyDescriptor("LocalTimeGenerated");
                yield return localTimeGenerated;

                PropertyDescriptor UTCTimeGenerated = info.GetPropertyDescriptor("UTCTimeGenerated");
                yield return UTCTimeGenerated;
#pragma warning restore IDE0007 // Use implicit type
            }

            public Type ComponentType
            {
                get { return typeof(Review); }
            }
        }
    }
}
