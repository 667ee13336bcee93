// Stand-in for the DevExpress library (DevExpress.XtraEditors, .Repository): check boxes, radio groups,
// pictures, links, track bars, progress bars and list boxes over their WinForms counterparts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Base of the check editors' settings.</summary>
    public class BaseRepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public string Caption { get => caption; set { caption = value ?? ""; OnPropertiesChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit
    {
        CheckStyles checkStyle; int radioGroupIndex = -1;
        public override string EditorTypeName => "CheckEdit";
        public CheckStyles CheckStyle { get => checkStyle; set { checkStyle = value; OnPropertiesChanged(); } }
        public int RadioGroupIndex { get => radioGroupIndex; set { radioGroupIndex = value; OnPropertiesChanged(); } }
        public bool AllowGrayed { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();
        public bool AutoWidth { get; set; }
        public object Images { get; set; }
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;
        public event QueryValueByCheckStateEventHandler QueryValueByCheckState;
        protected internal void RaiseCheckedChanged(EventArgs e) => CheckedChanged?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal void RaiseCheckStateChanged(EventArgs e) => CheckStateChanged?.Invoke(OwnerEdit ?? (object)this, e);
        /// <summary>The check state that <paramref name="value"/> stands for.</summary>
        public CheckState GetStateByValue(object value)
        {
            if (QueryCheckStateByValue != null) { var e = new QueryCheckStateByValueEventArgs(value); QueryCheckStateByValue(OwnerEdit ?? (object)this, e); if (e.Handled) return (CheckState)e.CheckState; }
            if (Equals(value, ValueChecked) || value is bool b && b && Equals(ValueChecked, true)) return CheckState.Checked;
            if (Equals(value, ValueUnchecked) || value is bool b2 && !b2 && Equals(ValueUnchecked, false)) return CheckState.Unchecked;
            if (value != null && ValueChecked != null && !(value is DBNull) && value.ToString() == ValueChecked.ToString()) return CheckState.Checked;
            return AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }
        public object GetValueByState(CheckState state)
        {
            if (QueryValueByCheckState != null) { var e = new QueryValueByCheckStateEventArgs(state); QueryValueByCheckState(OwnerEdit ?? (object)this, e); if (e.Handled) return e.Value; }
            return state == CheckState.Checked ? ValueChecked : state == CheckState.Unchecked ? ValueUnchecked : ValueGrayed;
        }
        public override string GetDisplayText(FormatInfo format, object editValue) => base.GetDisplayText(format, GetStateByValue(editValue) == CheckState.Checked ? "Checked" : "Unchecked");
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemCheckEdit c)
            {
                Caption = c.Caption; checkStyle = c.checkStyle; radioGroupIndex = c.radioGroupIndex; AllowGrayed = c.AllowGrayed;
                ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked; ValueGrayed = c.ValueGrayed; GlyphAlignment = c.GlyphAlignment;
                CheckedChanged = c.CheckedChanged; CheckStateChanged = c.CheckStateChanged; QueryCheckStateByValue = c.QueryCheckStateByValue; QueryValueByCheckState = c.QueryValueByCheckState;
            }
        }
    }
    public class CheckEditImageOptions : ImageOptions
    {
        public Image ImageChecked { get; set; }
        public Image ImageUnchecked { get; set; }
        public Image ImageGrayed { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImageChecked { get; set; }
    }
    public class CheckBoxOptions { public CheckBoxStyle Style { get; set; } }
    public enum CheckBoxStyle { Default, CheckBox, Radio, SvgCheckBox1, SvgToggle1, SvgStar1, SvgHeart1 }

    public class QueryCheckStateByValueEventArgs : EventArgs
    {
        public QueryCheckStateByValueEventArgs(object value) { Value = value; }
        public object Value { get; }
        public object CheckState { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);
    public class QueryValueByCheckStateEventArgs : EventArgs
    {
        public QueryValueByCheckStateEventArgs(CheckState state) { CheckState = state; }
        public CheckState CheckState { get; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void QueryValueByCheckStateEventHandler(object sender, QueryValueByCheckStateEventArgs e);

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "RadioGroup";
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public event EventHandler SelectedIndexChanged;
        protected internal void RaiseSelectedIndexChanged(EventArgs e) => SelectedIndexChanged?.Invoke(OwnerEdit ?? (object)this, e);
        public override string GetDisplayText(FormatInfo format, object editValue) => base.GetDisplayText(format, (object)Items.GetItemByValue(editValue)?.Description ?? editValue);
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemRadioGroup r) { Items.Clear(); foreach (var i in r.Items) Items.Add(i); Columns = r.Columns; SelectedIndexChanged = r.SelectedIndexChanged; }
        }
    }
    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;
        public override string EditorTypeName => "PictureEdit";
        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; OnPropertiesChanged(); } }
        public PictureStoreMode PictureStoreMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public DefaultBoolean ShowEditMenuItem { get; set; }
        public bool EditMenuItemAlwaysEnabled { get; set; }
        public Image ErrorImage { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue) => "";
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemHyperLinkEdit() { Buttons.Clear(); }
        public override string EditorTypeName => "HyperLinkEdit";
        public override void CreateDefaultButton() { }
        public string Caption { get; set; } = "";
        bool? singleClick;
        public bool SingleClick { get => singleClick ?? DefaultSingleClick; set => singleClick = value; }
        protected virtual bool DefaultSingleClick => false;
        public string Prefix { get; set; } = "";
        public bool StartLinkOnClickingEmptySpace { get; set; } = true;
        public Color LinkColor { get; set; } = Color.Blue;
        public Image Image { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public HorzAlignment ImageAlignment { get; set; }
        public virtual int ImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public event OpenLinkEventHandler OpenLink;
        protected internal virtual void RaiseOpenLink(OpenLinkEventArgs e) => OpenLink?.Invoke(OwnerEdit ?? (object)this, e);
        public override string GetDisplayText(FormatInfo format, object editValue)
            => !string.IsNullOrEmpty(Caption) ? base.GetDisplayText(format, Caption) : base.GetDisplayText(format, editValue);
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemHyperLinkEdit h) { Caption = h.Caption; SingleClick = h.SingleClick; OpenLink = h.OpenLink; }
        }
    }

    public class TrackBarLabel
    {
        public TrackBarLabel() { }
        public TrackBarLabel(string label, int value) { Label = label; Value = value; }
        public string Label { get; set; }
        public int Value { get; set; }
        public bool Visible { get; set; } = true;
    }
    public class TrackBarLabelCollection : List<TrackBarLabel>
    {
        public void AddRange(TrackBarLabel[] labels) => base.AddRange(labels);
    }
    public enum SmallChangeUseMode { ArrowKeys, ArrowKeysAndMouse }
    public enum ScrollThumbStyle { Rectangle, ArrowDownRight }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        int minimum, maximum = 10, smallChange = 1, largeChange = 5, tickFrequency = 1; TickStyle tickStyle = TickStyle.BottomRight; Orientation orientation;
        public override string EditorTypeName => "TrackBarControl";
        public int Minimum { get => minimum; set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }
        public int SmallChange { get => smallChange; set { smallChange = value; OnPropertiesChanged(); } }
        public int LargeChange { get => largeChange; set { largeChange = value; OnPropertiesChanged(); } }
        public int TickFrequency { get => tickFrequency; set { tickFrequency = value; OnPropertiesChanged(); } }
        public TickStyle TickStyle { get => tickStyle; set { tickStyle = value; OnPropertiesChanged(); } }
        public Orientation Orientation { get => orientation; set { orientation = value; OnPropertiesChanged(); } }
        public bool ShowValueToolTip { get; set; }
        public VertAlignment Alignment { get; set; }
        public bool HighlightSelectedRange { get; set; }
        public TrackBarLabelCollection Labels { get; } = new TrackBarLabelCollection();
        public AppearanceObject LabelAppearance { get; } = new AppearanceObject();
        public SmallChangeUseMode SmallChangeUseMode { get; set; }
        public ScrollThumbStyle ScrollThumbStyle { get; set; }
        public bool AutoSize { get; set; }
        public event TrackBarValueToolTipEventHandler BeforeShowValueToolTip;
        protected internal void RaiseBeforeShowValueToolTip(TrackBarValueToolTipEventArgs e) => BeforeShowValueToolTip?.Invoke(OwnerEdit ?? (object)this, e);
        public event EventHandler ValueChanged;
        protected internal void RaiseValueChanged(EventArgs e) => ValueChanged?.Invoke(OwnerEdit ?? (object)this, e);
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTrackBar t) { minimum = t.minimum; maximum = t.maximum; smallChange = t.smallChange; largeChange = t.largeChange; tickFrequency = t.tickFrequency; tickStyle = t.tickStyle; orientation = t.orientation; }
        }
    }
    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        public override string EditorTypeName => "ZoomTrackBarControl";
        public int Middle { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        int minimum, maximum = 100, step = 10;
        public override string EditorTypeName => "ProgressBarControl";
        public int Minimum { get => minimum; set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get => step; set { step = value; OnPropertiesChanged(); } }
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public ProgressKind ProgressKind { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (!ShowTitle) return "";
            if (!PercentView) return base.GetDisplayText(format, editValue);
            var v = Convert.ToDouble(editValue ?? 0);
            return base.GetDisplayText(format, maximum == minimum ? "0%" : $"{(int)Math.Round(100 * (v - minimum) / (maximum - minimum))}%");
        }
    }
    public enum ProgressViewStyle { Solid, Broken }
    public enum ProgressKind { Horizontal, Vertical }
}

