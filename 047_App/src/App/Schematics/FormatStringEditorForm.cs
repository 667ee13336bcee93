/*
 * Shows a modal dialog where the user edits a format string of the form "{PropertyName:Spec}" and
 * inserts property keywords picked from a tree. The static EditFormatString methods build the
 * form, show it, and read back Cancelled and FormatString once it closes. The form loads the
 * incoming text into a TranslatableFormatStrings value, and it keeps one text per language.
 * Switching languages in the combo saves the editor text under the old language and then loads the
 * new one. OK writes the editor text into the selected language and clears Cancelled. Any other
 * way of closing leaves the caller's original string unchanged.
 */
namespace App.Schematics {
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Converter;
    using DevExpress.XtraLayout.Resizing;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    
    
    public class FormatStringEditorForm : XtraForm {
        
        /// <summary>
        /// Holds designer components such as the bar manager, popup menu and layout converter, and
        /// is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Starts as true in the constructor, and only btnOk_Click sets it to false, so closing the
        /// window or pressing Cancel both count as cancelling.
        /// </summary>
        private bool m_cancelled;
        /// <summary>
        /// Created fresh by LoadFormatString and afterwards updated in place by the language-switch
        /// and OK handlers.
        /// </summary>
        private IXLAVO.Util.FormatString.TranslatableFormatStrings m_formatString;

        /// <summary>
        /// The public constructors chain to this one, so the controls exist and the text is parsed
        /// before the keyword tree gets its root.
        /// </summary>
        private FormatStringEditorForm(string formatString) {
            // Must run first, because LoadFormatString reads and writes txtTemplate and the
            // language combo.
            InitializeComponent();
            Cancelled = true;
            this.txtTemplate.Text = formatString;
            LoadFormatString();
        }

        /// <summary>
        /// The tree's root is built from an explicit list of property descriptors.
        /// </summary>
        public FormatStringEditorForm(string formatString, IEnumerable<System.ComponentModel.PropertyDescriptor> properties) : this(formatString) {
            this.treeKeywords.SetRootObject(new PropertyTreeList.ManualPropertiesObject(properties, null));
        }

        /// <summary>
        /// The tree's root is built from a Type, so its properties become the keywords.
        /// </summary>
        public FormatStringEditorForm(string formatString, Type objectType) : this(formatString) {
            this.treeKeywords.SetRootObject(new PropertyTreeList.TypeObject(objectType, null));
        }

        public bool Cancelled {
            get { return m_cancelled; }
            set { m_cancelled = value; }
        }

        public IXLAVO.Util.FormatString.TranslatableFormatStrings FormatString {
            get { return m_formatString; }
            set { m_formatString = value; }
        }

        /// <summary>
        /// Returns the serialised result only when OK was pressed, and otherwise returns
        /// formatString exactly as passed in.
        /// </summary>
        public static string EditFormatString(string formatString, Type objectType) {
            using (FormatStringEditorForm form = new FormatStringEditorForm(formatString, objectType)) {
                form.ShowDialog();
                return form.Cancelled ? formatString : form.FormatString.Serialise();
            }
        }

        /// <summary>
        /// Calls the three-argument overload and throws away its accepted flag.
        /// </summary>
        public static string EditFormatString(string formatString, IEnumerable<System.ComponentModel.PropertyDescriptor> properties) {
            string result;
            EditFormatString(formatString, properties, out result);
            return result;
        }

        /// <summary>
        /// Returns true only when OK closed the dialog, and result then holds the serialised
        /// strings; on cancel result is the original input.
        /// </summary>
        public static bool EditFormatString(string formatString, IEnumerable<System.ComponentModel.PropertyDescriptor> properties, out string result) {
            using (FormatStringEditorForm form = new FormatStringEditorForm(formatString, properties)) {
                form.ShowDialog();
                result = form.Cancelled ? formatString : form.FormatString.Serialise();
                return !form.Cancelled;
            }
        }

