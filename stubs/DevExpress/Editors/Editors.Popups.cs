// Stand-in for the DevExpress library (DevExpress.XtraEditors, .Repository): editors with a drop-down
// (combo boxes, look-ups, dates, times, colours, checked lists, popup containers). The drop-down is a
// WinForms ToolStripDropDown that hosts a list box, calendar or the given control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "PopupBaseEdit";
        public override void CreateDefaultButton() { Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public virtual bool ShowPopupCloseButton { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public bool PopupSizeable { get; set; }
        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event CancelEventHandler QueryCloseUp;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        protected internal virtual void RaiseQueryPopUp(CancelEventArgs e) => QueryPopUp?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaisePopup(EventArgs e) => Popup?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseQueryCloseUp(CancelEventArgs e) => QueryCloseUp?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseCloseUp(CloseUpEventArgs e) => CloseUp?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseClosed(ClosedEventArgs e) => Closed?.Invoke(OwnerEdit ?? (object)this, e);
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupBase p) { QueryPopUp = p.QueryPopUp; Popup = p.Popup; QueryCloseUp = p.QueryCloseUp; CloseUp = p.CloseUp; Closed = p.Closed; PopupFormSize = p.PopupFormSize; }
        }
    }
    public class RepositoryItemPopupBaseAutoSearchEdit : RepositoryItemPopupBase { }

    public class RepositoryItemComboBox : RepositoryItemPopupBaseAutoSearchEdit
    {
        public RepositoryItemComboBox() { Items = CreateItemCollection(); Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "ComboBoxEdit";
        protected virtual ComboBoxItemCollection CreateItemCollection() => new ComboBoxItemCollection();
        public ComboBoxItemCollection Items { get; }
        public int DropDownRows { get; set; } = 7;
        public bool Sorted { get; set; }
        public bool AutoComplete { get; set; } = true;
        public HighlightStyle HighlightedItemStyle { get; set; }
        public event EventHandler SelectedIndexChanged, SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;
        public event CustomItemDisplayTextEventHandler CustomItemDisplayText;
        /// <summary>The text an item shows in the list (CustomItemDisplayText may change it).</summary>
        public string GetItemDisplayText(object item)
        {
            var e = new CustomItemDisplayTextEventArgs(ItemValue(item), item?.ToString() ?? "");
            CustomItemDisplayText?.Invoke(OwnerEdit ?? (object)this, e);
            return e.DisplayText;
        }
        protected internal virtual void RaiseSelectedIndexChanged(EventArgs e) => SelectedIndexChanged?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseSelectedValueChanged(EventArgs e) => SelectedValueChanged?.Invoke(OwnerEdit ?? (object)this, e);
        /// <summary>The list position of <paramref name="value"/>.</summary>
        public virtual int IndexOf(object value)
        {
            for (int i = 0; i < Items.Count; i++) if (Equals(ItemValue(Items[i]), value)) return i;
            return -1;
        }
        public virtual object ItemValue(object item) => item;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox c) { if (!ReferenceEquals(Items, c.Items)) Items.Assign(c.Items); DropDownRows = c.DropDownRows; Sorted = c.Sorted; SelectedIndexChanged = c.SelectedIndexChanged; SelectedValueChanged = c.SelectedValueChanged; }
        }
    }
    public enum HighlightStyle { Default, Standard, Skinned }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public override string EditorTypeName => "ImageComboBoxEdit";
        protected override ComboBoxItemCollection CreateItemCollection() => new ImageComboBoxItemCollection();
        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public override object ItemValue(object item) => item is ImageComboBoxItem i ? i.Value : item;
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var item = Items.GetItem(editValue);
            var text = item != null ? item.Description : IsNullValue(editValue) ? NullText : format?.GetDisplayText(editValue) ?? editValue.ToString();
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBaseAutoSearchEdit
    {
        object dataSource; string displayMember = "", valueMember = "";
        public object DataSource { get => dataSource; set { dataSource = value; OnPropertiesChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; OnPropertiesChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; OnPropertiesChanged(); } }
        public object KeyMember { get; set; }
        public event ProcessNewValueEventHandler ProcessNewValue;
        protected internal virtual void RaiseProcessNewValue(ProcessNewValueEventArgs e) => ProcessNewValue?.Invoke(OwnerEdit ?? (object)this, e);

        /// <summary>The rows of the data source.</summary>
        public IList GetRows()
        {
            var src = dataSource;
            if (src is IListSource ls) src = ls.GetList();
            if (src is IList list) return list;
            if (src is IEnumerable en) return en.Cast<object>().ToList();
            return new object[0];
        }
        public static object GetMemberValue(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            var prop = TypeDescriptor.GetProperties(row).Find(member, true);
            return prop == null ? null : prop.GetValue(row);
        }
        public object GetDataSourceRowByKeyValue(object keyValue) => GetRows().Cast<object>().FirstOrDefault(r => KeyEquals(GetMemberValue(r, valueMember), keyValue));
        public object GetDataSourceValue(string fieldName, int rowIndex) { var rows = GetRows(); return rowIndex < 0 || rowIndex >= rows.Count ? null : GetMemberValue(rows[rowIndex], fieldName); }
        public object GetDataSourceValue(object column, int rowIndex) => GetDataSourceValue(column as string ?? (column as LookUpColumnInfo)?.FieldName, rowIndex);
        public object GetKeyValue(int rowIndex) => GetDataSourceValue(valueMember, rowIndex);
        public object GetKeyValueByIndex(int rowIndex) => GetKeyValue(rowIndex);
        public int GetDataSourceRowIndex(string fieldName, object value) { var rows = GetRows(); for (int i = 0; i < rows.Count; i++) if (KeyEquals(GetMemberValue(rows[i], fieldName), value)) return i; return -1; }
        public object GetKeyValueByDisplayText(string displayText) => GetMemberValue(GetRows().Cast<object>().FirstOrDefault(r => Convert.ToString(GetMemberValue(r, displayMember)) == displayText), valueMember);
        internal static bool KeyEquals(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            try { return Equals(a, Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture)); } catch { return false; }
        }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            object shown = editValue;
            if (!IsNullValue(editValue) && dataSource != null) { var row = GetDataSourceRowByKeyValue(editValue); shown = row == null ? null : GetMemberValue(row, displayMember); }
            return base.GetDisplayText(format, shown);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEditBase l) { dataSource = l.dataSource; displayMember = l.displayMember; valueMember = l.valueMember; ProcessNewValue = l.ProcessNewValue; }
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public override string EditorTypeName => "LookUpEdit";
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public int DropDownRows { get; set; } = 7;
        public int PopupWidth { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public void PopulateColumns()
        {
            Columns.Clear();
            var rows = GetRows();
            if (rows.Count == 0) return;
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(rows[0])) Columns.Add(new LookUpColumnInfo(p.Name));
        }
        public void ForceInitialize() { if (Columns.Count == 0) PopulateColumns(); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEdit l && !ReferenceEquals(Columns, l.Columns)) { Columns.Clear(); foreach (var c in l.Columns) Columns.Add(c); }
        }
    }
    /// <summary>A look-up whose drop-down is described by a grid view (its columns, filter row); edited by the LookUpEdit.</summary>
    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEdit
    {
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; } = new DevExpress.XtraGrid.Views.Grid.GridView();
    }
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum SearchMode { OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }

    public enum TimeEditStyle { SpinButtons, TouchUI }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "DateEdit";
        public RepositoryItemDateEdit()
        {
            DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "d";
            EditFormat.FormatType = FormatType.DateTime; EditFormat.FormatString = "d";
        }
        public object NullDate { get; set; } = DateTime.MinValue;
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MinValue;
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public RepositoryItemTimeEdit VistaTimeProperties => CalendarTimeProperties;
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public bool HighlightSelectedRange { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; }
        public CalendarView CalendarView { get; set; }
        public override bool IsNullValue(object editValue) => base.IsNullValue(editValue) || editValue is DateTime d && Equals(d, NullDate);
        internal DateTime NullDateTime => NullDate is DateTime n ? n : DateTime.MinValue;
        /// <summary>The value as a date (NullDate when it is none).</summary>
        protected internal virtual DateTime ConvertToDateTime(object val)
        {
            if (val is DateTime d) return d;
            if (val is DateTimeOffset o) return o.DateTime;
            if (val is string s && DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out var p)) return p;
            return NullDateTime;
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemDateEdit d) { NullDate = d.NullDate; MinValue = d.MinValue; MaxValue = d.MaxValue; CalendarTimeEditing = d.CalendarTimeEditing; CalendarTimeProperties.Assign(d.CalendarTimeProperties); }
        }
    }
    public enum CalendarView { Default, Classic, Vista, TouchUI, Fluent }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "TimeEdit";
        public RepositoryItemTimeEdit()
        {
            DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "T";
            EditFormat.FormatType = FormatType.DateTime; EditFormat.FormatString = "T";
        }
        public override void CreateDefaultButton() { Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public TimeEditStyle TimeEditStyle { get; set; }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
        public TimeFormat TimeFormat { get; set; }
        public HourFormat HourFormat { get; set; }
    }
    public enum TimeFormat { Hour, HourMin, HourMinSec }
    public enum HourFormat { Default, Hour12, Hour24 }

    public class RepositoryItemTimeSpanEdit : RepositoryItemTimeEdit
    {
        public override string EditorTypeName => "TimeSpanEdit";
        public RepositoryItemTimeSpanEdit() { DisplayFormat.FormatType = FormatType.None; EditFormat.FormatType = FormatType.None; }
        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
        public new TimeSpan MinValue { get; set; }
        public new TimeSpan MaxValue { get; set; }
        public bool BeepOnError { get => Mask.BeepOnError; set => Mask.BeepOnError = value; }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "ColorEdit";
        public bool StoreColorAsInteger { get; set; }
        public Color AutomaticColor { get; set; } = Color.Black;
        public ColorText ColorText { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var c = ColorEdit.ToColor(editValue);
            return base.GetDisplayText(format, c.IsEmpty ? null : (object)(c.IsNamedColor ? c.Name : $"{c.R}, {c.G}, {c.B}"));
        }
    }
    public enum ColorText { Integer, Native }
    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
    {
        public override string EditorTypeName => "ColorPickEdit";
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public RepositoryItemCheckedComboBoxEdit() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "CheckedComboBoxEdit";
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public char SeparatorChar { get; set; } = ',';
        public bool SelectAllItemVisible { get; set; } = true;
        public int DropDownRows { get; set; } = 7;
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool ShowButtons { get; set; } = true;
        /// <summary>Fills the items with the named values of the flags enum <paramref name="enumType"/> (zero excluded).</summary>
        public void SetFlags(Type enumType)
        {
            Items.BeginUpdate();
            Items.Clear();
            foreach (var v in Enum.GetValues(enumType)) if (Convert.ToInt64(v) != 0) Items.Add(v, Enum.GetName(enumType, v));
            Items.EndUpdate();
        }
        public event ItemCheckEventHandler ItemCheck;
        protected internal void RaiseItemCheck(ItemCheckEventArgs e) => ItemCheck?.Invoke(OwnerEdit ?? (object)this, e);
        /// <summary>The separator-joined text of the checked items' values.</summary>
        public string GetCheckedItems() => string.Join(SeparatorChar + " ", Items.Where(i => i.CheckState == CheckState.Checked).Select(i => Convert.ToString(i.Value)));
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var parts = Convert.ToString(editValue).Split(SeparatorChar).Select(p => p.Trim()).Where(p => p.Length > 0)
                .Select(p => Items.FirstOrDefault(i => Convert.ToString(i.Value) == p)?.ToString() ?? p);
            return base.GetDisplayText(format, IsNullValue(editValue) ? null : string.Join(SeparatorChar + " ", parts));
        }
    }
    public enum EditValueTypeCollection { CSV, List }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "PopupContainerEdit";
        public virtual PopupContainerControl PopupControl { get; set; }
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;
        protected internal virtual void RaiseQueryResultValue(QueryResultValueEventArgs e) { PreQueryResultValue(e); QueryResultValue?.Invoke(OwnerEdit ?? (object)this, e); }
        protected internal virtual void RaiseQueryDisplayText(QueryDisplayTextEventArgs e) { PreQueryDisplayText(e); QueryDisplayText?.Invoke(OwnerEdit ?? (object)this, e); }
        /// <summary>Runs before the QueryResultValue / QueryDisplayText handlers.</summary>
        protected virtual void PreQueryResultValue(QueryResultValueEventArgs e) { }
        protected virtual void PreQueryDisplayText(QueryDisplayTextEventArgs e) { }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var text = base.GetDisplayText(format, editValue);
            var e = new QueryDisplayTextEventArgs(editValue, text);
            RaiseQueryDisplayText(e);
            return e.DisplayText;
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupContainerEdit p) { PopupControl = p.PopupControl; QueryResultValue = p.QueryResultValue; QueryDisplayText = p.QueryDisplayText; }
        }
    }

    public class RepositoryItemPopupGalleryEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "PopupGalleryEdit";
        public GalleryProperties Gallery { get; } = new GalleryProperties();
    }
    public class GalleryProperties
    {
        public DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode ItemCheckMode { get; set; }
        public bool ShowItemText { get; set; }
        public List<object> Groups { get; } = new List<object>();
        public DevExpress.XtraBars.Ribbon.GallerySizeMode AutoSize { get; set; }
        public int RowCount { get; set; }
        public event DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler ItemClick;
        /// <summary>The first checked item of the gallery's groups, or null.</summary>
        public DevExpress.XtraBars.Ribbon.Gallery.GalleryItem GetCheckedItem() =>
            Groups.OfType<DevExpress.XtraBars.Ribbon.Gallery.GalleryItemGroup>().SelectMany(g => g.Items).FirstOrDefault(i => i.Checked);
    }
}

