using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// A custom UI control for changing delete if transforms.
    /// </summary>
    public partial class TransformDeleteIfEditor : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor
    {
        /// <summary>
        /// The data source.
        /// </summary>
        private object m_dataSource;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public TransformDeleteIfEditor()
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
            // Any other data source type is ignored. The string list editor is given the delete
            // markers list directly as well as through the binding, so it shows the markers of the
            // new source at once.
            if (m_dataSource is CSVTransformDeleteIf)
            {
                ctlEditStringsList1.DataSource = (m_dataSource as CSVTransformDeleteIf).DeleteMarkers;
                bindingSource1.DataSource = m_dataSource;
            }
        }
    }
}
