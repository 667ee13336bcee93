// Stand-in for the DevExpress library (DevExpress.XtraEditors): the editor base classes. An editor is a
// composite control: an inner WinForms control (text box, check box, ...) shows and takes the value, the
// editor keeps EditValue and raises the DX events through its repository item (Properties).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : BaseControl
    {
        static readonly ErrorProvider errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        readonly RepositoryItem properties;
        object editValue;
        string errorText = "";
        protected Control InnerControl { get; private set; }

        public BaseEdit()
        {
            properties = EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName) ?? CreateBaseRepositoryItem();
            properties.SetOwnerEdit(this);
            Size = new Size(100, 20);
        }

        /// <summary>For an editor name nobody registered: the settings of the nearest registered editor class.</summary>
        RepositoryItem CreateBaseRepositoryItem()
        {
            for (var t = GetType(); t != null; t = t.BaseType)
            {
                var info = EditorRegistrationInfo.Default.Editors.FirstOrDefault(i => i.EditorType == t);
                if (info != null) return info.CreateRepositoryItem();
            }
            return new RepositoryItem();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties => properties;
        public virtual string EditorTypeName => "BaseEdit";
        public virtual bool IsModified { get; set; }
        /// <summary>The menu manager that shows the editor's context menus.</summary>
        public object MenuManager { get; set; }
        public virtual bool IsEditorActive => ContainsFocus;
        public bool InplaceType => false;

        [Bindable(true), DefaultValue(null)]
        public virtual object EditValue
        {
            get => editValue;
            set
            {
                if (ValuesEqual(editValue, value)) { UpdateDisplay(); return; }
                editValue = value;
                OnEditValueChanged();
            }
        }
        public object OldEditValue { get; private set; }
        /// <summary>The value and the previous value as derived editors set them directly (no events).</summary>
        protected object fEditValue { get => editValue; set => editValue = value; }
        protected object fOldEditValue { get => OldEditValue; set => OldEditValue = value; }
        static bool ValuesEqual(object a, object b) => a == null ? b == null : a.Equals(b);

        /// <summary>Sets the value from user input: EditValueChanging may cancel or change it.</summary>
        protected internal virtual bool ChangeValueByUser(object newValue)
        {
            if (ValuesEqual(editValue, newValue)) return true;
            var e = new ChangingEventArgs(editValue, newValue);
            properties.RaiseEditValueChanging(e);
            if (e.Cancel) { UpdateDisplay(); return false; }
            OldEditValue = editValue;
            editValue = e.NewValue;
            IsModified = true;
            properties.RaiseModified(EventArgs.Empty);
            OnEditValueChanged();
            return true;
        }
        protected virtual void OnEditValueChanged()
        {
            UpdateDisplay();
            properties.RaiseEditValueChanged(EventArgs.Empty);
        }

        public event EventHandler EditValueChanged { add => properties.EditValueChanged += value; remove => properties.EditValueChanged -= value; }
        public event ChangingEventHandler EditValueChanging { add => properties.EditValueChanging += value; remove => properties.EditValueChanging -= value; }
        public event CustomDisplayTextEventHandler CustomDisplayText { add => properties.CustomDisplayText += value; remove => properties.CustomDisplayText -= value; }
        public event ConvertEditValueEventHandler ParseEditValue { add => properties.ParseEditValue += value; remove => properties.ParseEditValue -= value; }
        public event ConvertEditValueEventHandler FormatEditValue { add => properties.FormatEditValue += value; remove => properties.FormatEditValue -= value; }
        public event EventHandler Modified { add => properties.Modified += value; remove => properties.Modified -= value; }
        public event InvalidValueExceptionEventHandler InvalidValue;

        public virtual string DisplayText => properties.GetDisplayText(editValue);
        public override string Text { get => DisplayText; set => EditValue = value; }
        public virtual bool ReadOnly { get => properties.ReadOnly; set => properties.ReadOnly = value; }

        public string ErrorText
        {
            get => errorText;
            set { errorText = value ?? ""; errorProvider.SetError(this, errorText); }
        }
        public Image ErrorImage { get; set; }
        public DXErrorProvider.ErrorType ErrorIconAlignment { get; set; }

        /// <summary>Runs validation (Validating handlers) and says whether the value is valid.</summary>
        public virtual bool DoValidate()
        {
            var e = new CancelEventArgs();
            properties.RaiseValidating(e);
            OnValidating(e);
            if (!e.Cancel) { IsModified = false; OnValidated(EventArgs.Empty); }
            return !e.Cancel;
        }
        protected virtual bool GetValidationCanceled() => false;
        protected void RaiseInvalidValue(InvalidValueExceptionEventArgs e) => InvalidValue?.Invoke(this, e);
        public virtual void Reset() => EditValue = null;
        /// <summary>Applies edits not yet in EditValue. Input is applied as it is typed, so none are pending.</summary>
        protected void FlushPendingEditActions() { }
        /// <summary>The layout of the editor's parts for its current bounds and value.</summary>
        public virtual ViewInfo.BaseEditViewInfo GetViewInfo()
        {
            var vi = properties.CreateViewInfo();
            vi.EditValue = EditValue;
            using (var g = CreateGraphics()) vi.CalcViewInfo(g, MouseButtons.None, Point.Empty, ClientRectangle);
            return vi;
        }
        public virtual void SelectAll() { }
        public virtual void RefreshEditValue() => UpdateDisplay();
        public virtual void ShowPopup() { }
        public virtual void ClosePopup() { }
        public virtual void CancelPopup() { }

        /// <summary>Shows the current value in the inner control.</summary>
        protected virtual void UpdateDisplay() { Invalidate(); }

        /// <summary>A setting of Properties changed; apply it to the inner control.</summary>
        protected internal virtual void OnPropertiesChanged()
        {
            if (InnerControl != null)
            {
                var a = Enabled ? properties.Appearance : properties.AppearanceDisabled.Options.UseBackColor ? properties.AppearanceDisabled : properties.Appearance;
                if (properties.ReadOnly && properties.AppearanceReadOnly.Options.UseBackColor) InnerControl.BackColor = properties.AppearanceReadOnly.BackColor;
                a.ApplyTo(InnerControl);
            }
            UpdateDisplay();
        }

        /// <summary>Puts <paramref name="inner"/> into the editor and forwards its keyboard and mouse events.</summary>
        protected void SetInnerControl(Control inner)
        {
            if (InnerControl != null) Controls.Remove(InnerControl);
            InnerControl = inner;
            if (inner == null) return;
            inner.Dock = DockStyle.Fill;
            inner.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled) properties.RaiseKeyDown(e); };
            inner.KeyUp += (s, e) => { OnKeyUp(e); if (!e.Handled) properties.RaiseKeyUp(e); };
            inner.KeyPress += (s, e) => { OnKeyPress(e); if (!e.Handled) properties.RaiseKeyPress(e); };
            inner.MouseDown += (s, e) => { OnMouseDown(e); properties.RaiseMouseDown(e); };
            inner.MouseUp += (s, e) => { OnMouseUp(e); properties.RaiseMouseUp(e); };
            inner.MouseMove += (s, e) => { OnMouseMove(e); properties.RaiseMouseMove(e); };
            inner.MouseWheel += (s, e) => { OnMouseWheel(e); properties.RaiseMouseWheel(e); };
            inner.MouseEnter += (s, e) => { OnMouseEnter(e); properties.RaiseMouseEnter(e); };
            inner.MouseLeave += (s, e) => { OnMouseLeave(e); properties.RaiseMouseLeave(e); };
            inner.Click += (s, e) => { OnClick(e); };
            inner.DoubleClick += (s, e) => { OnDoubleClick(e); };
            inner.GotFocus += (s, e) => OnGotFocus(e);
            inner.LostFocus += (s, e) => OnLostFocus(e);
            Controls.Add(inner);
            inner.BringToFront();
        }
        protected override void OnClick(EventArgs e) { base.OnClick(e); properties.RaiseClick(e); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); properties.RaiseDoubleClick(e); }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); properties.RaiseEnter(e); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); properties.RaiseLeave(e); }
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (!e.Cancel) properties.RaiseValidating(e);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (InnerControl != null && InnerControl.CanFocus && !InnerControl.Focused) InnerControl.Focus();
        }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); OnPropertiesChanged(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); if (InnerControl != null) InnerControl.Font = Font; }
        protected override void OnCreateControl() { base.OnCreateControl(); OnPropertiesChanged(); }
        public override Size GetPreferredSize(Size proposedSize) => InnerControl?.GetPreferredSize(proposedSize) ?? base.GetPreferredSize(proposedSize);
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (InnerControl == null) TextRenderer.DrawText(e.Graphics, DisplayText, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>Registers the editors of this library under their names.</summary>
    static class BuiltInEditors
    {
        internal static void Register(EditorRegistrationInfo info)
        {
            void Add(string name, Type edit, Type item)
            {
                // View info and painter by kind: button editors, progress bars and link editors have their own.
                Type vi = typeof(ViewInfo.TextEditViewInfo); object painter = new Drawing.TextEditPainter();
                if (typeof(ButtonEdit).IsAssignableFrom(edit)) { vi = typeof(ViewInfo.PopupBaseEditViewInfo); painter = new Drawing.ButtonEditPainter(); }
                if (edit == typeof(ImageComboBoxEdit)) { vi = typeof(ViewInfo.ImageComboBoxEditViewInfo); painter = new Drawing.ImageComboBoxEditPainter(); }
                if (edit == typeof(HyperLinkEdit)) { vi = typeof(ViewInfo.HyperLinkEditViewInfo); painter = new Drawing.HyperLinkEditPainter(); }
                if (edit == typeof(ProgressBarControl)) { vi = typeof(ViewInfo.ProgressBarViewInfo); painter = new Drawing.ProgressBarPainter(); }
                if (edit == typeof(MemoEdit)) vi = typeof(ViewInfo.MemoEditViewInfo);
                info.Editors.Add(new EditorClassInfo(name, edit, item, vi, painter, true));
            }
            Add("BaseEdit", typeof(BaseEdit), typeof(RepositoryItem));
            Add("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit));
            Add("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit));
            Add("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit));
            Add("SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit));
            Add("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox));
            Add("ImageComboBoxEdit", typeof(ImageComboBoxEdit), typeof(RepositoryItemImageComboBox));
            Add("LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit));
            Add("TreeListLookUpEdit", typeof(TreeListLookUpEdit), typeof(RepositoryItemTreeListLookUpEdit));
            Add("DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit));
            Add("TimeEdit", typeof(TimeEdit), typeof(RepositoryItemTimeEdit));
            Add("TimeSpanEdit", typeof(TimeSpanEdit), typeof(RepositoryItemTimeSpanEdit));
            Add("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit));
            Add("PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit));
            Add("HyperLinkEdit", typeof(HyperLinkEdit), typeof(RepositoryItemHyperLinkEdit));
            Add("RadioGroup", typeof(RadioGroup), typeof(RepositoryItemRadioGroup));
            Add("TrackBarControl", typeof(TrackBarControl), typeof(RepositoryItemTrackBar));
            Add("ZoomTrackBarControl", typeof(ZoomTrackBarControl), typeof(RepositoryItemZoomTrackBar));
            Add("ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar));
            Add("ColorEdit", typeof(ColorEdit), typeof(RepositoryItemColorEdit));
            Add("ColorPickEdit", typeof(ColorPickEdit), typeof(RepositoryItemColorPickEdit));
            Add("CheckedComboBoxEdit", typeof(CheckedComboBoxEdit), typeof(RepositoryItemCheckedComboBoxEdit));
            Add("PopupContainerEdit", typeof(PopupContainerEdit), typeof(RepositoryItemPopupContainerEdit));
            Add("PopupBaseEdit", typeof(PopupBaseEdit), typeof(RepositoryItemPopupBase));
            Add("PopupGalleryEdit", typeof(PopupGalleryEdit), typeof(RepositoryItemPopupGalleryEdit));
            Add("SearchControl", typeof(SearchControl), typeof(RepositoryItemSearchControl));
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Gives editors shared look settings (a layout control is one).</summary>
    public interface IStyleController { }
}
