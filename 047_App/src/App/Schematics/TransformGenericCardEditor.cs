/*
 * Edits a CSVTransformGenericCard's SignificantBits with a spin edit bound on validation, and
 * Automatic/Manual radio buttons show whether that value is zero. Assigning DataSource rebinds
 * only for a CSVTransformGenericCard; any other value is stored but leaves the binding unchanged.
 */
using DevExpress.Utils;
using IXLAVO.Integriti.Common.ImportExport;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class TransformGenericCardEditor : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor
    {
        /// <summary>
        /// The data source.
        /// </summary>
        private object m_dataSource;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public TransformGenericCardEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets and sets the data source.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; SetDataSource(); }
        }

        private void SetDataSource()
        {
            if (m_dataSource is CSVTransformGenericCard)
            {
                CSVTransformGenericCard Settings = (m_dataSource as CSVTransformGenericCard);
                bindingSource1.DataSource = Settings;
            }
        }

        private void bitLengthSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            // A value of zero selects Automatic, and any other value selects Manual.
            radAutomatic.Checked = bitLengthSpinEdit.Value == 0;
            radManual.Checked = !radAutomatic.Checked;
        }

        /// <summary>
        /// This handler is wired to radManual.CheckedChanged. Choosing Automatic unchecks Manual,
        /// which triggers it and resets the bits to 0. That reset in turn re-runs
        /// bitLengthSpinEdit_EditValueChanged.
        /// </summary>
        private void radAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            if (radAutomatic.Checked)
            {
                bitLengthSpinEdit.EditValue = 0;
            }
            else
            {
                bitLengthSpinEdit.Enabled = true;
            }
        }
    }
}
