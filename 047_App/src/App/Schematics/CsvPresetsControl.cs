using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// First page of the CSV import: start from new settings, or from a preset (CSV import settings
    /// saved as XML) chosen here.
    /// </summary>
    public class CsvPresetsControl : XtraUserControl
    {
        readonly ButtonEdit m_editPresetFile = new ButtonEdit { Dock = DockStyle.Top };

        public CsvPresetsControl()
        {
            Controls.Add(m_editPresetFile);
            Controls.Add(new LabelControl { Dock = DockStyle.Top, Text = TS.Translate("Preset file (leave blank for new settings):") });
            m_editPresetFile.ButtonClick += OnBrowse;
        }

        /// <summary>The preset's settings, or new settings when no preset file is chosen.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CSVImportSettings Settings
        {
            get
            {
                string path = m_editPresetFile.Text;
                if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
                    return new CSVImportSettings();
                return SerializeHelper.DeserializeItem<ImportSettings>(File.ReadAllText(path)) as CSVImportSettings ?? new CSVImportSettings();
            }
        }

        void OnBrowse(object sender, ButtonPressedEventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "XML (*.xml)|*.xml|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    m_editPresetFile.Text = dialog.FileName;
            }
        }
    }
}
