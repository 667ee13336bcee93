using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ICSharpCode.SharpZipLib.Zip;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// How the CSV file is read (first line as column names) with a preview of its first lines;
    /// ColumnNames are read from the file, or from the stored snippet when the file is not at hand.
    /// </summary>
    public class CsvParserSettingsControl : XtraUserControl
    {
        const int PreviewLines = 20;
        readonly CheckEdit m_chkHeaders = new CheckEdit { Dock = DockStyle.Top };
        readonly MemoEdit m_memoPreview = new MemoEdit { Dock = DockStyle.Fill };
        CSVImportSettings m_settings;

        public event EventHandler SettingsChanged;

        public CsvParserSettingsControl()
        {
            m_chkHeaders.Text = TS.Translate("First line holds the column names");
            m_memoPreview.Properties.ReadOnly = true;
            Controls.Add(m_memoPreview);
            Controls.Add(m_chkHeaders);
            m_chkHeaders.CheckedChanged += (s, e) =>
            {
                if (m_settings == null || m_settings.IncludeHeaders == m_chkHeaders.Checked)
                    return;
                m_settings.IncludeHeaders = m_chkHeaders.Checked;
                SettingsChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CSVImportSettings Settings
        {
            get { return m_settings; }
            set
            {
                m_settings = value;
                if (m_settings == null)
                    return;
                m_chkHeaders.Checked = m_settings.IncludeHeaders;
                m_memoPreview.Text = GetPreviewText() ?? m_settings.FileSnippet ?? "";
            }
        }

        /// <summary>With headers, the names on the first line; without, the column positions.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> ColumnNames
        {
            get
            {
                var names = new List<string>();
                using (TextReader text = OpenText())
                {
                    if (text == null)
                        return names;
                    using (var csv = m_settings.CreateCSVReader(text))
                    {
                        for (int i = 0; i < csv.FieldCount; i++)
                            names.Add(m_settings.IncludeHeaders ? csv.GetName(i) : i.ToString());
                    }
                }
                return names;
            }
        }

        /// <summary>The first lines of the file; null when there is no file to read.</summary>
        public string GetPreviewText()
        {
            if (m_settings == null || !File.Exists(m_settings.FilePath) || IsEncryptedFile())
                return null;
            return string.Join(Environment.NewLine, File.ReadLines(m_settings.FilePath).Take(PreviewLines));
        }

        /// <summary>True when the file is a zip archive holding an encrypted entry.</summary>
        public bool IsEncryptedFile()
        {
            if (m_settings == null || !File.Exists(m_settings.FilePath))
                return false;
            try
            {
                using (var zip = new ZipFile(m_settings.FilePath))
                    return zip.Cast<ZipEntry>().Any(entry => entry.IsCrypted);
            }
            catch (ZipException)
            {
                return false;
            }
        }

        public void PromptForPassword()
        {
            string password = XtraInputBox.Show(this, TS.Translate("The file is encrypted. Enter its password:"), TS.Translate("Password"), "");
            if (password != null)
            {
                m_settings.Password = password;
                SettingsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        TextReader OpenText()
        {
            string preview = GetPreviewText() ?? m_settings?.FileSnippet;
            return preview == null ? null : new StringReader(preview);
        }
    }
}