        /// <summary>
        /// Replaces the raw template in the editor with the text for the current translation
        /// language, then fills the language combo.
        /// </summary>
        private void LoadFormatString() {
            FormatString = new IXLAVO.Util.FormatString.TranslatableFormatStrings();
            // Empty or null input skips parsing, so only the new empty instance supplies the
            // language list.
            if (!string.IsNullOrEmpty(this.txtTemplate.Text)) {
                FormatString.Deserialise(this.txtTemplate.Text);
                this.txtTemplate.Text = FormatString.GetLanguageString(IXLAVO.Util.TS.GetCurrentTranslationLanguage().Name);
            }
            List<CultureInfo> languages = FormatString.GetLanguages();
            // With exactly one language the combo's layout item is hidden and left empty, so
            // btnOk_Click finds no selected item and stores the text under the current translation
            // language.
            if (languages.Count == 1) {
                this.layoutControlItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                return;
            }
            // Each item holds the culture name as its value and shows the native name; the item
            // that matches the current translation language is preselected.
            foreach (CultureInfo language in languages) {
                DevExpress.XtraEditors.Controls.ImageComboBoxItem item = new DevExpress.XtraEditors.Controls.ImageComboBoxItem();
                item.Value = language.Name;
                item.Description = language.NativeName;
                this.comboBoxEditLanguageSelect.Properties.Items.Add(item);
                if (IXLAVO.Util.TS.GetCurrentTranslationLanguage().Name == language.Name) {
                    this.comboBoxEditLanguageSelect.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Returns null when the focused node is missing or is not a PropertyObject record.
        /// </summary>
        private PropertyTreeList.PropertyObject GetFocusedProperty() {
            return this.treeKeywords.GetDataRecordByNode(this.treeKeywords.FocusedNode) as PropertyTreeList.PropertyObject;
        }

        /// <summary>
        /// Falls back to typeof(object) when no property is focused, so the type checks below
        /// always get a non-null Type.
        /// </summary>
        private Type GetFocusedPropertyType() {
            PropertyTreeList.PropertyObject property = GetFocusedProperty();
            return property != null ? property.PropertyDesc.PropertyType : typeof(object);
        }

        /// <summary>
        /// Replaces the current selection with the keyword in braces; for example, property Count
        /// with ":N0" gives "{Count:N0}", since the doubled braces in the pattern produce literal
        /// braces.
        /// </summary>
        private void InsertKeyword(string formatSpecifier = "") {
            PropertyTreeList.PropertyObject property = GetFocusedProperty();
            if (property == null) {
                return;
            }
            DevExpress.XtraRichEdit.API.Native.DocumentRange selection = this.txtTemplate.Document.Selection;
            this.txtTemplate.Document.Replace(selection, string.Format("{{{0}{1}}}", property.PropName, formatSpecifier));
            // Puts the caret after the inserted text so the next insertion follows it rather than
            // replacing it.
            this.txtTemplate.Document.CaretPosition = this.txtTemplate.Document.Selection.End;
        }

        private void btnInsertKeyword_Click(object sender, EventArgs e) {
            InsertKeyword("");
        }

        /// <summary>
        /// Every menu item is hidden first, and then the first matching type check shows its items
        /// and returns. If no check matches, setting e.Allow to false stops the menu from opening.
        /// </summary>
        private void btnInsertKeyword_ShowDropDownControl(object sender, ShowDropDownControlEventArgs e) {
            Type propertyType = GetFocusedPropertyType();
            this.btnInsertTimeOnly.Visibility = BarItemVisibility.Never;
            this.btnInsertDateOnly.Visibility = BarItemVisibility.Never;
            this.btnInsertAsHex.Visibility = BarItemVisibility.Never;
            this.btnInsertThousandSeparated.Visibility = BarItemVisibility.Never;
            this.btnInsertAsStringValue.Visibility = BarItemVisibility.Never;
            this.btnIntegerValue.Visibility = BarItemVisibility.Never;
            if (IXLAVO.Util.Misc.IsAnyDateTimeType(propertyType)) {
                this.btnInsertTimeOnly.Visibility = BarItemVisibility.Always;
                this.btnInsertDateOnly.Visibility = BarItemVisibility.Always;
                return;
            }
            // The enum check comes before the numeric checks, so enums get the hex, name (":F")
            // and integer (":D") options and never the thousands option.
            if (propertyType.IsEnum) {
                this.btnInsertAsHex.Visibility = BarItemVisibility.Always;
                this.btnInsertAsStringValue.Visibility = BarItemVisibility.Always;
                this.btnIntegerValue.Visibility = BarItemVisibility.Always;
                return;
            }
            // Integer-like numeric types get hex. Decimal, double and float skip this branch
            // and fall through to the thousands option below.
            if (IXLAVO.Util.Misc.IsNumericType(propertyType) && !(typeof(decimal).IsAssignableFrom(propertyType) || typeof(double).IsAssignableFrom(propertyType) || typeof(float).IsAssignableFrom(propertyType))) {
                this.btnInsertAsHex.Visibility = BarItemVisibility.Always;
                return;
            }
            if (IXLAVO.Util.Misc.IsNumericType(propertyType)) {
                this.btnInsertThousandSeparated.Visibility = BarItemVisibility.Always;
                return;
            }
            e.Allow = false;
        }

        /// <summary>
        /// ":d" and ":t" are the standard short date and short time specifiers.
        /// </summary>
        private void btnInsertDateOnly_ItemClick(object sender, ItemClickEventArgs e) {
            InsertKeyword(":d");
        }

        private void btnInsertTimeOnly_ItemClick(object sender, ItemClickEventArgs e) {
            InsertKeyword(":t");
        }

        private void btnInsertAsHex_ItemClick(object sender, ItemClickEventArgs e) {
            InsertKeyword(":X");
        }

        private void btnInsertAsStringValue_ItemClick(object sender, ItemClickEventArgs e) {
            InsertKeyword(":F");
        }

        /// <summary>
        /// This handler is wired to btnIntegerValue and inserts the enum's integer value with ":D".
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e) {
            InsertKeyword(":D");
        }

        /// <summary>
        /// Floating types get two decimals and other types get none; for example, a double property
        /// Price gives "{Price:N2}" and an int Count gives "{Count:N0}".
        /// </summary>
        private void btnInsertThousandSeparated_ItemClick(object sender, ItemClickEventArgs e) {
            Type propertyType = GetFocusedPropertyType();
            if (typeof(decimal).IsAssignableFrom(propertyType) || typeof(double).IsAssignableFrom(propertyType) || typeof(float).IsAssignableFrom(propertyType)) {
                InsertKeyword(":N2");
                return;
            }
            InsertKeyword(":N0");
        }

        /// <summary>
        /// Double-clicking a tree node inserts the focused keyword with no specifier, just as a
        /// plain click on Insert does.
        /// </summary>
        private void treeKeywords_DoubleClick(object sender, EventArgs e) {
            InsertKeyword("");
        }

        /// <summary>
        /// Form-feed characters are removed before the text is stored, as in the language-switch
        /// handler, so both save paths store the same text.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e) {
            string text = this.txtTemplate.Text.Replace("\f", "");
            // SelectedItem is null when the combo was left empty, and the text then goes under the
            // current translation language.
            DevExpress.XtraEditors.Controls.ImageComboBoxItem item = (DevExpress.XtraEditors.Controls.ImageComboBoxItem)this.comboBoxEditLanguageSelect.SelectedItem;
            if (item != null) {
                FormatString.SetValue(item.Value.ToString(), text);
            } else {
                FormatString.SetValue(IXLAVO.Util.TS.GetCurrentTranslationLanguage().Name, text);
            }
            Cancelled = false;
            Close();
        }

        /// <summary>
        /// Cancelled stays true, so the static helpers return the original string.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Both text boxes are cleared first, so focusing a node that is not a property leaves them
        /// blank.
        /// </summary>
        private void treeKeywords_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e) {
            this.txtSelectedKeyword.Text = "";
            this.txtKeywordDescription.Text = "";
            PropertyTreeList.PropertyObject property = GetFocusedProperty();
            if (property == null) {
                return;
            }
            this.txtSelectedKeyword.Text = property.PropName;
            this.txtKeywordDescription.Text = property.Description;
            // The blank-line separator is added only when the property has its own description, so
            // the default-value hint never starts with empty lines.
            this.txtKeywordDescription.Text += (string.IsNullOrWhiteSpace(property.Description) ? "" : "\r\n\r\n") + IXLAVO.Util.TS.Translate("A default value can be specified to be used when no value is found for the specified keyword by entering '{[PropertyName]|[DefaultValue]|}' or '{[PropertyName]:[FormatSpecifier]|[DefaultValue]|}'");
            // The doubled braces become literal braces after string.Format, and {0} takes the
            // reference text for the property's type category.
            string formatHelp = "\r\n\r\n" + IXLAVO.Util.TS.Translate("The format of the resultant format string for this property can be customised by entering '{{[PropertyName]:[FormatSpecifier]}}'.\n See {0} for details on available format specifiers.");
            Type propertyType = property.PropertyDesc.PropertyType;
            // The checks run in order: date and time, enum, TimeSpan, numeric. Only the first
            // match appends help, and other types get none.
            if (IXLAVO.Util.Misc.IsAnyDateTimeType(propertyType)) {
                this.txtKeywordDescription.Text += string.Format(formatHelp, "https://msdn.microsoft.com/en-us/library/8kb3ddd4(v=vs.110).aspx and https://msdn.microsoft.com/en-us/library/8kb3ddd4(v=vs.110).aspx");
                return;
            }
            if (typeof(Enum).IsAssignableFrom(propertyType)) {
                this.txtKeywordDescription.Text += string.Format(formatHelp, "https://msdn.microsoft.com/en-us/library/c3s1ez6e(v=vs.110).aspx");
                return;
            }
            if (typeof(TimeSpan).IsAssignableFrom(propertyType)) {
                this.txtKeywordDescription.Text += string.Format(formatHelp, "https://msdn.microsoft.com/en-us/library/ee372286(v=vs.110).aspx and https://msdn.microsoft.com/en-us/library/ee372287(v=vs.110).aspx");
                return;
            }
            if (IXLAVO.Util.Misc.IsNumericType(propertyType)) {
                this.txtKeywordDescription.Text += string.Format(formatHelp, "https://msdn.microsoft.com/en-us/library/dwhawy9k(v=vs.110).aspx and https://msdn.microsoft.com/en-us/library/0c899ak8(v=vs.110).aspx");
            }
        }