namespace DevExpress.XtraEditors
{
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(Graphics g, AppearanceObject appearance, Rectangle bounds, object item, int index, DrawItemState state)
        { Graphics = g; Appearance = appearance; Bounds = bounds; Item = item; Index = index; State = state; }
        public Graphics Graphics { get; }
        public AppearanceObject Appearance { get; }
        public Rectangle Bounds { get; }
        public object Item { get; }
        public int Index { get; }
        public DrawItemState State { get; }
        public bool Handled { get; set; }
        public Utils.Drawing.GraphicsCache Cache => new Utils.Drawing.GraphicsCache(Graphics);
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>An editor with a drop-down window opened by its combo button, Alt+Down or F4.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        ToolStripDropDown dropDown;
        Control popupControl;
        bool closing;
        public override string EditorTypeName => "PopupBaseEdit";
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        public bool IsPopupOpen => dropDown != null && dropDown.Visible;
        public event CancelEventHandler QueryPopUp { add => Properties.QueryPopUp += value; remove => Properties.QueryPopUp -= value; }
        public event EventHandler Popup { add => Properties.Popup += value; remove => Properties.Popup -= value; }
        public event CancelEventHandler QueryCloseUp { add => Properties.QueryCloseUp += value; remove => Properties.QueryCloseUp -= value; }
        public event CloseUpEventHandler CloseUp { add => Properties.CloseUp += value; remove => Properties.CloseUp -= value; }
        public event ClosedEventHandler Closed { add => Properties.Closed += value; remove => Properties.Closed -= value; }

