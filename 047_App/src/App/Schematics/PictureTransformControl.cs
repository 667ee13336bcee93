using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>Edits a PictureFile transform: the folder (Value) the file names in the column are found in.</summary>
    public class PictureTransformControl : XtraUserControl, IDataSourceEditor
    {
        readonly ButtonEdit m_editFolder = new ButtonEdit { Dock = DockStyle.Top };
        CSVImportTransform m_transform;

        public PictureTransformControl()
        {
            Controls.Add(m_editFolder);
            Controls.Add(new LabelControl { Dock = DockStyle.Top, Text = TS.Translate("Picture folder:") });
            m_editFolder.EditValueChanged += (s, e) => { if (m_transform != null) m_transform.Value = m_editFolder.Text; };
            m_editFolder.ButtonClick += OnBrowse;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_transform; }
            set
            {
                m_transform = null;
                m_editFolder.Text = (value as CSVImportTransform)?.Value ?? "";
                m_transform = value as CSVImportTransform;
            }
        }

        void OnBrowse(object sender, ButtonPressedEventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = m_editFolder.Text })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    m_editFolder.Text = dialog.SelectedPath;
            }
        }
    }
}