namespace DevExpress.XtraEditors
{
    public class TrackBarValueToolTipEventArgs : EventArgs
    {
        public TrackBarValueToolTipEventArgs(ToolTipControlInfo info) { ShowArgs = new ToolTipControllerShowEventArgs { ToolTip = info?.Text }; }
        public ToolTipControllerShowEventArgs ShowArgs { get; }
    }
    public delegate void TrackBarValueToolTipEventHandler(object sender, TrackBarValueToolTipEventArgs e);

    /// <summary>A check box; EditValue is ValueChecked / ValueUnchecked / ValueGrayed of Properties.</summary>
    public class CheckEdit : BaseEdit
    {
        readonly CheckBox box;
        readonly RadioButton radio;
        bool syncing;
        public CheckEdit()
        {
            box = new CheckBox { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
            radio = new RadioButton { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, AutoCheck = false };
            box.CheckStateChanged += (s, e) => { if (!syncing) ChangeValueByUser(Properties.GetValueByState(box.CheckState)); };
            radio.Click += (s, e) => { if (!Properties.ReadOnly) Checked = true; };
            SetInnerControl(box);
            base.EditValue = false;
            Size = new Size(75, 19);
        }
        public override string EditorTypeName => "CheckEdit";
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        bool IsRadio => Properties.CheckStyle == CheckStyles.Radio || Properties.RadioGroupIndex >= 0;
        public CheckState CheckState
        {
            get => Properties.GetStateByValue(EditValue);
            set => EditValue = Properties.GetValueByState(value);
        }
        public bool Checked { get => CheckState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public event EventHandler CheckedChanged { add => Properties.CheckedChanged += value; remove => Properties.CheckedChanged -= value; }
        public event EventHandler CheckStateChanged { add => Properties.CheckStateChanged += value; remove => Properties.CheckStateChanged -= value; }
        public override string Text { get => Properties.Caption; set => Properties.Caption = value; }
        public void Toggle() { if (!Properties.ReadOnly) ChangeValueByUser(Properties.GetValueByState(Checked ? CheckState.Unchecked : CheckState.Checked)); }

        protected override void OnEditValueChanged()
        {
            // Radio-style check edits of one RadioGroupIndex in one parent: checking one unchecks the others.
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckEdit>().Where(c => c != this && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex && c.Checked))
                    other.Checked = false;
            base.OnEditValueChanged();
            Properties.RaiseCheckedChanged(EventArgs.Empty);
            Properties.RaiseCheckStateChanged(EventArgs.Empty);
        }
        protected override void UpdateDisplay()
        {
            if (box == null) return;
            syncing = true;
            try
            {
                var state = CheckState;
                box.CheckState = state;
                radio.Checked = state == CheckState.Checked;
                box.Text = radio.Text = Properties.Caption;
            }
            finally { syncing = false; }
        }
        protected internal override void OnPropertiesChanged()
        {
            if (box != null)
            {
                var wanted = IsRadio ? (Control)radio : box;
                if (InnerControl != wanted) SetInnerControl(wanted);
                box.ThreeState = Properties.AllowGrayed;
                box.AutoCheck = radio.Enabled = !Properties.ReadOnly;
                var align = Properties.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : Properties.GlyphAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
                box.CheckAlign = radio.CheckAlign = align;
            }
            base.OnPropertiesChanged();
        }
    }