        /// <summary>While typing, a drop-down editor shows the value's display text (item caption, look-up text), or its edit format if one is set.</summary>
        protected override string EditTextFor(object value)
            => Properties.EditFormat.FormatType != FormatType.None ? base.EditTextFor(value) : Properties.GetDisplayText(value);
        /// <summary>The control shown in the drop-down; null shows none.</summary>
        protected virtual Control CreatePopupControl() => null;
        /// <summary>The value that the drop-down holds when it closes with acceptance.</summary>
        protected virtual object GetPopupValue() => EditValue;
        /// <summary>Fills the drop-down control from the current value before it shows.</summary>
        protected virtual void PreparePopup(Control popup) { }

        public override void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly || !Enabled) return;
            var q = new CancelEventArgs();
            Properties.RaiseQueryPopUp(q);
            if (q.Cancel) return;
            popupControl = popupControl ?? CreatePopupControl();
            if (popupControl == null) return;
            PreparePopup(popupControl);
            var size = Properties.PopupFormSize.IsEmpty ? popupControl.Size : Properties.PopupFormSize;
            if (size.Width < Width) size.Width = Width;
            popupControl.Size = size;
            var host = new ToolStripControlHost(popupControl) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = size };
            dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) =>
            {
                var dd = dropDown;
                dropDown = null;
                dd.Items.Clear();
                if (!closing) FinishPopup(e.CloseReason == ToolStripDropDownCloseReason.Keyboard ? PopupCloseMode.Cancel : PopupCloseMode.Normal, false);
                BeginInvoke(new Action(() => dd.Dispose()));
            };
            dropDown.Show(this, new Point(0, Height));
            popupControl.Focus();
            Properties.RaisePopup(EventArgs.Empty);
        }
        public override void ClosePopup() => ClosePopup(PopupCloseMode.Normal, true);
        public override void CancelPopup() => ClosePopup(PopupCloseMode.Cancel, false);
        protected void ClosePopup(PopupCloseMode mode, bool accept)
        {
            if (!IsPopupOpen) return;
            var q = new CancelEventArgs();
            Properties.RaiseQueryCloseUp(q);
            if (q.Cancel) return;
            closing = true;
            try { dropDown.Close(); } finally { closing = false; }
            FinishPopup(mode, accept);
        }
        void FinishPopup(PopupCloseMode mode, bool accept)
        {
            var e = new CloseUpEventArgs(accept ? GetPopupValue() : EditValue, accept, mode);
            Properties.RaiseCloseUp(e);
            if (e.AcceptValue && accept) ChangeValueByUser(e.Value);
            Properties.RaiseClosed(new ClosedEventArgs(mode));
            if (MaskBox.CanFocus) MaskBox.Focus();
        }
        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown)
            { if (IsPopupOpen) ClosePopup(); else ShowPopup(); }
        }
        protected override void OnTextAreaClick() { if (!IsPopupOpen) ShowPopup(); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.F4 || e.Alt && e.KeyCode == Keys.Down) { ShowPopup(); e.Handled = true; }
        }
        protected override void Dispose(bool disposing) { if (disposing) { dropDown?.Dispose(); popupControl?.Dispose(); } base.Dispose(disposing); }
    }

    /// <summary>A list box of values for the combo editors' drop-downs; a click or Enter picks the value.</summary>
    class PopupListBox : ListBox
    {
        public event EventHandler Picked;
        public PopupListBox() { IntegralHeight = false; BorderStyle = BorderStyle.FixedSingle; }
        protected override void OnMouseClick(MouseEventArgs e) { base.OnMouseClick(e); if (IndexFromPoint(e.Location) >= 0) Picked?.Invoke(this, e); }
        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (e.KeyCode == Keys.Enter) { Picked?.Invoke(this, e); e.Handled = true; } }
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        PopupListBox list;
        public ComboBoxEdit() { }
        public override string EditorTypeName => "ComboBoxEdit";
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }
        public event EventHandler SelectedValueChanged { add => Properties.SelectedValueChanged += value; remove => Properties.SelectedValueChanged -= value; }
        public virtual int SelectedIndex
        {
            get => Properties.IndexOf(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.ItemValue(Properties.Items[value]) : null;
        }
        public virtual object SelectedItem
        {
            get { int i = SelectedIndex; return i < 0 ? null : Properties.Items[i]; }
            set => EditValue = Properties.ItemValue(value);
        }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
            Properties.RaiseSelectedValueChanged(EventArgs.Empty);
        }
        protected override object ConvertText(string text)
        {
            foreach (var item in Properties.Items) if (item?.ToString() == text) return Properties.ItemValue(item);
            return base.ConvertText(text);
        }
        protected override Control CreatePopupControl()
        {
            list = new PopupListBox();
            list.Picked += (s, e) => ClosePopup();
            return list;
        }
        protected override void PreparePopup(Control popup)
        {
            list.Items.Clear();
            var items = Properties.Sorted ? Properties.Items.Cast<object>().OrderBy(i => i?.ToString()).ToArray() : Properties.Items.Cast<object>().ToArray();
            list.Items.AddRange(items.Select(i => (object)Properties.GetItemDisplayText(i)).ToArray());
            list.SelectedIndex = Array.FindIndex(items, i => Equals(Properties.ItemValue(i), EditValue));
            list.Height = Math.Max(1, Math.Min(items.Length, Properties.DropDownRows)) * list.ItemHeight + 4;
            list.Width = Width;
        }
        protected override object GetPopupValue() => list.SelectedIndex < 0 ? EditValue : Properties.ItemValue((Properties.Sorted ? Properties.Items.Cast<object>().OrderBy(i => i?.ToString()).ToArray() : Properties.Items.Cast<object>().ToArray())[list.SelectedIndex]);
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || IsPopupOpen || Properties.ReadOnly || Properties.Items.Count == 0 || e.Alt) return;
            int i = SelectedIndex;
            if (e.KeyCode == Keys.Down) { ChangeValueByUser(Properties.ItemValue(Properties.Items[Math.Min(Properties.Items.Count - 1, i + 1)])); e.Handled = true; }
            else if (e.KeyCode == Keys.Up && i > 0) { ChangeValueByUser(Properties.ItemValue(Properties.Items[i - 1])); e.Handled = true; }
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName => "ImageComboBoxEdit";
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        public new ImageComboBoxItem SelectedItem { get => (ImageComboBoxItem)base.SelectedItem; set => base.SelectedItem = value; }
        protected override object ConvertText(string text)
        {
            var item = Properties.Items.Cast<object>().OfType<ImageComboBoxItem>().FirstOrDefault(i => i.Description == text);
            return item != null ? item.Value : EditValue;
        }
    }

    public class LookUpEditBase : PopupBaseEdit
    {
        public new RepositoryItemLookUpEditBase Properties => (RepositoryItemLookUpEditBase)base.Properties;
        public event ProcessNewValueEventHandler ProcessNewValue { add => Properties.ProcessNewValue += value; remove => Properties.ProcessNewValue -= value; }
        public object GetSelectedDataRow() => Properties.GetDataSourceRowByKeyValue(EditValue);
        public object GetColumnValue(string fieldName) => RepositoryItemLookUpEditBase.GetMemberValue(GetSelectedDataRow(), fieldName);
        public object GetColumnValue(LookUpColumnInfo column) => GetColumnValue(column.FieldName);
        protected override object ConvertText(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            var key = Properties.GetKeyValueByDisplayText(text);
            if (key != null) return key;
            var e = new ProcessNewValueEventArgs(text);
            Properties.RaiseProcessNewValue(e);
            return e.Handled ? Properties.GetKeyValueByDisplayText(Convert.ToString(e.DisplayValue)) ?? e.DisplayValue : EditValue;
        }
    }

    /// <summary>Picks a row of Properties.DataSource; EditValue is the row's ValueMember, the text its DisplayMember.</summary>
    public class LookUpEdit : LookUpEditBase
    {
        PopupListBox list;
        public override string EditorTypeName => "LookUpEdit";
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
        public int ItemIndex
        {
            get => Properties.GetDataSourceRowIndex(Properties.ValueMember, EditValue);
            set => EditValue = Properties.GetKeyValue(value);
        }
        protected override Control CreatePopupControl()
        {
            list = new PopupListBox();
            list.Picked += (s, e) => ClosePopup();
            return list;
        }
        protected override void PreparePopup(Control popup)
        {
            var rows = Properties.GetRows();
            list.Items.Clear();
            foreach (var r in rows) list.Items.Add(Convert.ToString(RepositoryItemLookUpEditBase.GetMemberValue(r, Properties.DisplayMember)) ?? "");
            list.SelectedIndex = ItemIndex;
            list.Height = Math.Max(1, Math.Min(rows.Count, Properties.DropDownRows)) * list.ItemHeight + 4;
            list.Width = Math.Max(Width, Properties.PopupWidth);
        }
        protected override object GetPopupValue() => list.SelectedIndex < 0 ? EditValue : Properties.GetKeyValue(list.SelectedIndex);
    }

    /// <summary>A date editor with a calendar drop-down; EditValue is a DateTime (or null).</summary>
    public class DateEdit : PopupBaseEdit
    {
        Popup.PopupBaseForm popupForm;
        public override string EditorTypeName => "DateEdit";
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        public DateTime DateTime
        {
            get => Properties.ConvertToDateTime(EditValue);
            set => EditValue = value;
        }
        public event EventHandler DateTimeChanged { add => EditValueChanged += value; remove => EditValueChanged -= value; }
        protected override object ConvertText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d)) return d;
            if (!string.IsNullOrEmpty(Properties.EditFormat.FormatString) && DateTime.TryParseExact(text, Properties.EditFormat.FormatString, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
            throw new FormatException();
        }
        /// <summary>The drop-down: a calendar (with a time editor when CalendarTimeEditing is on).</summary>
        protected virtual Popup.PopupBaseForm CreatePopupForm() => new Popup.VistaPopupDateEditForm(this);
        protected override Control CreatePopupControl() => popupForm = CreatePopupForm();
        protected override void PreparePopup(Control popup) => popupForm.ShowPopupForm();
        protected override object GetPopupValue() => popupForm.ResultValue;
    }

    /// <summary>A time editor (EditValue is a DateTime whose time part is edited).</summary>
    public class TimeEdit : ButtonEdit
    {
        public TimeEdit() { base.EditValue = DateTime.Today; }
        public override string EditorTypeName => "TimeEdit";
        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;
        public DateTime Time
        {
            get => EditValue is DateTime d ? d : EditValue is TimeSpan t ? DateTime.Today + t : DateTime.MinValue;
            set => EditValue = value;
        }
        protected override object ConvertText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out var d)) return Time.Date + d.TimeOfDay;
            throw new FormatException();
        }
        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (Properties.ReadOnly) return;
            if (button.Kind == ButtonPredefines.SpinUp || button.Kind == ButtonPredefines.Up) ChangeValueByUser(Time.AddMinutes(1));
            else if (button.Kind == ButtonPredefines.SpinDown || button.Kind == ButtonPredefines.Down) ChangeValueByUser(Time.AddMinutes(-1));
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly) return;
            if (e.KeyCode == Keys.Up) { ChangeValueByUser(Time.AddMinutes(1)); e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { ChangeValueByUser(Time.AddMinutes(-1)); e.Handled = true; }
        }
    }

    /// <summary>A time span editor: text like "1.02:03:04" or "02:03:04".</summary>
    public class TimeSpanEdit : TimeEdit
    {
        public TimeSpanEdit() { base.EditValue = TimeSpan.Zero; }
        public override string EditorTypeName => "TimeSpanEdit";
        public new RepositoryItemTimeSpanEdit Properties => (RepositoryItemTimeSpanEdit)base.Properties;
        public TimeSpan TimeSpan { get => EditValue is TimeSpan t ? t : TimeSpan.Zero; set => EditValue = value; }
        protected override object ConvertText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (TimeSpan.TryParse(text, CultureInfo.CurrentCulture, out var t)) return t;
            throw new FormatException();
        }
    }

    /// <summary>A colour editor; the drop-down is the WinForms colour dialog.</summary>
    public class ColorEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "ColorEdit";
        public new RepositoryItemColorEdit Properties => (RepositoryItemColorEdit)base.Properties;
        public Color Color
        {
            get => ToColor(EditValue);
            set => EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value;
        }
        internal static Color ToColor(object value) => value is Color c ? c : value is int i ? Color.FromArgb(i) : value is string s && s.Length > 0 ? ColorTranslator.FromHtml(s) : Color.Empty;
        public override void ShowPopup()
        {
            if (Properties.ReadOnly) return;
            var q = new CancelEventArgs();
            Properties.RaiseQueryPopUp(q);
            if (q.Cancel) return;
            using (var dlg = new ColorDialog { Color = Color, FullOpen = true })
            {
                Properties.RaisePopup(EventArgs.Empty);
                var ok = dlg.ShowDialog(FindForm()) == DialogResult.OK;
                var value = Properties.StoreColorAsInteger ? (object)dlg.Color.ToArgb() : dlg.Color;
                var e = new CloseUpEventArgs(ok ? value : EditValue, ok, ok ? PopupCloseMode.Normal : PopupCloseMode.Cancel);
                Properties.RaiseCloseUp(e);
                if (e.AcceptValue && ok) ChangeValueByUser(e.Value);
                Properties.RaiseClosed(new ClosedEventArgs(e.CloseMode));
            }
        }
        protected override void UpdateDisplay() { base.UpdateDisplay(); if (MaskBox != null) { var c = Color; MaskBox.BackColor = c.IsEmpty || c.A < 255 ? SystemColors.Window : c; MaskBox.ForeColor = c.GetBrightness() < 0.5 && !c.IsEmpty ? Color.White : SystemColors.WindowText; } }
    }
    public class ColorPickEdit : ColorEdit
    {
        public override string EditorTypeName => "ColorPickEdit";
        public new RepositoryItemColorPickEdit Properties => (RepositoryItemColorPickEdit)base.Properties;
    }

    /// <summary>A drop-down of check boxes; EditValue is the separator-joined list of checked values.</summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        CheckedListBoxControl listBox;
        public CheckedComboBoxEdit() { Properties.TextEditStyle = TextEditStyles.DisableTextEditor; }
        public override string EditorTypeName => "CheckedComboBoxEdit";
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
        /// <summary>Sets the items' check marks from the value, then shows it.</summary>
        public void SetEditValue(object value)
        {
            var parts = Convert.ToString(value).Split(Properties.SeparatorChar).Select(p => p.Trim()).ToList();
            foreach (var i in Properties.Items) i.CheckState = parts.Contains(Convert.ToString(i.Value)) ? CheckState.Checked : CheckState.Unchecked;
            EditValue = value;
        }
        public override void RefreshEditValue() => EditValue = Properties.GetCheckedItems();
        public void CheckAll() { Properties.Items.CheckAll(); RefreshEditValue(); }
        public void UncheckAll() { Properties.Items.UncheckAll(); RefreshEditValue(); }
        protected override void OnEditValueChanged()
        {
            var parts = Convert.ToString(EditValue).Split(Properties.SeparatorChar).Select(p => p.Trim()).ToList();
            foreach (var i in Properties.Items) i.CheckState = parts.Contains(Convert.ToString(i.Value)) ? CheckState.Checked : CheckState.Unchecked;
            base.OnEditValueChanged();
        }
        protected override Control CreatePopupControl() => CreatePopupCheckListControl();
        /// <summary>The drop-down: a panel holding the check list.</summary>
        protected virtual PopupContainerControl CreatePopupCheckListControl()
        {
            listBox = new CheckedListBoxControl { CheckOnClick = true, IntegralHeight = false, Dock = DockStyle.Fill };
            listBox.ItemCheck += (s, e) => Properties.RaiseItemCheck(e);
            var panel = new PopupContainerControl();
            panel.Controls.Add(listBox);
            return panel;
        }
        protected override void PreparePopup(Control popup)
        {
            listBox.Items.Clear();
            foreach (var i in Properties.Items) listBox.Items.Add(i, i.CheckState == CheckState.Checked);
            popup.Height = Math.Max(1, Math.Min(Properties.Items.Count, Properties.DropDownRows)) * listBox.ItemHeight + 8;
            popup.Width = Width;
        }
        protected override object GetPopupValue()
        {
            for (int i = 0; i < listBox.Items.Count; i++) ((CheckedListBoxItem)listBox.Items[i]).CheckState = listBox.GetItemCheckState(i);
            return Properties.GetCheckedItems();
        }
    }

    /// <summary>Drops down Properties.PopupControl; QueryResultValue gives the value when it closes.</summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "PopupContainerEdit";
        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;
        protected override Control CreatePopupControl()
        {
            var pc = Properties.PopupControl;
            if (pc != null) { pc.OwnerEdit = this; pc.Visible = true; }
            return pc;
        }
        protected override object GetPopupValue()
        {
            var e = new QueryResultValueEventArgs(EditValue);
            Properties.RaiseQueryResultValue(e);
            return e.Value;
        }
    }

    public class PopupGalleryEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "PopupGalleryEdit";
        public new RepositoryItemPopupGalleryEdit Properties => (RepositoryItemPopupGalleryEdit)base.Properties;
    }

    public class ShowDropDownControlEventArgs : EventArgs { public object DropDownControl { get; set; } public bool Allow { get; set; } = true; }
    public delegate void ShowDropDownControlEventHandler(object sender, ShowDropDownControlEventArgs e);
    public delegate void CustomItemDisplayTextEventHandler(object sender, CustomItemDisplayTextEventArgs e);
    public class CustomItemDisplayTextEventArgs : EventArgs
    {
        public CustomItemDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
}