        /// <summary>
        /// Runs after EditValueChanging has saved the old language's text. It loads the stored text
        /// for the newly chosen language and relabels the editor's layout item.
        /// </summary>
        private void comboBoxEditLanguageSelect_EditValueChanged(object sender, EventArgs e) {
            DevExpress.XtraEditors.Controls.ImageComboBoxItem item = (DevExpress.XtraEditors.Controls.ImageComboBoxItem)this.comboBoxEditLanguageSelect.SelectedItem;
            string language = item.Value.ToString();
            this.txtTemplate.Text = FormatString.GetValue(language);
            this.txtTemplateitem.Text = "Format String for " + item.Description;
        }

        /// <summary>
        /// Saves the editor text under the outgoing language before the value changes, so switching
        /// languages keeps edits that were not yet stored; a null OldValue means nothing was
        /// selected yet.
        /// </summary>
        private void comboBoxEditLanguageSelect_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
            string text = this.txtTemplate.Text.Replace("\f", "");
            if (e.OldValue != null) {
                FormatString.SetValue(e.OldValue.ToString(), text);
            }
        }

        /// <summary>
        /// Disposes the designer container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
                
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.txtTemplate = new DevExpress.XtraRichEdit.RichEditControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this._barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this._barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this._barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this._barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnInsertDateOnly = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTimeOnly = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertAsHex = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertThousandSeparated = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertAsStringValue = new DevExpress.XtraBars.BarButtonItem();
            this.btnIntegerValue = new DevExpress.XtraBars.BarButtonItem();
            this.m_layout = new DevExpress.XtraLayout.LayoutControl();
            this.comboBoxEditLanguageSelect = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.btnInsertKeyword = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.treeKeywords = new PropertyTreeList();
            this.txtSelectedKeyword = new DevExpress.XtraEditors.TextEdit();
            this.txtKeywordDescription = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.txtTemplateitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.txtKeywordDescriptionitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeKeywords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSelectedKeyword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeywordDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeywordDescriptionitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditLanguageSelect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTemplate
            // 
            this.txtTemplate.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtTemplate.Appearance.Text.Options.UseFont = true;
            this.txtTemplate.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.txtTemplate.Location = new System.Drawing.Point(12, 52);
            this.txtTemplate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtTemplate.MenuManager = this.barManager1;
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.Size = new System.Drawing.Size(435, 168);
            this.txtTemplate.TabIndex = 0;
            this.txtTemplate.Views.SimpleView.AdjustColorsToSkins = true;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this._barDockControlTop);
            this.barManager1.DockControls.Add(this._barDockControlBottom);
            this.barManager1.DockControls.Add(this._barDockControlLeft);
            this.barManager1.DockControls.Add(this._barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                this.btnInsertDateOnly,
                this.btnInsertTimeOnly,
                this.btnInsertAsHex,
                this.btnInsertThousandSeparated,
                this.btnInsertAsStringValue,
                this.btnIntegerValue});
            this.barManager1.MaxItemId = 6;
            // 
            // _barDockControlTop
            // 
            this._barDockControlTop.CausesValidation = false;
            this._barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this._barDockControlTop.Manager = this.barManager1;
            this._barDockControlTop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._barDockControlTop.Size = new System.Drawing.Size(777, 0);
            // 
            // _barDockControlBottom
            // 
            this._barDockControlBottom.CausesValidation = false;
            this._barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._barDockControlBottom.Location = new System.Drawing.Point(0, 382);
            this._barDockControlBottom.Manager = this.barManager1;
            this._barDockControlBottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._barDockControlBottom.Size = new System.Drawing.Size(777, 0);
            // 
            // _barDockControlLeft
            // 
            this._barDockControlLeft.CausesValidation = false;
            this._barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this._barDockControlLeft.Manager = this.barManager1;
            this._barDockControlLeft.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._barDockControlLeft.Size = new System.Drawing.Size(0, 382);
            // 
            // _barDockControlRight
            // 
            this._barDockControlRight.CausesValidation = false;
            this._barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._barDockControlRight.Location = new System.Drawing.Point(777, 0);
            this._barDockControlRight.Manager = this.barManager1;
            this._barDockControlRight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._barDockControlRight.Size = new System.Drawing.Size(0, 382);
            // 
            // btnInsertDateOnly
            // 
            this.btnInsertDateOnly.Caption = IXLAVO.Util.TS.Translate("Insert Date Only");
            this.btnInsertDateOnly.Id = 0;
            this.btnInsertDateOnly.Name = "btnInsertDateOnly";
            this.btnInsertDateOnly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInsertDateOnly_ItemClick);
            // 
            // btnInsertTimeOnly
            // 
            this.btnInsertTimeOnly.Caption = IXLAVO.Util.TS.Translate("Insert Time Only");
            this.btnInsertTimeOnly.Id = 1;
            this.btnInsertTimeOnly.Name = "btnInsertTimeOnly";
            this.btnInsertTimeOnly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInsertTimeOnly_ItemClick);
            // 
            // btnInsertAsHex
            // 
            this.btnInsertAsHex.Caption = IXLAVO.Util.TS.Translate("Insert As Hex");
            this.btnInsertAsHex.Id = 2;
            this.btnInsertAsHex.Name = "btnInsertAsHex";
            this.btnInsertAsHex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInsertAsHex_ItemClick);
            // 
            // btnInsertThousandSeparated
            // 
            this.btnInsertThousandSeparated.Caption = IXLAVO.Util.TS.Translate("Insert as Thousand Separated");
            this.btnInsertThousandSeparated.Id = 3;
            this.btnInsertThousandSeparated.Name = "btnInsertThousandSeparated";
            this.btnInsertThousandSeparated.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInsertThousandSeparated_ItemClick);
            // 
            // btnInsertAsStringValue
            // 
            this.btnInsertAsStringValue.Caption = IXLAVO.Util.TS.Translate("Insert String Value");
            this.btnInsertAsStringValue.Id = 4;
            this.btnInsertAsStringValue.Name = "btnInsertAsStringValue";
            this.btnInsertAsStringValue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInsertAsStringValue_ItemClick);
            // 
            // btnIntegerValue
            // 
            this.btnIntegerValue.Caption = IXLAVO.Util.TS.Translate("Insert Integer Value");
            this.btnIntegerValue.Id = 5;
            this.btnIntegerValue.Name = "btnIntegerValue";
            this.btnIntegerValue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.comboBoxEditLanguageSelect);
            this.m_layout.Controls.Add(this.btnInsertKeyword);
            this.m_layout.Controls.Add(this.treeKeywords);
            this.m_layout.Controls.Add(this.txtSelectedKeyword);
            this.m_layout.Controls.Add(this.txtTemplate);
            this.m_layout.Controls.Add(this.txtKeywordDescription);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(581, 137, 250, 350);
            this.m_layout.Root = this.layoutControlGroup1;
            this.m_layout.Size = new System.Drawing.Size(777, 335);
            this.m_layout.TabIndex = 17;
            // 
            // comboBoxEditLanguageSelect
            // 
            this.comboBoxEditLanguageSelect.Location = new System.Drawing.Point(12, 12);
            this.comboBoxEditLanguageSelect.MenuManager = this.barManager1;
            this.comboBoxEditLanguageSelect.Name = "comboBoxEditLanguageSelect";
            this.comboBoxEditLanguageSelect.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditLanguageSelect.Size = new System.Drawing.Size(160, 20);
            this.comboBoxEditLanguageSelect.StyleController = this.m_layout;
            this.comboBoxEditLanguageSelect.TabIndex = 15;
            this.comboBoxEditLanguageSelect.EditValueChanged += new System.EventHandler(this.comboBoxEditLanguageSelect_EditValueChanged);
            this.comboBoxEditLanguageSelect.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.comboBoxEditLanguageSelect_EditValueChanging);
            // 
            // btnInsertKeyword
            // 
            this.btnInsertKeyword.DropDownControl = this.popupMenu1;
            this.btnInsertKeyword.Location = new System.Drawing.Point(337, 234);
            this.btnInsertKeyword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnInsertKeyword.Name = "btnInsertKeyword";
            this.btnInsertKeyword.Size = new System.Drawing.Size(110, 20);
            this.btnInsertKeyword.StyleController = this.m_layout;
            this.btnInsertKeyword.TabIndex = 20;
            this.btnInsertKeyword.Text = IXLAVO.Util.TS.Translate("Insert");
            this.btnInsertKeyword.ShowDropDownControl += new DevExpress.XtraEditors.ShowDropDownControlEventHandler(this.btnInsertKeyword_ShowDropDownControl);
            this.btnInsertKeyword.Click += new System.EventHandler(this.btnInsertKeyword_Click);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInsertDateOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInsertTimeOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInsertAsHex),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInsertThousandSeparated),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInsertAsStringValue),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnIntegerValue)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // treeKeywords
            // 
            this.treeKeywords.HorzScrollStep = 2;
            this.treeKeywords.Location = new System.Drawing.Point(454, 15);
            this.treeKeywords.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.treeKeywords.MinWidth = 16;
            this.treeKeywords.Name = "treeKeywords";
            this.treeKeywords.OptionsView.ShowRoot = false;
            this.treeKeywords.Size = new System.Drawing.Size(308, 305);
            this.treeKeywords.TabIndex = 19;
            this.treeKeywords.TreeLevelWidth = 12;
            this.treeKeywords.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeKeywords_FocusedNodeChanged);
            this.treeKeywords.DoubleClick += new System.EventHandler(this.treeKeywords_DoubleClick);
            // 
            // txtSelectedKeyword
            // 
            this.txtSelectedKeyword.Location = new System.Drawing.Point(122, 234);
            this.txtSelectedKeyword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtSelectedKeyword.Name = "txtSelectedKeyword";
            this.txtSelectedKeyword.Properties.ReadOnly = true;
            this.txtSelectedKeyword.Size = new System.Drawing.Size(211, 20);
            this.txtSelectedKeyword.StyleController = this.m_layout;
            this.txtSelectedKeyword.TabIndex = 18;
            // 
            // txtKeywordDescription
            // 
            this.txtKeywordDescription.Location = new System.Drawing.Point(12, 274);
            this.txtKeywordDescription.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtKeywordDescription.Name = "txtKeywordDescription";
            this.txtKeywordDescription.Properties.ReadOnly = true;
            this.txtKeywordDescription.Size = new System.Drawing.Size(435, 49);
            this.txtKeywordDescription.StyleController = this.m_layout;
            this.txtKeywordDescription.TabIndex = 2;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.txtTemplateitem,
            this.txtKeywordDescriptionitem,
            this.layoutControlGroup2,
            this.layoutControlItem5,
            this.layoutControlItem3,
            this.splitterItem2,
            this.emptySpaceItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(777, 335);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // txtTemplateitem
            // 
            this.txtTemplateitem.Control = this.txtTemplate;
            this.txtTemplateitem.CustomizationFormText = IXLAVO.Util.TS.Translate("Format String");
            this.txtTemplateitem.Location = new System.Drawing.Point(0, 24);
            this.txtTemplateitem.Name = "txtTemplateitem";
            this.txtTemplateitem.Size = new System.Drawing.Size(439, 188);
            this.txtTemplateitem.Text = IXLAVO.Util.TS.Translate("Format String");
            this.txtTemplateitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.txtTemplateitem.TextSize = new System.Drawing.Size(98, 13);
            // 
            // txtKeywordDescriptionitem
            // 
            this.txtKeywordDescriptionitem.Control = this.txtKeywordDescription;
            this.txtKeywordDescriptionitem.CustomizationFormText = IXLAVO.Util.TS.Translate("Keyword Description");
            this.txtKeywordDescriptionitem.Location = new System.Drawing.Point(0, 246);
            this.txtKeywordDescriptionitem.Name = "txtKeywordDescriptionitem";
            this.txtKeywordDescriptionitem.Size = new System.Drawing.Size(439, 69);
            this.txtKeywordDescriptionitem.Text = IXLAVO.Util.TS.Translate("Keyword Description");
            this.txtKeywordDescriptionitem.TextLocation = DevExpress.Utils.Locations.Top;
            this.txtKeywordDescriptionitem.TextSize = new System.Drawing.Size(98, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6});
            this.layoutControlGroup2.Location = new System.Drawing.Point(439, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(318, 315);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.treeKeywords;
            this.layoutControlItem6.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlItem6");
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(312, 309);
            this.layoutControlItem6.Text = IXLAVO.Util.TS.Translate("Keywords");
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.txtSelectedKeyword;
            this.layoutControlItem5.CustomizationFormText = IXLAVO.Util.TS.Translate("Selected Keyword");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 222);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(325, 24);
            this.layoutControlItem5.Text = IXLAVO.Util.TS.Translate("Selected Keyword");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(98, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnInsertKeyword;
            this.layoutControlItem3.Location = new System.Drawing.Point(325, 222);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(39, 18);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(114, 24);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem2");
            this.splitterItem2.Location = new System.Drawing.Point(0, 212);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(439, 10);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnOk);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 335);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(777, 47);
            this.panelControl1.TabIndex = 13;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.comboBoxEditLanguageSelect;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(164, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.ImageOptions.Image = ImageResources.DBEdit_OK_16x16;
            this.btnOk.Location = new System.Drawing.Point(609, 12);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 24);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = IXLAVO.Util.TS.Translate("OK");
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImageOptions.Image = ImageResources.DBEdit_Error_16x16;
            this.btnCancel.Location = new System.Drawing.Point(690, 12);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = IXLAVO.Util.TS.Translate("Cancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(164, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(275, 24);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // FormatStringEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 382);
            this.Controls.Add(this.m_layout);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this._barDockControlLeft);
            this.Controls.Add(this._barDockControlRight);
            this.Controls.Add(this._barDockControlBottom);
            this.Controls.Add(this._barDockControlTop);
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "frmEditFormatString";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Configure Format String");
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeKeywords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSelectedKeyword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeywordDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeywordDescriptionitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditLanguageSelect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion

        /// <summary>
        /// Rich edit control holding the format string text for the language currently shown.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl txtTemplate;
        private MemoEdit txtKeywordDescription;
        private PanelControl panelControl1;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private LayoutControl m_layout;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem txtTemplateitem;
        private LayoutControlItem txtKeywordDescriptionitem;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutConverter layoutConverter1;
        private TextEdit txtSelectedKeyword;
        private LayoutControlItem layoutControlItem5;
        /// <summary>
        /// Keyword tree whose focused PropertyObject drives insertion, the description text and
        /// which drop-down options appear.
        /// </summary>
        private PropertyTreeList treeKeywords;
        private LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private PopupMenu popupMenu1;
        private DropDownButton btnInsertKeyword;
        private LayoutControlItem layoutControlItem3;
        private BarManager barManager1;
        private BarDockControl _barDockControlTop;
        private BarDockControl _barDockControlBottom;
        private BarDockControl _barDockControlLeft;
        private BarDockControl _barDockControlRight;
        private BarButtonItem btnInsertDateOnly;
        private BarButtonItem btnInsertTimeOnly;
        private BarButtonItem btnInsertAsHex;
        private BarButtonItem btnInsertThousandSeparated;
        private BarButtonItem btnInsertAsStringValue;
        private BarButtonItem btnIntegerValue;
        /// <summary>
        /// Language selector; its changing and changed events together swap the per-language text
        /// in txtTemplate.
        /// </summary>
        private ImageComboBoxEdit comboBoxEditLanguageSelect;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Layout item holding the language combo; LoadFormatString hides it when only one language
        /// exists.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    }
}
