/*
 * Hosts a filter editor in an OK/Cancel dialog. The constructor gives the editor its combo item
 * source, and DataSource passes the editor a copy of an expression, then reads back whatever the
 * editor currently holds.
 */
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    using DevExpress.XtraEditors;

    public partial class ConditionEditorForm 
        : XtraForm
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ConditionEditorForm"/> class.
        /// </summary>
        public ConditionEditorForm(
            TypeDescriptorBase comboItemProvider)
        {
            InitializeComponent();

            // The editor is created inside InitializeComponent, so this assignment must come after
            // that call.
            propertyExpressionFilterEditor.ComboItemProvider = comboItemProvider;
        }

        private FilterExpression propertyExpression;

        public FilterExpression DataSource
        {
            get
            {
                return this.propertyExpressionFilterEditor.DataSource;
            }

            set
            {
                this.propertyExpression = null;

                if (value != null)
                {
                    // The editor works on the object returned by DeepCopy.Copy, not on the
                    // caller's instance.
                    this.propertyExpression = DeepCopy.Copy(value);
                }
                
                UpdateEditorDataSource();
            }
        }

        public void UpdateEditorDataSource()
        {
            // A null DataSource gives the editor a new empty PropertyExpression to start from.
            if (this.propertyExpression == null)
            {
                this.propertyExpression = new PropertyExpression();
            }

            this.propertyExpressionFilterEditor.DataSource = this.propertyExpression as PropertyExpression;
        }
    }
}
