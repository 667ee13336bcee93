/*
 * Shows a dialog that edits a private clone of a format object in a searchable property grid.
 * Setting DataSource clones the value and binds the clone to the grid. The grid's
 * CustomRepositoryEditor event then swaps in shared editors for colour, bitmap and format-string
 * rows and a fresh combo box for AnimationMode. RowVisible hides animation rows while the mode is
 * Disabled. Picking an image also writes SVG markup onto the clone when it implements
 * IFormatSettings. Format strings are shown against ItemProvider's current item when a provider is
 * set, and as bare tokens when it is not.
 */
namespace App.Schematics
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
    using IXLAVO.Integriti.Client.UI.RepositoryItems;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.UI;
    using static IXLAVO.UI.ctlIRSearchablePropertyGrid;
    using IXLAVO.Util;
    using IXLAVO.Util.FormatString;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public class FormatDataDialog : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The three editors below are built once in InitRepositoryItems and handed to every
        /// matching grid row, so one handler set serves all rows of a kind.
        /// </summary>
        private RepositoryItemColorEdit m_Repository_Color;
        private RepositoryItemIRImageButtonEdit m_Repository_Image;
        private RepositoryItemButtonEdit m_Repository_FormatString;
        /// <summary>
        /// Supplies the item that format strings are rendered against; while it is null,
        /// format-string rows fall back to token-only display.
        /// </summary>
        private TypeDescriptorBase m_ItemProvider;
        private bool m_Cancelled;
        /// <summary>
        /// Holds the clone being edited, never the object the caller assigned, so grid edits reach
        /// the caller only through the DataSource getter.
        /// </summary>
        private FormatBase m_DataSource;
        private IContainer components;
        private PanelControl panelControl1;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        private SearchablePropertyGrid ctlSearchablePropertyGrid1;

        public FormatDataDialog()
        {
            this.InitializeComponent();

            // Cancelled is set to true here; OK and Cancel report through DialogResult, and this
            // class does not assign Cancelled again.
            this.Cancelled = true;

            // The shared editors are built here, before any DataSource can be assigned, so they
            // already exist when the grid requests row editors.
            this.InitRepositoryItems();
        }

        public TypeDescriptorBase ItemProvider { get => m_ItemProvider; set => m_ItemProvider = value; }

        private void InitRepositoryItems()
        {
            // AllowNullInput together with the extra Delete button lets a colour be cleared to
            // null; OnButtonPressed performs the clearing.
            this.m_Repository_Color = new RepositoryItemColorPickEdit();
            this.m_Repository_Color.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            this.m_Repository_Color.ButtonPressed += this.OnButtonPressed;
            this.m_Repository_Color.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;

            // The buttons are told apart by their Tag strings, which OnButtonPressed_IR compares,
            // because the captions are translated and vary.
            EditorButton changeButton = new EditorButton(ButtonPredefines.Glyph, TS.Translate("Change"), -1, true, true, false, ImageLocation.MiddleCenter, null)
            {
                Tag = "Change"
            };
            EditorButton clearButton = new EditorButton(ButtonPredefines.Glyph, TS.Translate("Clear"), -1, true, true, false, ImageLocation.MiddleCenter, null)
            {
                Tag = "Clear"
            };

            this.m_Repository_Image = new RepositoryItemIRImageButtonEdit();
            this.m_Repository_Image.ButtonPressed += this.OnButtonPressed_IR;
            this.m_Repository_Image.Buttons.Add(changeButton);
            this.m_Repository_Image.Buttons.Add(clearButton);

            // With the text editor hidden, the value changes only through the buttons: an Ellipsis
            // press opens the format-string editor and Delete clears the value.
            this.m_Repository_FormatString = new RepositoryItemButtonEdit() { TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor };
            this.m_Repository_FormatString.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            this.m_Repository_FormatString.ButtonPressed += this.OnButtonPressed_FormatString;
            // This handler stays attached for good; OnCustomRepositoryEditor adds a second,
            // token-only handler when no ItemProvider is set.
            this.m_Repository_FormatString.CustomDisplayText += this.OnFormatStringControl_CustomDisplayText;
        }

        private void OnButtonPressed_FormatString(object sender, ButtonPressedEventArgs e)
        {
            BaseEdit baseControl = (BaseEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                // The edited string is opened together with the provider's current item, and
                // whatever the editor returns replaces the row value.
                baseControl.EditValue = FormatStringEditorForm.EditFormatString(baseControl.EditValue as string, this.ItemProvider.GetItem(this.ItemProvider.CurrentItemType));
            }
            else if (e.Button.Kind == ButtonPredefines.Delete)
            {
                baseControl.EditValue = null;
            }
        }

        private void OnFormatStringControl_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (this.m_ItemProvider != null)
            {
                // Only values starting with "<" are rendered through the converter; any other
                // text, such as "Title", is displayed unchanged.
                if (!string.IsNullOrWhiteSpace(e?.Value?.ToString()) && e.Value.ToString().StartsWith("<"))
                {
                    e.DisplayText = new FormatStringConverter(this.m_ItemProvider.GetItem(this.m_ItemProvider.CurrentItemType), e.Value.ToString()).GetValue();
                }
            }
        }

        private void OnButtonPressed_IR(object sender, ButtonPressedEventArgs e)
        {
            BaseEdit baseControl = (BaseEdit)sender;

            // NullSafeEquals compares the Tag, so a button with no Tag matches neither branch and
            // does nothing.
            if (IXLAVO.Util.Misc.NullSafeEquals(e.Button.Tag, "Change"))
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Filter = TS.Translate("Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg;*.svg|Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|PNG Files (*.png)|*.png|SVG Files (*.svg)|*.svg"),
                    Title = TS.Translate("Select an Image")
                };
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        string filePath = openFileDialog.FileName;
                        string ext = Path.GetExtension(filePath);
                        string svgXML = "";

                        Bitmap bmp = null;

                        // For SVG, the loader returns both markup and a rendered bitmap; if either
                        // is missing, bmp stays null and the row is cleared.
                        if (string.Equals(ext, ".svg", StringComparison.OrdinalIgnoreCase))
                        {
                            var result = IXLAVO.Integriti.VectorGraphics.frmSvgLoader.LoadFile(filePath);
                            if (!string.IsNullOrEmpty(result.Item1) && result.Item2 != null)
                            {
                                svgXML = result.Item1;
                                bmp = result.Item2;
                            }
                        }
                        else
                        {
                            // For a raster file, svgXML keeps its empty initial value, so any SVG
                            // markup from an earlier pick is overwritten below.
                            bmp = new Bitmap(openFileDialog.FileName);
                        }

                        if (this.m_DataSource != null)
                        {
                            if (this.m_DataSource is IFormatSettings formatSettings)
                            {
                                // The markup goes onto the clone itself, alongside the bitmap that
                                // the grid row holds.
                                formatSettings.SvgXML = svgXML;
                            }
                        }

                        baseControl.EditValue = bmp;
                    }
                    catch (Exception ex)
                    {
                        // Any load failure only shows the message; the row value and the SVG
                        // markup keep their previous state.
                        MessageBox.Show(string.Format(TS.Translate("Error occured when loading the selected image\n\n{0}"), ex.Message));
                    }
                }
                // The file dialog is disposed whether or not a file was chosen or loaded
                // successfully.
                openFileDialog.Dispose();
                openFileDialog = null;
            }
            else if (IXLAVO.Util.Misc.NullSafeEquals(e.Button.Tag, "Clear"))
            {
                // Clear empties both the bitmap and the stored SVG markup, so the two stay
                // consistent.
                baseControl.EditValue = null;

                if (this.m_DataSource != null)
                {
                    if (this.m_DataSource is IFormatSettings formatSettings)
                    {
                        formatSettings.SvgXML = "";
                    }
                }
            }
        }

        private void OnButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            BaseEdit baseControl = (BaseEdit)sender;

            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                baseControl.EditValue = null;
            }
        }

        public bool Cancelled
        {
            get { return m_Cancelled; }
            set { m_Cancelled = value; }
        }

        public FormatBase DataSource
        {
            get
            {
                return m_DataSource;
            }
            set
            {
                // Cloning isolates the caller's object from edits, while null passes through
                // unchanged; the grid is rebound every time this is set.
                m_DataSource = value != null ? (FormatBase)value.Clone() : value;
                this.loadAttributes();
            }
        }

        private void loadAttributes()
        {
            this.ctlSearchablePropertyGrid1.SelectedObject = this.m_DataSource;
        }

        #region CreateRepositoryEditor

        private void OnCustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            // A new combo box is built on each request, listing every AnimationModes value under
            // its description text.
            if ("AnimationMode".Equals(e.RowProperties.FieldName))
            {
                RepositoryItemImageComboBox repositoryItemComboBox = new RepositoryItemImageComboBox();

                foreach (AnimationModes animationMode in Enum.GetValues(typeof(AnimationModes)))
                {
                    repositoryItemComboBox.Items.Add(new ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(animationMode), animationMode));
                }

                e.RepositoryItem = repositoryItemComboBox;
                // Closing the editor as soon as a mode is picked ends the in-place edit without
                // the user leaving the row.
                repositoryItemComboBox.SelectedValueChanged += this.OnAnimationModeChanged;

                e.Handled = true;
                // Returning early means an AnimationMode row never reaches the format-string check
                // below.
                return;
            }
            else if (typeof(Color?).IsAssignableFrom(e.RowProperties.RowType))
            {
                e.RepositoryItem = this.m_Repository_Color;
                e.Handled = true;
            }
            else if (typeof(Bitmap).IsAssignableFrom(e.RowProperties.RowType))
            {
                e.RepositoryItem = this.m_Repository_Image;
                e.Handled = true;
            }

            // Colour and bitmap rows fall through to this point, so a FormatStringAttribute on a
            // property overrides the editor chosen above.
            PropertyDescriptor propertyDescriptor = ctlSearchablePropertyGrid1.GetPropertyDescriptor(e.RowProperties.Row);

            if (propertyDescriptor == null)
            {
                return;
            }

            if (propertyDescriptor.Attributes.OfType<FormatStringAttribute>().Any())
            {
                // Removing before re-adding keeps at most one token-only handler, however many
                // rows ask for this editor; with a provider set, only the item-based handler
                // remains.
                m_Repository_FormatString.CustomDisplayText -= this.OnFormatStringEdit_CustomDisplayText;
                if (this.m_ItemProvider == null)
                {
                    m_Repository_FormatString.CustomDisplayText += this.OnFormatStringEdit_CustomDisplayText;
                }
                e.RepositoryItem = this.m_Repository_FormatString;
                e.Handled = true;
            }
        }

        private void OnFormatStringEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && !string.IsNullOrWhiteSpace(e.Value?.ToString()))
            {
                // There is no item here, so the text is converted with a null source and its
                // tokens are left as text (without their braces).
                e.DisplayText = new FormatStringConverter((object)null, e.Value?.ToString()).GetValue(
                    LeaveToken: true);
            }
        }

        /// <summary>
        /// Raised by the AnimationMode combo box built in OnCustomRepositoryEditor.
        /// </summary>
        private void OnAnimationModeChanged(object sender, EventArgs e)
        {
            ctlSearchablePropertyGrid1.CloseEditor();
        }

        private void OnRowVisible(object sender, RowVisibleEventArgs e)
        {
            // Without a data source every row keeps the grid's default visibility.
            if (this.m_DataSource == null)
                return;

            if (this.m_DataSource is ImageFormat imageFormat)
            {
                string fieldName = e.Property.Name;

                if (
                    "AnimationTransitionMode".Equals(fieldName) ||

                    "BackgroundAnimationShape".Equals(fieldName) ||
                    "AnimationDuration1".Equals(fieldName) ||
                    "AnimationDuration2".Equals(fieldName) ||
                    "AnimationOpacity1".Equals(fieldName) ||
                    "AnimationOpacity2".Equals(fieldName) ||
                    "AnimationFillColor1".Equals(fieldName) ||
                    "AnimationFillColor2".Equals(fieldName) ||
                    "AnimationSize1".Equals(fieldName) ||
                    "AnimationSize2".Equals(fieldName))
                {
                    // For example, with AnimationMode Disabled these rows are hidden; with any other
                    // mode they are shown.
                    e.Visible = imageFormat.AnimationMode != AnimationModes.Disabled;
                    e.Handled = true;
                }
            }

            // Each format type has its own list: shapes add stroke colour and width, and labels
            // use text opacity and colour instead of fill.
            if (this.m_DataSource is ShapeFormat shapeFormat)
            {
                string fieldName = e.Property.Name;

                if (
                    "AnimationTransitionMode".Equals(fieldName) ||
                    "AnimationDuration1".Equals(fieldName) ||
                    "AnimationOpacity1".Equals(fieldName) ||
                    "AnimationFillColor1".Equals(fieldName) ||
                    "AnimationStrokeColor1".Equals(fieldName) ||
                    "AnimationStrokeWidth1".Equals(fieldName) ||
                    "AnimationDuration2".Equals(fieldName) ||
                    "AnimationOpacity2".Equals(fieldName) ||
                    "AnimationFillColor2".Equals(fieldName) ||
                    "AnimationStrokeColor2".Equals(fieldName) ||
                    "AnimationStrokeWidth2".Equals(fieldName))
                {
                    // As for images, these rows show only while the mode is not Disabled; rows
                    // outside the list are left unhandled and keep the default.
                    e.Visible = shapeFormat.AnimationMode != AnimationModes.Disabled;
                    e.Handled = true;
                }
            }

            if (this.m_DataSource is LabelFormat labelFormat)
            {
                string fieldName = e.Property.Name;

                if (
                    "AnimationTransitionMode".Equals(fieldName) ||
                    "AnimationDuration1".Equals(fieldName) ||
                    "AnimationTextOpacity1".Equals(fieldName) ||
                    "AnimationTextColor1".Equals(fieldName) ||
                    "AnimationSize1".Equals(fieldName) ||
                    "AnimationDuration2".Equals(fieldName) ||
                    "AnimationTextOpacity2".Equals(fieldName) ||
                    "AnimationTextColor2".Equals(fieldName) ||
                    "AnimationSize2".Equals(fieldName))
                {
                    // Label animation rows follow the same rule, driven by the label's own
                    // AnimationMode.
                    e.Visible = labelFormat.AnimationMode != AnimationModes.Disabled;
                    e.Handled = true;
                }
            }
        }

        #endregion CreateRepositoryEditor

        /// <summary>
        /// Disposes the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a bottom panel holds OK and Cancel, which carry DialogResult values
        /// and act as the Accept and Cancel buttons, so Enter and Escape close the dialog. The grid
        /// fills the rest, and its RowVisible and CustomRepositoryEditor events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatDataDialog));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.ctlSearchablePropertyGrid1 = new SearchablePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnOk);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 376);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(455, 48);
            this.panelControl1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.Location = new System.Drawing.Point(287, 13);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = TS.Translate("OK");
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(368, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = TS.Translate("Cancel");
            // 
            // ctlSearchablePropertyGrid1
            // 
            this.ctlSearchablePropertyGrid1.DisplayMode = PropertyGridDisplayMode.WinFormsPropertyGrid;
            this.ctlSearchablePropertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlSearchablePropertyGrid1.EnableContextMenu = false;
            this.ctlSearchablePropertyGrid1.HighLighting = null;
            this.ctlSearchablePropertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.ctlSearchablePropertyGrid1.MultiSelectEditMode = false;
            this.ctlSearchablePropertyGrid1.Name = "ctlSearchablePropertyGrid1";
            this.ctlSearchablePropertyGrid1.SelectedObject = null;
            this.ctlSearchablePropertyGrid1.SelectedObjects = new object[0];
            this.ctlSearchablePropertyGrid1.ShowRootCategories = true;
            this.ctlSearchablePropertyGrid1.Size = new System.Drawing.Size(455, 376);
            this.ctlSearchablePropertyGrid1.TabIndex = 1;
            this.ctlSearchablePropertyGrid1.RowVisible += this.OnRowVisible;
            this.ctlSearchablePropertyGrid1.CustomRepositoryEditor += this.OnCustomRepositoryEditor;
            // 
            // FormatDataDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(455, 424);
            this.Controls.Add(this.ctlSearchablePropertyGrid1);
            this.Controls.Add(this.panelControl1);
            this.Name = "frmEditPresenterFormatData";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Format Data");
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
