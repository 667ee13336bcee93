using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App.Schematics
{
    /// <summary>Edits a list of strings, one a line; edits are written back into the list given.</summary>
    public class StringListEditor : XtraUserControl
    {
        readonly MemoEdit m_memo = new MemoEdit { Dock = DockStyle.Fill };
        List<string> m_list;
        bool m_loading;

        public StringListEditor()
        {
            Controls.Add(m_memo);
            m_memo.EditValueChanged += OnTextChanged;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_list; }
            set
            {
                m_list = value as List<string>;
                m_loading = true;
                m_memo.Text = m_list == null ? "" : string.Join(Environment.NewLine, m_list);
                m_loading = false;
            }
        }

        void OnTextChanged(object sender, EventArgs e)
        {
            if (m_loading || m_list == null)
                return;
            m_list.Clear();
            m_list.AddRange(m_memo.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Where(s => s.Length > 0));
        }
    }
}
