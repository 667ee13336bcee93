/*
 * A DevExpress user control that edits either the open document or one selected element. Setting
 * CurrentDocument loads the document's background colour into a picker, and edits to that picker
 * are written back to the document. Setting SelectedElement moves the NotifyDirty subscription
 * from the old element to the new one and binds the element to a searchable property grid. It also
 * loads the label, barcode or photograph editor that matches the element's ElementDetails type and
 * then shows only the panels that apply. Edits in those editors are written straight back into the
 * details object. Dirty notifications are passed to a 300 ms ThrottledAction, which redraws the
 * grid on its owning thread.
 */
using DevExpress.XtraVerticalGrid.Events;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;
using IXLAVO.Integriti.Design;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace App.Schematics
{
    /// <summary>
    /// Element property UI
    /// </summary>
    public class PhotoIdElementPropertiesControl : DevExpress.XtraEditors.XtraUserControl
    {
        private Document _document;
        /// <summary>
        /// Null means nothing is selected; in that state the document panel is shown and all
        /// element panels are hidden.
        /// </summary>
        private Element _element = null;
        /// <summary>
        /// Prevent the background color changed event from being excuted when we don't
        /// want it to
        /// </summary>
        private bool _ignoreBackgroundColourChanged = false;
        private System.ComponentModel.IContainer components;
        private PanelControl pnlLabelDetails;
        private LabelControl labelControl1;
        private ButtonEdit txtLabelDisplayText;
        private PanelControl pnlDocumentProperties;
        private ColorPickEdit colourBackground;
        private LabelControl labelControl2;
        private SearchablePropertyGrid ctlSearchablePropertyGrid1;
        private PanelControl pnlBarcodeSettings;
        private LabelControl labelControl3;
        private ButtonEdit txtBarcodeData;
        private PanelControl pnlPhotoSettings;
        private ComboBoxEdit cmbPhotoPropertyName;
        private LabelControl labelControl4;
        SimpleButton simpleButton1;

        /// <summary>
        /// Fills the photo combo with "User.&lt;name&gt;" entries, first for User properties whose
        /// type is Photograph or derives from it, then for image custom-field descriptors. A
        /// property named Photo would appear as "User.Photo".
        /// </summary>
        public PhotoIdElementPropertiesControl()
        {
            InitializeComponent();
            // Runs while SelectedElement is still null, so the control starts with only the
            // document panel visible.
            SetElementControlVisibility();

            var allProperties = TypeDescriptor.GetProperties(typeof(IXLAVO.Integriti.DbObjects.User));
            var properties = allProperties.OfType<PropertyDescriptor>().Where(pd => typeof(Photograph).IsAssignableFrom(pd.PropertyType));
            foreach (var descriptor in properties)
            {
                // This exact string is what cmbPhotoPropertyName_EditValueChanged later stores as
                // the photograph's PropertyName.
                cmbPhotoPropertyName.Properties.Items.Add(string.Format("User.{0}", descriptor.Name));
            }
            foreach (
            var descriptor in
            allProperties.OfType
            <IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors.ImagePropertyDescriptor>())
            {
                cmbPhotoPropertyName.Properties.Items.Add(string.Format("User.{0}", descriptor.Name));
            }

        }
        /// <summary>
        /// Get or set the current document
        /// </summary>
        public Document CurrentDocument
        {
            get { return _document; }
            set
            {
                _document = value;
                // A null document is accepted here, but the picker then keeps whatever colour it
                // showed before.
                UpdateDocumentProperties();
            }
        }
        /// <summary>
        /// Get or set the current elemennt
        /// </summary>
        public Element SelectedElement
        {
            get { return _element; }
            set
            {
                // The order matters: OnBeforeElementChanged must still see the old element so it
                // can unsubscribe. Otherwise a deselected element would keep triggering grid
                // redraws.
                OnBeforeElementChanged();
                _element = value;
                OnAfterElementChanged();
            }
        }
        void OnBeforeElementChanged()
        {
            if (SelectedElement != null)
            {
                SelectedElement.NotifyDirty -= element_nitify_dirty;
            }
        }
        /// <summary>
        /// Seeds _rectangleCopy with the new element's bounds so the first grid edit also
        /// invalidates the element's original area. Assigning EditValue below can raise the
        /// editors' EditValueChanged handlers, which write the value back into the same details
        /// object. Editors for the other detail types keep stale values, but they stay hidden.
        /// </summary>
        void OnAfterElementChanged()
        {
            ctlSearchablePropertyGrid1.SelectedObject = SelectedElement;
            if (SelectedElement != null)
            {
                _rectangleCopy = SelectedElement.Bounds;
                SelectedElement.NotifyDirty += element_nitify_dirty;
                if ((SelectedElement.ElementDetails is PhotoIDLabelDetails))
                {
                    txtLabelDisplayText.EditValue = (((PhotoIDLabelDetails)SelectedElement.ElementDetails).DisplayText);
                }
                if ((SelectedElement.ElementDetails is PhotoIDBarcodeDetails))
                {
                    txtBarcodeData.EditValue = (((PhotoIDBarcodeDetails)SelectedElement.ElementDetails).BarcodeData);
                }
                if ((SelectedElement.ElementDetails is PhotoIDPhotographDetails))
                {
                    cmbPhotoPropertyName.EditValue = (((PhotoIDPhotographDetails)SelectedElement.ElementDetails).PropertyName);
                }
            }
            SetElementControlVisibility();
        }
        void UpdateDocumentProperties()
        {
            if (_document == null)
                return;
            // Raising the flag around the assignment stops colourBackground_EditValueChanged from
            // writing the loaded colour straight back into the document.
            this._ignoreBackgroundColourChanged = true;
            colourBackground.EditValue = _document.BackgroundColor;
            this._ignoreBackgroundColourChanged = false;
        }
        private void colourBackground_EditValueChanged(object sender, EventArgs e)
        {
            if (_document == null || this._ignoreBackgroundColourChanged)
                return;
            // Uses the picker's Color rather than EditValue, and does nothing when no document is
            // set.
            _document.BackgroundColor = colourBackground.Color;
        }
        /// <summary>
        /// The grid and the document panel are both docked Fill in the same area, so toggling them
        /// against each other swaps one for the other. Each detail panel is shown only when the
        /// element's details are of its type.
        /// </summary>
        void SetElementControlVisibility()
        {
            ctlSearchablePropertyGrid1.Visible = SelectedElement != null;
            pnlLabelDetails.Visible = SelectedElement != null && (SelectedElement.ElementDetails is PhotoIDLabelDetails);
            pnlBarcodeSettings.Visible = SelectedElement != null && (SelectedElement.ElementDetails is PhotoIDBarcodeDetails);
            pnlPhotoSettings.Visible = (SelectedElement != null && SelectedElement.ElementDetails is PhotoIDPhotographDetails);
            pnlDocumentProperties.Visible = SelectedElement == null;
        }
        private void element_nitify_dirty(object sender, System.EventArgs e)
        {
            // Dirty notifications go through the throttle instead of redrawing the grid directly
            // each time.
            _tActionUpdateCss.Debounce(() => _tActionUpdateCss_ActionPending(), false);
        }
        /// <summary>
        /// Last known bounds of the selected element, kept so the area the element has just left
        /// can be repainted.
        /// </summary>
        private Rectangle _rectangleCopy = Rectangle.Empty;
        /// <summary>
        /// Example: old bounds (10,10,50,30) inflated by 20 become (-10,-10,90,70). With new bounds
        /// (100,10,50,30), the union (-10,-10,160,70) is invalidated. Only the stored copy is
        /// inflated; the new bounds are saved uninflated for the next change.
        /// </summary>
        private void ctlSearchablePropertyGrid1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // to fix rendering issues in the Diagram Designer, we need to invalidate both the OLD and 
            // the NEW rectangle cause the FormDesigner only does it for the new. 
            if (SelectedElement != null)
            {
                var rectNew = SelectedElement.Bounds;
                _rectangleCopy.Inflate(20, 20);
                SelectedElement.Invalidate(Rectangle.Union(rectNew, _rectangleCopy));
                _rectangleCopy = rectNew;
            }
        }
        private void txtLabelDisplayText_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Typing is disabled on this editor, so this button is the only way to change the
            // text. The edited result becomes EditValue, and EditValueChanged then saves it to
            // DisplayText.
            txtLabelDisplayText.EditValue = FormatStringEditorForm.EditFormatString(txtLabelDisplayText.Text, CardModelContext.GetPropertyDescriptors());
        }
        /// <summary>
        /// Displays the format string through FormatStringConverter.GetValue(true), built with a
        /// null first argument. Null or whitespace values keep the default display.
        /// </summary>
        private void txtLabelDisplayText_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && !String.IsNullOrWhiteSpace(e.Value.ToString()))
            {
                var formatString = new FormatStringConverter(null, e.Value.ToString());
                if (formatString != null)
                {
                    e.DisplayText = formatString.GetValue(true);
                }
            }
        }
        /// <summary>
        /// Does nothing unless the selected element carries label details.
        /// </summary>
        private void txtLabelDisplayText_EditValueChanged(object sender, EventArgs e)
        {
            if (SelectedElement != null && (SelectedElement.ElementDetails is PhotoIDLabelDetails))
            {
                ((PhotoIDLabelDetails)SelectedElement.ElementDetails).DisplayText = this.txtLabelDisplayText.Text;
            }
        }
        /// <summary>
        /// Opens the barcode settings form on the details' own BarCodeControlSettings object, then
        /// calls RefreshSettings so the element picks up the changes.
        /// </summary>
        private void _simpleButton1_Click(object sender, System.EventArgs e)
        {
            if (SelectedElement != null && (SelectedElement.ElementDetails is PhotoIDBarcodeDetails))
            {
                BarcodeSettingsForm.EditBarcodeSettings(
                ((PhotoIDBarcodeDetails)SelectedElement.ElementDetails).BarCodeControlSettings);
                ((PhotoIDBarcodeDetails)SelectedElement.ElementDetails).RefreshSettings();
            }
        }
        private void txtBarcodeData_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            txtBarcodeData.CustomDisplayText += txtBarcodeData_CustomDisplayText;
            // The edited format string reaches BarcodeData through
            // txtBarcodeData_EditValueChanged.
            txtBarcodeData.EditValue = FormatStringEditorForm.EditFormatString(txtBarcodeData.Text, CardModelContext.GetPropertyDescriptors());
        }
        private void txtBarcodeData_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && !String.IsNullOrWhiteSpace(e.Value.ToString()))
            {
                var formatString = new FormatStringConverter(null, e.Value.ToString());
                if (formatString != null)
                {
                    e.DisplayText = formatString.GetValue(true);
                }
            }
        }
        /// <summary>
        /// Stores the editor's Text as BarcodeData and refreshes the barcode so the element
        /// reflects the new data.
        /// </summary>
        private void txtBarcodeData_EditValueChanged(object sender, EventArgs e)
        {
            if (SelectedElement != null && (SelectedElement.ElementDetails is PhotoIDBarcodeDetails))
            {
                ((PhotoIDBarcodeDetails)SelectedElement.ElementDetails).BarcodeData = txtBarcodeData.Text;
                ((PhotoIDBarcodeDetails)SelectedElement.ElementDetails).RefreshSettings();
            }

        }
        /// <summary>
        /// The cast with as yields null when EditValue is not a string. RequestUpdate then lets the
        /// photograph details reload from the newly chosen property.
        /// </summary>
        private void cmbPhotoPropertyName_EditValueChanged(object sender, EventArgs e)
        {
            if (SelectedElement != null && (SelectedElement.ElementDetails is PhotoIDPhotographDetails))
            {
                ((PhotoIDPhotographDetails)SelectedElement.ElementDetails).PropertyName = cmbPhotoPropertyName.EditValue as string;
                ((PhotoIDPhotographDetails)SelectedElement.ElementDetails).RequestUpdate();
            }
        }

        /// <summary>
        /// Hides selected grid rows by property name and marks them handled. Rows that are not
        /// matched are left to the grid's default handling. Nothing is filtered when no element is
        /// selected.
        /// </summary>
        private void ctlSearchablePropertyGrid1_RowVisible(object sender, IXLAVO.UI.RowVisibleEventArgs e)
        {
            if (SelectedElement == null)
            {
                return;
            }
            var isSelectable = "IsSelectable".Equals(e.Property.Name);
            var dynamicSize = "DynamicSize".Equals(e.Property.Name);
            var dynamicVisibility = "DynamicVisibility".Equals(e.Property.Name);
            var zoomDisableRangeMin = "ZoomDisableRangeMin".Equals(e.Property.Name);
            var zoomDisableRangeMax = "ZoomDisableRangeMax".Equals(e.Property.Name);
            var zoomHvPosition = "ZoomHVPosition".Equals(e.Property.Name);
            var zoomPosition = "ZoomPosition".Equals(e.Property.Name);
            var zoomVisibilityRangeMin = "ZoomVisibilityRangeMin".Equals(e.Property.Name);
            var zoomVisibilityRangeMax = "ZoomVisibilityRangeMax".Equals(e.Property.Name);
            var vPosX = "VecPositionX".Equals(e.Property.Name);
            var vPosY = "VecPositionY".Equals(e.Property.Name);
            var isEditHidden = "IsEditHidden".Equals(e.Property.Name);
            var isEditLocked = "IsEditLocked".Equals(e.Property.Name);
            var staticVisibility = "StaticVisibility".Equals(e.Property.Name);
            var staticPositionType = "StaticPositionType".Equals(e.Property.Name);
            var tagPositionType = "TagPositionType".Equals(e.Property.Name);
            var tagSizeType = "TagSizeType".Equals(e.Property.Name);
            var description = "Description".Equals(e.Property.Name);
            var vSizeWidth = "VecSizeWidth".Equals(e.Property.Name);
            var vSizeHeight = "VecSizeHeight".Equals(e.Property.Name);
            var vecGpsPosition = "VecGPSPosition".Equals(e.Property.Name);
            var mouseTag = "IsMouseTagEnabled".Equals(e.Property.Name);
            var animateOnce = "AnimateOnce".Equals(e.Property.Name);
            // RotateAngle is hidden for every element type except Marker, Tile and Background. For
            // those three types it stays visible.
            var rotateAngle = "RotateAngle".Equals(e.Property.Name) && SelectedElement.ElementType != ElementTypes.Marker && SelectedElement.ElementType != ElementTypes.Tile && SelectedElement.ElementType != ElementTypes.Background;


            // FlipDirection is hidden only for Background elements. For example, a Tile element
            // keeps both FlipDirection and RotateAngle, while a Background element keeps
            // RotateAngle but loses FlipDirection.
            if (isSelectable || dynamicSize || dynamicVisibility ||
                zoomDisableRangeMin || zoomDisableRangeMax || zoomHvPosition ||
                zoomPosition || zoomVisibilityRangeMin || zoomVisibilityRangeMax ||
                vPosX || vPosY || isEditHidden ||
                isEditLocked || staticVisibility || staticPositionType ||
                tagPositionType || tagSizeType || description || vSizeWidth || vSizeHeight || vecGpsPosition || mouseTag || animateOnce || rotateAngle ||
                ("FlipDirection".Equals(e.Property.Name) && SelectedElement.ElementType == ElementTypes.Background)) // hack to filter stuff we dont want
            {
                e.Visible = false;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Public so an owner can stop pending refreshes early; Dispose also calls it.
        /// </summary>
        public void ReleaseRefreshThrottle()
        {
            _tActionUpdateCss.Dispose();
        }
        protected override void Dispose(bool disposing)
        {
            // The throttle is released whether or not disposing is true, and before the designer
            // components are disposed.
            ReleaseRefreshThrottle();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The panels are added in reverse of their visual order. Docking places the last-added
        /// control first, so the photo panel sits at the top, followed by the barcode and label
        /// panels, and the Fill controls take the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlLabelDetails = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtLabelDisplayText = new DevExpress.XtraEditors.ButtonEdit();
            this.pnlDocumentProperties = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.colourBackground = new DevExpress.XtraEditors.ColorPickEdit();
            this.ctlSearchablePropertyGrid1 = new SearchablePropertyGrid();
            this.pnlBarcodeSettings = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtBarcodeData = new DevExpress.XtraEditors.ButtonEdit();
            this.pnlPhotoSettings = new DevExpress.XtraEditors.PanelControl();
            this.cmbPhotoPropertyName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLabelDetails)).BeginInit();
            this.pnlLabelDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLabelDisplayText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDocumentProperties)).BeginInit();
            this.pnlDocumentProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.colourBackground.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBarcodeSettings)).BeginInit();
            this.pnlBarcodeSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcodeData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPhotoSettings)).BeginInit();
            this.pnlPhotoSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPhotoPropertyName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlLabelDetails
            // 
            this.pnlLabelDetails.Controls.Add(this.labelControl1);
            this.pnlLabelDetails.Controls.Add(this.txtLabelDisplayText);
            this.pnlLabelDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLabelDetails.Location = new System.Drawing.Point(0, 172);
            this.pnlLabelDetails.Margin = new System.Windows.Forms.Padding(4);
            this.pnlLabelDetails.Name = "pnlLabelDetails";
            this.pnlLabelDetails.Size = new System.Drawing.Size(471, 64);
            this.pnlLabelDetails.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(8, 20);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(87, 19);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = IXLAVO.Util.TS.Translate("Display Text");
            // 
            // txtLabelDisplayText
            // 
            this.txtLabelDisplayText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtLabelDisplayText.Location = new System.Drawing.Point(105, 16);
            this.txtLabelDisplayText.Margin = new System.Windows.Forms.Padding(4);
            this.txtLabelDisplayText.Name = "txtLabelDisplayText";
            this.txtLabelDisplayText.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtLabelDisplayText.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.txtLabelDisplayText.Size = new System.Drawing.Size(358, 26);
            this.txtLabelDisplayText.TabIndex = 1;
            this.txtLabelDisplayText.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtLabelDisplayText_ButtonPressed);
            this.txtLabelDisplayText.EditValueChanged += new System.EventHandler(this.txtLabelDisplayText_EditValueChanged);
            this.txtLabelDisplayText.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.txtLabelDisplayText_CustomDisplayText);
            // 
            // pnlDocumentProperties
            // 
            this.pnlDocumentProperties.Controls.Add(this.labelControl2);
            this.pnlDocumentProperties.Controls.Add(this.colourBackground);
            this.pnlDocumentProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDocumentProperties.Location = new System.Drawing.Point(0, 236);
            this.pnlDocumentProperties.Margin = new System.Windows.Forms.Padding(4);
            this.pnlDocumentProperties.Name = "pnlDocumentProperties";
            this.pnlDocumentProperties.Size = new System.Drawing.Size(471, 287);
            this.pnlDocumentProperties.TabIndex = 2;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(8, 19);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(135, 19);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = IXLAVO.Util.TS.Translate("Background Colour");
            // 
            // colourBackground
            // 
            this.colourBackground.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.colourBackground.EditValue = System.Drawing.Color.Empty;
            this.colourBackground.Location = new System.Drawing.Point(152, 15);
            this.colourBackground.Margin = new System.Windows.Forms.Padding(4);
            this.colourBackground.Name = "colourBackground";
            this.colourBackground.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.colourBackground.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colourBackground.Size = new System.Drawing.Size(312, 26);
            this.colourBackground.TabIndex = 0;
            this.colourBackground.EditValueChanged += new System.EventHandler(this.colourBackground_EditValueChanged);
            // 
            // ctlSearchablePropertyGrid1
            // 
            this.ctlSearchablePropertyGrid1.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.DevexpressOriginal;
            this.ctlSearchablePropertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlSearchablePropertyGrid1.EnableContextMenu = false;
            this.ctlSearchablePropertyGrid1.Location = new System.Drawing.Point(0, 236);
            this.ctlSearchablePropertyGrid1.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.ctlSearchablePropertyGrid1.MultiSelectEditMode = false;
            this.ctlSearchablePropertyGrid1.Name = "ctlSearchablePropertyGrid1";
            this.ctlSearchablePropertyGrid1.ShowRootCategories = true;
            this.ctlSearchablePropertyGrid1.Size = new System.Drawing.Size(471, 287);
            this.ctlSearchablePropertyGrid1.TabIndex = 3;
            this.ctlSearchablePropertyGrid1.RowVisible += new System.EventHandler<IXLAVO.UI.RowVisibleEventArgs>(this.ctlSearchablePropertyGrid1_RowVisible);
            this.ctlSearchablePropertyGrid1.CellValueChanged += new System.EventHandler<DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs>(this.ctlSearchablePropertyGrid1_CellValueChanged);
            // 
            // pnlBarcodeSettings
            // 
            this.pnlBarcodeSettings.Controls.Add(this.simpleButton1);
            this.pnlBarcodeSettings.Controls.Add(this.labelControl3);
            this.pnlBarcodeSettings.Controls.Add(this.txtBarcodeData);
            this.pnlBarcodeSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBarcodeSettings.Location = new System.Drawing.Point(0, 67);
            this.pnlBarcodeSettings.Margin = new System.Windows.Forms.Padding(4);
            this.pnlBarcodeSettings.Name = "pnlBarcodeSettings";
            this.pnlBarcodeSettings.Size = new System.Drawing.Size(471, 105);
            this.pnlBarcodeSettings.TabIndex = 2;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(114, 54);
            this.simpleButton1.Margin = new System.Windows.Forms.Padding(4);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(184, 34);
            this.simpleButton1.TabIndex = 2;
            this.simpleButton1.Text = IXLAVO.Util.TS.Translate("Configure Barcode");
            this.simpleButton1.Click += new System.EventHandler(this._simpleButton1_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(8, 20);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(93, 19);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = IXLAVO.Util.TS.Translate("Barcode Data");
            // 
            // txtBarcodeData
            // 
            this.txtBarcodeData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtBarcodeData.Location = new System.Drawing.Point(114, 16);
            this.txtBarcodeData.Margin = new System.Windows.Forms.Padding(4);
            this.txtBarcodeData.Name = "txtBarcodeData";
            this.txtBarcodeData.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtBarcodeData.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.txtBarcodeData.Size = new System.Drawing.Size(350, 26);
            this.txtBarcodeData.TabIndex = 1;
            this.txtBarcodeData.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtBarcodeData_ButtonPressed);
            this.txtBarcodeData.EditValueChanged += new System.EventHandler(this.txtBarcodeData_EditValueChanged);
            this.txtBarcodeData.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.txtBarcodeData_CustomDisplayText);
            // 
            // pnlPhotoSettings
            // 
            this.pnlPhotoSettings.Controls.Add(this.cmbPhotoPropertyName);
            this.pnlPhotoSettings.Controls.Add(this.labelControl4);
            this.pnlPhotoSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPhotoSettings.Location = new System.Drawing.Point(0, 0);
            this.pnlPhotoSettings.Margin = new System.Windows.Forms.Padding(4);
            this.pnlPhotoSettings.Name = "pnlPhotoSettings";
            this.pnlPhotoSettings.Size = new System.Drawing.Size(471, 67);
            this.pnlPhotoSettings.TabIndex = 2;
            // 
            // cmbPhotoPropertyName
            // 
            this.cmbPhotoPropertyName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbPhotoPropertyName.Location = new System.Drawing.Point(114, 16);
            this.cmbPhotoPropertyName.Margin = new System.Windows.Forms.Padding(4);
            this.cmbPhotoPropertyName.Name = "cmbPhotoPropertyName";
            this.cmbPhotoPropertyName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbPhotoPropertyName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbPhotoPropertyName.Size = new System.Drawing.Size(350, 26);
            this.cmbPhotoPropertyName.TabIndex = 1;
            this.cmbPhotoPropertyName.EditValueChanged += new System.EventHandler(this.cmbPhotoPropertyName_EditValueChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(8, 20);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(83, 19);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = IXLAVO.Util.TS.Translate("Image Field");
            // 
            // PhotoIdElementPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlDocumentProperties);
            this.Controls.Add(this.ctlSearchablePropertyGrid1);
            this.Controls.Add(this.pnlLabelDetails);
            this.Controls.Add(this.pnlBarcodeSettings);
            this.Controls.Add(this.pnlPhotoSettings);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlEditPhotoIDElementProperties";
            this.Size = new System.Drawing.Size(471, 523);
            ((System.ComponentModel.ISupportInitialize)(this.pnlLabelDetails)).EndInit();
            this.pnlLabelDetails.ResumeLayout(false);
            this.pnlLabelDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLabelDisplayText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDocumentProperties)).EndInit();
            this.pnlDocumentProperties.ResumeLayout(false);
            this.pnlDocumentProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.colourBackground.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBarcodeSettings)).EndInit();
            this.pnlBarcodeSettings.ResumeLayout(false);
            this.pnlBarcodeSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcodeData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPhotoSettings)).EndInit();
            this.pnlPhotoSettings.ResumeLayout(false);
            this.pnlPhotoSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPhotoPropertyName.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        //This is the actual throttled code that does the actual work updating the property grid. 
        private void _tActionUpdateCss_ActionPending()
        {
            // Invoke runs the redraw on the thread that owns the grid and waits for it to finish.
            // This lets the throttle's callback arrive from any thread.
            ctlSearchablePropertyGrid1.Invoke((MethodInvoker)UpdatePropertyGrid_W32Char);
        }

        private void UpdatePropertyGrid_W32Char()
        {            
            ctlSearchablePropertyGrid1.Redraw();            
        }


        /// <summary>
        /// Created as the control is constructed, so it exists before any element can raise
        /// NotifyDirty.
        /// </summary>
        private ThrottledAction _tActionUpdateCss = new ThrottledAction(TimeSpan.FromMilliseconds(300));
    }
}