    /// <summary>A group of radio buttons (Properties.Items); EditValue is the selected item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly TableLayoutPanel panel = new TableLayoutPanel();
        public RadioGroup() { SetInnerControl(panel); Size = new Size(100, 96); }
        public override string EditorTypeName => "RadioGroup";
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
        public int SelectedIndex
        {
            get => Properties.Items.GetItemIndexByValue(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }
        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); Properties.RaiseSelectedIndexChanged(EventArgs.Empty); }
        protected override void UpdateDisplay()
        {
            int sel = SelectedIndex, i = 0;
            foreach (RadioButton rb in panel.Controls) { rb.Checked = (int)rb.Tag == sel; i++; }
        }
        protected internal override void OnPropertiesChanged()
        {
            if (panel == null) { base.OnPropertiesChanged(); return; }
            panel.SuspendLayout();
            panel.Controls.Clear();
            var items = Properties.Items;
            int cols = Properties.Columns > 0 ? Properties.Columns : 1;
            int rows = Math.Max(1, (items.Count + cols - 1) / cols);
            panel.ColumnCount = cols; panel.RowCount = rows;
            panel.ColumnStyles.Clear(); panel.RowStyles.Clear();
            for (int c = 0; c < cols; c++) panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / cols));
            for (int r = 0; r < rows; r++) panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / rows));
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var rb = new RadioButton { Text = item.Description, Tag = i, Enabled = item.Enabled && !Properties.ReadOnly, Visible = item.Visible, AutoCheck = false, Dock = DockStyle.Fill };
                var value = item.Value;
                rb.Click += (s, e) => ChangeValueByUser(value);
                panel.Controls.Add(rb, i % cols, i / cols);
            }
            panel.ResumeLayout();
            base.OnPropertiesChanged();
        }
    }

    /// <summary>Shows an image; EditValue is the Image (or its bytes with PictureStoreMode.ByteArray).</summary>
    public class PictureEdit : BaseEdit
    {
        readonly PictureBox box = new PictureBox();
        public PictureEdit()
        {
            SetInnerControl(box);
            box.ContextMenuStrip = BuildMenu();
            Size = new Size(100, 96);
        }
        public override string EditorTypeName => "PictureEdit";
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        /// <summary>An SVG image shown in place of the bitmap (rendered as a placeholder of the editor's size).</summary>
        public DevExpress.Utils.Svg.SvgImage SvgImage
        {
            get => svgImage;
            set { svgImage = value; if (box != null) box.Image = value == null ? Image : value.Render(new Size(Math.Max(1, Width), Math.Max(1, Height)), null); }
        }
        DevExpress.Utils.Svg.SvgImage svgImage;
        public Image Image
        {
            get => EditValue as Image ?? (EditValue is byte[] b && b.Length > 0 ? ByteImage(b) : null);
            set => EditValue = Properties.PictureStoreMode == PictureStoreMode.ByteArray && value != null ? (object)ImageBytes(value) : value;
        }
        static Image ByteImage(byte[] b) { try { return Image.FromStream(new MemoryStream(b)); } catch (ArgumentException) { return null; } }
        static byte[] ImageBytes(Image image) { using (var ms = new MemoryStream()) { image.Save(ms, ImageFormat.Png); return ms.ToArray(); } }
        public void LoadImage()
        {
            using (var dlg = new OpenFileDialog { Filter = "Images|*.bmp;*.jpg;*.jpeg;*.png;*.gif|All files|*.*" })
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) SetImageByUser(Image.FromStream(new MemoryStream(File.ReadAllBytes(dlg.FileName))));
        }
        /// <summary>The image editor dialog: here, picking a new image from a file.</summary>
        public void ShowImageEditorDialog() => LoadImage();
        public void SaveImage()
        {
            var img = Image;
            if (img == null) return;
            using (var dlg = new SaveFileDialog { Filter = "PNG|*.png" })
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) img.Save(dlg.FileName, ImageFormat.Png);
        }
        public void CutImage() { CopyImage(); SetImageByUser(null); }
        public void CopyImage() { if (Image != null) Clipboard.SetImage(Image); }
        public void PasteImage() { if (Clipboard.ContainsImage()) SetImageByUser(Clipboard.GetImage()); }
        void SetImageByUser(Image image)
        {
            if (Properties.ReadOnly) return;
            ChangeValueByUser(Properties.PictureStoreMode == PictureStoreMode.ByteArray && image != null ? (object)ImageBytes(image) : image);
        }
        ContextMenuStrip BuildMenu()
        {
            var m = new ContextMenuStrip();
            m.Items.Add("Cut", null, (s, e) => CutImage());
            m.Items.Add("Copy", null, (s, e) => CopyImage());
            m.Items.Add("Paste", null, (s, e) => PasteImage());
            m.Items.Add("Delete", null, (s, e) => SetImageByUser(null));
            m.Items.Add("Load...", null, (s, e) => LoadImage());
            m.Items.Add("Save...", null, (s, e) => SaveImage());
            m.Opening += (s, e) => { if (!Properties.ShowMenu) e.Cancel = true; foreach (ToolStripItem i in m.Items) i.Enabled = !Properties.ReadOnly || i.Text == "Copy" || i.Text == "Save..."; };
            return m;
        }
        protected override void UpdateDisplay() { if (box != null) box.Image = Image; }
        protected internal override void OnPropertiesChanged()
        {
            if (box != null)
                switch (Properties.SizeMode)
                {
                    case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                    case PictureSizeMode.Zoom: box.SizeMode = PictureBoxSizeMode.Zoom; break;
                    case PictureSizeMode.Squeeze: box.SizeMode = PictureBoxSizeMode.Zoom; break;
                    default: box.SizeMode = PictureBoxSizeMode.CenterImage; break;
                }
            base.OnPropertiesChanged();
        }
    }

    /// <summary>A link; clicking it raises OpenLink, and if no handler takes it, starts the link.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit()
        {
            MaskBox.ForeColor = Color.Blue;
            MaskBox.Cursor = Cursors.Hand;
            MaskBox.Click += (s, e) => { if (Properties.SingleClick || ModifierKeys == Keys.Control || Properties.TextEditStyle != TextEditStyles.Standard) ShowBrowser(EditValue); };
            MaskBox.DoubleClick += (s, e) => ShowBrowser(EditValue);
        }
        public override string EditorTypeName => "HyperLinkEdit";
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
        public event OpenLinkEventHandler OpenLink { add => Properties.OpenLink += value; remove => Properties.OpenLink -= value; }
        protected virtual bool CanShowBrowser(OpenLinkEventArgs e) => !e.Handled && e.EditValue != null && e.EditValue.ToString().Length > 0;
        public virtual void ShowBrowser(object linkValue)
        {
            var e = new OpenLinkEventArgs(Properties.Prefix + linkValue);
            Properties.RaiseOpenLink(e);
            if (!CanShowBrowser(e)) return;
            try { Process.Start(e.EditValue.ToString()); } catch (Exception) { }
        }
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox != null) { MaskBox.Font = new Font(MaskBox.Font, FontStyle.Underline); MaskBox.ForeColor = Properties.LinkColor; }
        }
    }

    /// <summary>A track bar; EditValue is its integer Value.</summary>
    public class TrackBarControl : BaseEdit
    {
        readonly TrackBar bar = new TrackBar { AutoSize = false };
        readonly ToolTip valueTip = new ToolTip();
        bool syncing;
        public TrackBarControl()
        {
            bar.ValueChanged += (s, e) => { if (!syncing) ChangeValueByUser(bar.Value); };
            bar.Scroll += (s, e) => { Scroll?.Invoke(this, e); ShowValueTip(); };
            SetInnerControl(bar);
            base.EditValue = 0;
            Size = new Size(104, 45);
        }
        public override string EditorTypeName => "TrackBarControl";
        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;
        public int Value { get => EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue); set => EditValue = value; }
        public event EventHandler ValueChanged { add => Properties.ValueChanged += value; remove => Properties.ValueChanged -= value; }
        public event EventHandler Scroll;
        public event TrackBarValueToolTipEventHandler BeforeShowValueToolTip { add => Properties.BeforeShowValueToolTip += value; remove => Properties.BeforeShowValueToolTip -= value; }
        void ShowValueTip()
        {
            if (!Properties.ShowValueToolTip) return;
            var e = new TrackBarValueToolTipEventArgs(new ToolTipControlInfo(this, Value.ToString()));
            Properties.RaiseBeforeShowValueToolTip(e);
            valueTip.Show(e.ShowArgs.ToolTip ?? Value.ToString(), this, PointToClient(MousePosition).X, -20, 1000);
        }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); Properties.RaiseValueChanged(EventArgs.Empty); }
        protected override void UpdateDisplay()
        {
            if (bar == null) return;
            syncing = true;
            try { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Value)); } finally { syncing = false; }
        }
        protected internal override void OnPropertiesChanged()
        {
            if (bar != null)
            {
                var p = Properties;
                syncing = true;
                try
                {
                    bar.Minimum = Math.Min(p.Minimum, p.Maximum); bar.Maximum = Math.Max(p.Minimum, p.Maximum);
                    bar.SmallChange = p.SmallChange; bar.LargeChange = p.LargeChange; bar.TickFrequency = Math.Max(1, p.TickFrequency);
                    bar.TickStyle = p.TickStyle; bar.Orientation = p.Orientation; bar.Enabled = !p.ReadOnly;
                }
                finally { syncing = false; }
            }
            base.OnPropertiesChanged();
        }
    }
    public class ZoomTrackBarControl : TrackBarControl
    {
        public override string EditorTypeName => "ZoomTrackBarControl";
        public new RepositoryItemZoomTrackBar Properties => (RepositoryItemZoomTrackBar)base.Properties;
    }

    /// <summary>A progress bar; EditValue / Position is its value.</summary>
    public class ProgressBarControl : BaseEdit
    {
        readonly ProgressBar bar = new ProgressBar();
        public ProgressBarControl() { SetInnerControl(bar); base.EditValue = 0; Size = new Size(100, 18); }
        public override string EditorTypeName => "ProgressBarControl";
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        public int Position { get => EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue); set => EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        public event EventHandler PositionChanged { add => EditValueChanged += value; remove => EditValueChanged -= value; }
        public void Increment(int value) => Position += value;
        public void Decrement(int value) => Position -= value;
        protected override void UpdateDisplay() { if (bar != null) bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Position)); }
        protected internal override void OnPropertiesChanged()
        {
            if (bar != null) { bar.Minimum = Properties.Minimum; bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum); bar.Step = Properties.Step; }
            base.OnPropertiesChanged();
        }
    }
    public class MarqueeProgressBarControl : ProgressBarControl { }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool HighlightedItemStyle { get; set; }
        public new event ListBoxDrawItemEventHandler DrawItem;
        public event CustomItemDisplayTextEventHandler CustomItemDisplayText;
        public new DevExpress.XtraEditors.Controls.ListBoxItemCollection Items => items ?? (items = new DevExpress.XtraEditors.Controls.ListBoxItemCollection(base.Items));
        DevExpress.XtraEditors.Controls.ListBoxItemCollection items;
        public object GetItem(int index) => base.Items[index];
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (DrawItem != null && e.Index >= 0)
            {
                var args = new ListBoxDrawItemEventArgs(e.Graphics, Appearance, e.Bounds, base.Items[e.Index], e.Index, e.State);
                DrawItem(this, args);
                if (args.Handled) return;
            }
            base.OnDrawItem(e);
        }
    }
    public class CheckedListBoxControl : CheckedListBox
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
    }
    public class ImageListBoxControl : ListBoxControl
    {
        public object ImageList { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The items of a ListBoxControl (a view over the WinForms list's items).</summary>
    public class ListBoxItemCollection : IList
    {
        readonly ListBox.ObjectCollection inner;
        public ListBoxItemCollection(ListBox.ObjectCollection inner) { this.inner = inner; }
        public object this[int index] { get => inner[index]; set => inner[index] = value; }
        public int Count => inner.Count;
        public int Add(object item) => inner.Add(item);
        public void AddRange(object[] items) => inner.AddRange(items);
        public void Clear() => inner.Clear();
        public bool Contains(object item) => inner.Contains(item);
        public int IndexOf(object item) => inner.IndexOf(item);
        public void Insert(int index, object item) => inner.Insert(index, item);
        public void Remove(object item) => inner.Remove(item);
        public void RemoveAt(int index) => inner.RemoveAt(index);
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public bool IsReadOnly => false;
        public bool IsFixedSize => false;
        public object SyncRoot => this;
        public bool IsSynchronized => false;
        public void CopyTo(Array array, int index) { foreach (var i in inner) array.SetValue(i, index++); }
        public IEnumerator GetEnumerator() => inner.GetEnumerator();
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a search box: a text editor with clear/search buttons.</summary>
    public class RepositoryItemSearchControl : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "SearchControl";
        public override void CreateDefaultButton() { }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Repository;

    public class ClearButton : EditorButton { public ClearButton() : base(ButtonPredefines.Clear) { } }
    public class SearchButton : EditorButton { public SearchButton() : base(ButtonPredefines.Search) { } }

    /// <summary>A search box; its clear button empties the text.</summary>
    public class SearchControl : ButtonEdit
    {
        public override string EditorTypeName => "SearchControl";
        public new RepositoryItemSearchControl Properties => (RepositoryItemSearchControl)base.Properties;
        public object Client { get; set; }
        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (button is ClearButton || button.Kind == ButtonPredefines.Clear) ChangeValueByUser(null);
        }
    }
}
