using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>Edits the value a ConstantValue transform puts in the property for every row.</summary>
    public class ConstantValueTransformControl : XtraUserControl, IDataSourceEditor
    {
        readonly TextEdit m_editValue = new TextEdit { Dock = DockStyle.Top };
        CSVImportTransform m_transform;

        public ConstantValueTransformControl(PropertyDescriptor property)
        {
            Controls.Add(m_editValue);
            Controls.Add(new LabelControl { Dock = DockStyle.Top, Text = TS.TranslateFS("Value of '{0}':", property?.DisplayName) });
            m_editValue.EditValueChanged += (s, e) => { if (m_transform != null) m_transform.Value = m_editValue.Text; };
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_transform; }
            set
            {
                m_transform = null;
                m_editValue.Text = (value as CSVImportTransform)?.Value ?? "";
                m_transform = value as CSVImportTransform;
            }
        }
    }
}
