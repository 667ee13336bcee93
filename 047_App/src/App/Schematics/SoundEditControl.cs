/*
 * A WinForms editor control for one MediaFileData record. A single BindingSource and a property
 * grid both point at that record, and RefreshView reloads them. The choose, play and stop buttons
 * read and change the same record and share one NoisePlayer. GetMarginOptions runs a duplicate
 * check before it copies the typed name into the record. The layout methods pass through to the
 * layout control, and those that change the layout refresh the grid rows afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using IXLAVO.UI;
using DevExpress.XtraEditors;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client.UI.RepositoryItems;

namespace App.Schematics
{
	public class SoundEditControl : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
	{
		/// <summary>
		/// Holds the record every handler works on. It is null until a MediaFileData is assigned
		/// through DataSource.
		/// </summary>
		MediaFileData m_mediaFileData = null;
		LayoutBinder m_propertyDataHelper;
		IControlHighlighter m_highLighteManager;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.BindingSource bindingSource;
		private IRDataLayoutControl m_layout;
		private DevExpress.XtraEditors.MemoEdit m_editNotes;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.SplitterItem splitterItem1;
		private DevExpress.XtraEditors.TextEdit m_editName;
		private IRHyperlinkEdit m_editActor;
		private DevExpress.XtraEditors.DateEdit m_editDateModified;
		private DevExpress.XtraEditors.DateEdit m_editDateCreated;
		private IRHyperlinkEdit SiteIRHyperlinkEdit;
		protected SearchablePropertyGrid propertyGrid;
		private DevExpress.XtraLayout.LayoutControlItem layoutName;
		private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
		private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
		private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
		private DevExpress.XtraLayout.LayoutControlItem layoutActor;
		private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
		private DevExpress.XtraLayout.LayoutControlItem layoutProperties;
		private DevExpress.XtraEditors.SimpleButton btnChooseSoundFile;
		private DevExpress.XtraEditors.SimpleButton btnPlay;
		private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
		private DevExpress.XtraEditors.SimpleButton btnStop;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		/// <summary>
		/// One player per control, so Stop can act on playback that Play started.
		/// </summary>
		NoisePlayer m_player = new NoisePlayer();

		#region Construction

		public SoundEditControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Built after InitializeComponent because it needs the layout, grid and binding source
			// that method creates.
			m_propertyDataHelper = new LayoutBinder(m_layout, propertyGrid, bindingSource);

			m_layout.ShowCustomization += new EventHandler(m_layout_ShowCustomization);
		}

		public IControlHighlighter HighLighting
		{
			get => m_highLighteManager;
			set => m_highLighteManager = value;
		}

		#endregion Construction

		#region Data Source

		public object DataSource
		{
			get => m_mediaFileData;
			set
			{
				// The `as` cast turns any other type into null, and the view is then rebound to
				// null.
				m_mediaFileData = value as MediaFileData;

				RefreshView();
			}
		}

		public void RefreshBindings()
		{
			bindingSource.ResetBindings(false);
		}

		/// <summary>
		/// Highlighting is applied before rebinding, and both the binding source and the grid are
		/// pointed at the same record. ResetBindings(false) rereads the values without treating the
		/// property schema as changed.
		/// </summary>
		protected virtual void RefreshView()
		{
			if (HighLighting != null)
			{
				HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
				propertyGrid.HighLighting = HighLighting;
			}

			bindingSource.DataSource = m_mediaFileData;
			propertyGrid.SelectedObject = m_mediaFileData;
			propertyGrid.Redraw();

			bindingSource.ResetBindings(false);
		}

		#endregion Data Source

		#region Notify Layout Modifications to Parent container.

		public event EventHandler CustomizationShown;

		void m_layout_ShowCustomization(object sender, EventArgs e)
		{
			// The sender passed on is the layout's customization form, not the layout control
			// itself.
			if (CustomizationShown != null)
				CustomizationShown(((DevExpress.XtraLayout.LayoutControl)sender).CustomizationForm, new EventArgs());
		}

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			m_layout.SetDefaultLayout();

			base.OnLoad(e);
			// With no record assigned there is nothing to reread, so the reset is skipped.
			if (m_mediaFileData == null)
				return;

			bindingSource.ResetBindings(false);
		}

		#region Layout

		public DevExpress.XtraLayout.LayoutControl LayoutControl
		{
			get { return m_layout; }
		}

		public void RestoreDefaultLayout2()
		{
			m_layout.RestoreDefaultLayout();
		}

		public string SaveLayout()
		{
			return m_layout.SaveLayoutToString();
		}

		public void LoadLayout(string saved)
		{
			m_layout.RestoreLayoutFromString(saved);
			propertyGrid.RefreshRows();
		}

		public void SetCustomizationAllowed(bool enable)
		{
			m_layout.AllowCustomization = enable;
		}

		public void ToggleCustomizationForm()
		{
			// Shows the form when customization mode is off and hides it when it is on. The grid
			// rows are refreshed on either path.
			if (!((DevExpress.XtraLayout.ILayoutControl)m_layout).EnableCustomizationMode)
				m_layout.ShowCustomizationForm();
			else
				m_layout.HideCustomizationForm();

			propertyGrid.RefreshRows();
		}

		#endregion

		public void RefreshNested()
		{
		}

		public ValidationOutcome GetLayoutOptions()
		{
			return ValidationOutcome.Clean;
		}

		public SaveResult GetMarginOptions()
		{
			// A missing or zero-size record returns Saved at once, and the name is not copied.
			if (m_mediaFileData == null || m_mediaFileData.FileSize == 0)
				return SaveResult.Saved;

			// Loads every MediaFileData and takes the first one with the same original file name.
			// It only counts as a duplicate when this record is new and the sizes match. For
			// example, a new door.wav of 4000 bytes against a stored door.wav of 4000 bytes
			// prompts the user, but against one of 3999 bytes it does not.
			var duplicateExistsFile = ClientContext.ClientSession.DataServices.ListAll<MediaFileData>().Where(f => f.OriginalFileName == m_mediaFileData.OriginalFileName).FirstOrDefault();
			if (m_mediaFileData.IsNew() && duplicateExistsFile != null &&
				duplicateExistsFile.FileSize == m_mediaFileData.FileSize)
			{
				DialogResult dr = MessageBox.Show(TS.TranslateFS("The chosen file already exists in Integriti database.\r\n") +
					TS.Translate("Do you want to save another copy of it?"),
					TS.Translate("Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);

				if (dr == DialogResult.No)
					return SaveResult.Saved;
			}

			// Copied explicitly from the text box before Completed is returned.
			m_mediaFileData.Name = m_editName.Text;

			propertyGrid.RefreshRows();

			return SaveResult.Completed;
		}
		
		public SaveResult GetPaddingOptions()
		{
			return SaveResult.Completed;
		}

		private void UpdateSummaryInfo()
		{
			m_editName.Text = m_mediaFileData.Name;
			
			m_editDateCreated.Text = TS.Translate(m_mediaFileData.CreationDate.ToShortDateString());
			m_editDateModified.Text = TS.Translate(m_mediaFileData.ModifiedDate.ToShortDateString());
		}

		private void BtnChooseSoundFile_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlgOpenFile = new OpenFileDialog())
			{
				
				dlgOpenFile.Filter = "WAV File (*.wav)|*.wav|All Files (*.*)|*.*";
				// Cancelling the dialog leaves the record unchanged. On OK the original name is
				// stored without its directory, and the whole file is read into FileData.
				if (DialogResult.OK == dlgOpenFile.ShowDialog())
				{
					//IC-10393 Update name if not user defined
					var oldFileName = Path.GetFileNameWithoutExtension(m_mediaFileData.OriginalFileName);
					// Save used OriginalFileName
					m_mediaFileData.OriginalFileName = Path.GetFileName(dlgOpenFile.FileName);
					// Get file data
					m_mediaFileData.FileData = File.ReadAllBytes(dlgOpenFile.FileName);
					// Renames only if the name is empty or still matches the previous file's base
					// name. A name of "alarm" from alarm.wav becomes "bell" when bell.wav is
					// chosen, but a typed "Front door" is kept.
					if (string.IsNullOrEmpty(m_mediaFileData.Name) || oldFileName == m_mediaFileData.Name)
					{
						m_mediaFileData.Name = Path.GetFileNameWithoutExtension(dlgOpenFile.FileName);
					}
					
					// Rebinds so the editors and grid show the new name and file data.
					RefreshView();
				}
			}

		}

		private void BtnPlay_Click(object sender, EventArgs e)
		{
			if (m_mediaFileData == null || m_mediaFileData.FileSize == 0)
			{
				MessageBox.Show(TS.Translate("Please add a sound file first"),
					TS.Translate("Error Playing Sound"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			m_player.PlayMediaAsync(m_mediaFileData); 
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			// Without a record there is nothing to stop.
			if (m_mediaFileData == null)
			{
				return;
			}
			m_player.Stop(); 
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					// The container also owns bindingSource, which was created with it.
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Binds the editors to Name, Notes, CreationDate, ModifiedDate, ModifiedBy and Site, with
		/// the dates and ModifiedBy read-only. The binding source starts typed as IntegritiObject
		/// until RefreshView assigns the record.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
			bindingSource = new System.Windows.Forms.BindingSource(components);
			m_layout = new IRDataLayoutControl();
			m_editActor = new IRHyperlinkEdit();
			m_editDateModified = new DevExpress.XtraEditors.DateEdit();
			m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
			m_editName = new DevExpress.XtraEditors.TextEdit();
			propertyGrid = new SearchablePropertyGrid();
			m_editNotes = new DevExpress.XtraEditors.MemoEdit();
			SiteIRHyperlinkEdit = new IRHyperlinkEdit();
			btnChooseSoundFile = new DevExpress.XtraEditors.SimpleButton();
			btnPlay = new DevExpress.XtraEditors.SimpleButton();
			btnStop = new DevExpress.XtraEditors.SimpleButton();
			Root = new DevExpress.XtraLayout.LayoutControlGroup();
			splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
			layoutName = new DevExpress.XtraLayout.LayoutControlItem();
			layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
			layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
			layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
			layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
			ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
			layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
			simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
			layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)simpleSeparator1).BeginInit();
			((System.ComponentModel.ISupportInitialize)bindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_layout).BeginInit();
			m_layout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)m_editActor.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_editName.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_editNotes.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)SiteIRHyperlinkEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)Root).BeginInit();
			((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutName).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutNotes).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutDateCreated).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutDateModified).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutActor).BeginInit();
			((System.ComponentModel.ISupportInitialize)ItemForSite).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)simpleSeparator2).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
			SuspendLayout();
			// 
			// simpleSeparator1
			// 
			simpleSeparator1.AllowHotTrack = false;
			simpleSeparator1.Location = new Point(394, 520);
			simpleSeparator1.Name = "simpleSeparator1";
			simpleSeparator1.Size = new Size(396, 2);
			// 
			// bindingSource
			// 
			bindingSource.DataSource = typeof(IntegritiObject);
			// 
			// m_layout
			// 
			m_layout.Controls.Add(m_editActor);
			m_layout.Controls.Add(m_editDateModified);
			m_layout.Controls.Add(m_editDateCreated);
			m_layout.Controls.Add(m_editName);
			m_layout.Controls.Add(propertyGrid);
			m_layout.Controls.Add(m_editNotes);
			m_layout.Controls.Add(SiteIRHyperlinkEdit);
			m_layout.Controls.Add(btnChooseSoundFile);
			m_layout.Controls.Add(btnPlay);
			m_layout.Controls.Add(btnStop);
			m_layout.Dock = DockStyle.Fill;
			m_layout.IsPerformingLayoutOperation = false;
			m_layout.Location = new Point(0, 0);
			m_layout.Name = "m_layout";
			m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(865, 139, 499, 479);
			m_layout.Root = Root;
			m_layout.Size = new Size(810, 542);
			m_layout.TabIndex = 0;
			m_layout.Text = TS.Translate("layoutControl1");
			// 
			// m_editActor
			// 
			m_editActor.DataBindings.Add(new Binding("EditValue", bindingSource, "ModifiedBy", true));
			m_editActor.Location = new Point(12, 118);
			m_editActor.Name = "m_editActor";
			m_editActor.Properties.ReadOnly = true;
			m_editActor.Size = new Size(312, 20);
			m_editActor.StyleController = m_layout;
			m_editActor.TabIndex = 14;
			// 
			// m_editDateModified
			// 
			m_editDateModified.DataBindings.Add(new Binding("EditValue", bindingSource, "ModifiedDate", true));
			m_editDateModified.EditValue = null;
			m_editDateModified.Location = new Point(170, 158);
			m_editDateModified.Name = "m_editDateModified";
			m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
			m_editDateModified.Properties.ReadOnly = true;
			m_editDateModified.Size = new Size(154, 20);
			m_editDateModified.StyleController = m_layout;
			m_editDateModified.TabIndex = 13;
			// 
			// m_editDateCreated
			// 
			m_editDateCreated.DataBindings.Add(new Binding("EditValue", bindingSource, "CreationDate", true));
			m_editDateCreated.EditValue = null;
			m_editDateCreated.Location = new Point(12, 158);
			m_editDateCreated.Name = "m_editDateCreated";
			m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
			m_editDateCreated.Properties.ReadOnly = true;
			m_editDateCreated.Size = new Size(154, 20);
			m_editDateCreated.StyleController = m_layout;
			m_editDateCreated.TabIndex = 12;
			// 
			// m_editName
			// 
			m_editName.DataBindings.Add(new Binding("EditValue", bindingSource, "Name", true));
			m_editName.Location = new Point(12, 68);
			m_editName.Name = "m_editName";
			m_editName.Properties.Appearance.Font = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			m_editName.Properties.Appearance.Options.UseFont = true;
			m_editName.Size = new Size(312, 30);
			m_editName.StyleController = m_layout;
			m_editName.TabIndex = 11;
			// 
			// propertyGrid
			// 
			propertyGrid.DisplayMode = ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.All;
			propertyGrid.EnableContextMenu = false;
			propertyGrid.HighLighting = null;
			propertyGrid.Location = new Point(333, 94);
			propertyGrid.MultiSelectEditMode = false;
			propertyGrid.Name = "m_propertyGrid";
			propertyGrid.SelectedObject = null;
			propertyGrid.SelectedObjects = new object[0];
			propertyGrid.ShowRootCategories = true;
			propertyGrid.Size = new Size(465, 434);
			propertyGrid.TabIndex = 9;
			// 
			// m_editNotes
			// 
			m_editNotes.DataBindings.Add(new Binding("EditValue", bindingSource, "Notes", true));
			m_editNotes.Location = new Point(12, 198);
			m_editNotes.Name = "m_editNotes";
			m_editNotes.Size = new Size(312, 332);
			m_editNotes.StyleController = m_layout;
			m_editNotes.TabIndex = 8;
			// 
			// SiteIRHyperlinkEdit
			// 
			SiteIRHyperlinkEdit.DataBindings.Add(new Binding("EditValue", bindingSource, "Site", true));
			SiteIRHyperlinkEdit.Location = new Point(12, 28);
			SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
			SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
			SiteIRHyperlinkEdit.Properties.ReadOnly = false;
			SiteIRHyperlinkEdit.Size = new Size(312, 20);
			SiteIRHyperlinkEdit.StyleController = m_layout;
			SiteIRHyperlinkEdit.TabIndex = 16;
			// 
			// btnChooseSoundFile
			// 
			btnChooseSoundFile.Location = new Point(328, 12);
			btnChooseSoundFile.Name = "btnChooseSoundFile";
			btnChooseSoundFile.Size = new Size(154, 62);
			btnChooseSoundFile.StyleController = m_layout;
			btnChooseSoundFile.TabIndex = 18;
			btnChooseSoundFile.Text = TS.Translate("Choose Sound File");
			btnChooseSoundFile.Click += BtnChooseSoundFile_Click;
			// 
			// btnPlay
			// 
			btnPlay.Location = new Point(486, 12);
			btnPlay.Name = "btnPlay";
			btnPlay.Size = new Size(154, 62);
			btnPlay.StyleController = m_layout;
			btnPlay.TabIndex = 19;
			btnPlay.Text = TS.Translate("Play");
			btnPlay.Click += BtnPlay_Click;
			// 
			// btnStop
			// 
			btnStop.Location = new Point(644, 12);
			btnStop.Name = "btnStop";
			btnStop.Size = new Size(154, 62);
			btnStop.StyleController = m_layout;
			btnStop.TabIndex = 20;
			btnStop.Text = TS.Translate("Stop");
			btnStop.Click += btnStop_Click;
			// 
			// Root
			// 
			Root.CustomizationFormText = TS.Translate("Main Layout Group");
			Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { splitterItem1, layoutName, layoutNotes, layoutDateCreated, layoutDateModified, layoutActor, ItemForSite, layoutProperties, simpleSeparator2, layoutControlItem2, layoutControlItem1, layoutControlItem3 });
			Root.Name = "Root";
			Root.Size = new Size(810, 542);
			Root.Text = TS.Translate("Main Layout Group");
			Root.TextVisible = false;
			// 
			// splitterItem1
			// 
			splitterItem1.AllowHotTrack = true;
			splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
			splitterItem1.Location = new Point(316, 66);
			splitterItem1.Name = "splitterItem1";
			splitterItem1.Size = new Size(5, 456);
			// 
			// layoutName
			// 
			layoutName.Control = m_editName;
			layoutName.CustomizationFormText = TS.Translate("Name");
			layoutName.Location = new Point(0, 40);
			layoutName.Name = "layoutName";
			layoutName.Size = new Size(316, 50);
			layoutName.Text = TS.Translate("Name");
			layoutName.TextLocation = DevExpress.Utils.Locations.Top;
			layoutName.TextSize = new Size(81, 13);
			// 
			// layoutNotes
			// 
			layoutNotes.Control = m_editNotes;
			layoutNotes.CustomizationFormText = TS.Translate("Notes");
			layoutNotes.Location = new Point(0, 170);
			layoutNotes.Name = "layoutNotes";
			layoutNotes.Size = new Size(316, 352);
			layoutNotes.Text = TS.Translate("Notes");
			layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
			layoutNotes.TextSize = new Size(81, 13);
			// 
			// layoutDateCreated
			// 
			layoutDateCreated.Control = m_editDateCreated;
			layoutDateCreated.CustomizationFormText = TS.Translate("Created");
			layoutDateCreated.Location = new Point(0, 130);
			layoutDateCreated.Name = "layoutDateCreated";
			layoutDateCreated.Size = new Size(158, 40);
			layoutDateCreated.Text = TS.Translate("Created");
			layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
			layoutDateCreated.TextSize = new Size(81, 13);
			// 
			// layoutDateModified
			// 
			layoutDateModified.Control = m_editDateModified;
			layoutDateModified.CustomizationFormText = TS.Translate("Modified");
			layoutDateModified.Location = new Point(158, 130);
			layoutDateModified.Name = "layoutDateModified";
			layoutDateModified.Size = new Size(158, 40);
			layoutDateModified.Text = TS.Translate("Modified");
			layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
			layoutDateModified.TextSize = new Size(81, 13);
			// 
			// layoutActor
			// 
			layoutActor.Control = m_editActor;
			layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
			layoutActor.Location = new Point(0, 90);
			layoutActor.Name = "layoutActor";
			layoutActor.Size = new Size(316, 40);
			layoutActor.Text = TS.Translate("Last Changed By");
			layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
			layoutActor.TextSize = new Size(81, 13);
			// 
			// ItemForSite
			// 
			ItemForSite.Control = SiteIRHyperlinkEdit;
			ItemForSite.CustomizationFormText = TS.Translate("Site");
			ItemForSite.Location = new Point(0, 0);
			ItemForSite.Name = "ItemForSite";
			ItemForSite.Size = new Size(316, 40);
			ItemForSite.Text = TS.Translate("Site");
			ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
			ItemForSite.TextSize = new Size(81, 13);
			// 
			// layoutProperties
			// 
			layoutProperties.Control = propertyGrid;
			layoutProperties.CustomizationFormText = TS.Translate("Properties");
			layoutProperties.Location = new Point(321, 66);
			layoutProperties.Name = "layoutProperties";
			layoutProperties.Size = new Size(469, 454);
			layoutProperties.Text = TS.Translate("Properties");
			layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
			layoutProperties.TextSize = new Size(81, 13);
			// 
			// simpleSeparator2
			// 
			simpleSeparator2.AllowHotTrack = false;
			simpleSeparator2.Location = new Point(321, 520);
			simpleSeparator2.Name = "simpleSeparator2";
			simpleSeparator2.Size = new Size(469, 2);
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = btnChooseSoundFile;
			layoutControlItem2.Location = new Point(316, 0);
			layoutControlItem2.MinSize = new Size(101, 26);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new Size(158, 66);
			layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem2.TextSize = new Size(0, 0);
			layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = btnPlay;
			layoutControlItem1.Location = new Point(474, 0);
			layoutControlItem1.MinSize = new Size(66, 26);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new Size(158, 66);
			layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem1.TextSize = new Size(0, 0);
			layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			layoutControlItem3.Control = btnStop;
			layoutControlItem3.Location = new Point(632, 0);
			layoutControlItem3.MinSize = new Size(80, 26);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Size = new Size(158, 66);
			layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem3.TextSize = new Size(0, 0);
			layoutControlItem3.TextVisible = false;
			// 
			// SoundEditControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_layout);
			Name = "EditSound";
			Size = new Size(810, 542);
			((System.ComponentModel.ISupportInitialize)simpleSeparator1).EndInit();
			((System.ComponentModel.ISupportInitialize)bindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)m_layout).EndInit();
			m_layout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)m_editActor.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_editName.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_editNotes.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)SiteIRHyperlinkEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)Root).EndInit();
			((System.ComponentModel.ISupportInitialize)splitterItem1).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutName).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutNotes).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutDateCreated).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutDateModified).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutActor).EndInit();
			((System.ComponentModel.ISupportInitialize)ItemForSite).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)simpleSeparator2).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
			ResumeLayout(false);
		}
		#endregion
	}
}
