/*
 * Edits CSV import settings and exposes them to the host as one serialized string through
 * DataSource. Setting DataSource deserializes into m_importCSVSettings, binds it, and
 * UpdateControlVisibility hands that same object to the parser, field-mapping and synchronization
 * child controls. Reading DataSource first copies the parser preview into FileSnippet, then
 * serializes. Most UI events re-run UpdateControlVisibility so every child keeps working on the
 * one shared settings instance.
 */
using System;
using System.ComponentModel;
using System.Linq; 
using System.Windows.Forms; 
using IXLAVO.Integriti.Common.ImportExport;
namespace App.Schematics
{
	public partial class CsvImportConfigurationControl : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor
	{
		private string m_dataSource;
		private CSVImportSettings m_importCSVSettings;
		public CsvImportConfigurationControl()
		{
			InitializeComponent();
			m_importCSVSettings = new CSVImportSettings();
		}

		/// <summary>
		///     The data to work with
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [IXLAVO.Util.Translation.IRCategory("Data")]
        [Bindable(true)]
		public object DataSource
		{
			get
			{
				UpdateImportCSVSettings();
				m_dataSource = IXLAVO.Util.SerializeHelper.SerializeItem(m_importCSVSettings);
				return m_dataSource;
			}
			set
			{
				// A null value is ignored, so the current settings stay in place.
				if (value != null)
				{
					m_dataSource = value as string;
					InitialiseCSVSettings();
				}
			}
		}
		private void InitialiseCSVSettings()
		{ 
			// A null deserialization result is replaced by default settings, so later code never
			// dereferences null.
			m_importCSVSettings = IXLAVO.Util.SerializeHelper.DeserializeItem<CSVImportSettings>(m_dataSource) ?? new CSVImportSettings();
			importCSVSettingsBindingSource.DataSource = m_importCSVSettings;
			UpdateControlVisibility();
		}
		private void UpdateControlVisibility()
		{
			var fileExists = System.IO.File.Exists(m_importCSVSettings.FilePath);
			// The memo appears only for a non-blank path with no file behind it: a missing "a.csv"
			// shows it, an empty path or an existing file hides it.
			memoFileSnippet.Visible = !string.IsNullOrWhiteSpace(m_importCSVSettings.FilePath) && !fileExists;
			m_csvConfig.Settings = m_importCSVSettings;
			UpdateImportCSVSettings();
			m_fieldMappings.ImportSettings = m_importCSVSettings;
			// Column names are read from m_csvConfig only after it has been handed the current
			// settings.
			m_fieldMappings.ColumnNames = m_csvConfig.ColumnNames;
			m_synchronizationOptions.ImportSettings = m_importCSVSettings;
			importCSVSettingsBindingSource.ResetBindings(false); 
		}
		private void UpdateImportCSVSettings()
		{
			var fileSnippet = m_csvConfig.GetPreviewText();
			// A null preview keeps the existing FileSnippet, such as text typed into the memo.
			if (fileSnippet != null)
			{
				m_importCSVSettings.FileSnippet = fileSnippet;
			}
		}

		private void OnBrowse(object sender, EventArgs e)
		{
			using( var dialog = EntityTransfer.CreateCsvDialog<OpenFileDialog>("") )
			{
				if( DialogResult.OK != dialog.ShowDialog() )
				{
					// Cancelling leaves FilePath unchanged.
					return;
				}
				m_importCSVSettings.FilePath = dialog.FileName;
			}
			importCSVSettingsBindingSource.ResetBindings(false);
			UpdateControlVisibility();
		}

		private void OnFileNamePathUpdated(object sender, EventArgs e)
		{
			m_importCSVSettings.FilePath = textEditFileName.Text;
			// The prompt appears only when no password is stored and the file reports itself
			// encrypted.
			if (string.IsNullOrEmpty(m_importCSVSettings.Password) && m_csvConfig.IsEncryptedFile())
				m_csvConfig.PromptForPassword();
			UpdateControlVisibility();
		}

		private void KeyColumnUpdated(object sender, EventArgs e)
		{
			// A mapping change refreshes only the synchronization options, without the full
			// UpdateControlVisibility pass.
			m_synchronizationOptions.ImportSettings = m_importCSVSettings;
		}

		private void OnCsvConfigSettingsChanged(object sender, EventArgs e)
		{
			UpdateControlVisibility();
		}

		private void OnMemoFileSnippetEditValueChanged(object sender, EventArgs e)
		{
			m_importCSVSettings.FileSnippet = memoFileSnippet.Text;
			UpdateControlVisibility();
		}
	}
}
