// Stand-in for the DevExpress library (DevExpress.XtraEditors.Repository, .Registrator, .Mask): the settings
// objects of the editors (shared between a standalone editor and grid/tree/bar cells) and the editor registry.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings and events of an editor. A standalone editor owns one (OwnerEdit); a container
    /// (grid column, bar item) keeps one and creates editors from it with CreateEditor().</summary>
    [ToolboxItem(false)]
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        int updateCount; bool readOnly; BorderStyles borderStyle;
        public RepositoryItem()
        {
            Appearance.Changed += (s, e) => OnPropertiesChanged();
        }
        public virtual string EditorTypeName => "";
        public BaseEdit OwnerEdit { get; private set; }
        internal void SetOwnerEdit(BaseEdit edit) => OwnerEdit = edit;
        public bool IsLoading => updateCount > 0;
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public virtual bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }
        public virtual bool Enabled { get; set; } = true;
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public bool AllowMouseWheel { get; set; } = true;
        public BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; OnPropertiesChanged(); } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public string NullText { get; set; } = "";
        protected virtual string GetNullText(FormatInfo format) => NullText;
        public ExportMode ExportMode { get; set; }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }
        public ContextMenuStrip ContextMenuStrip { get; set; }
        public Padding Padding { get; set; }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event EventHandler Click, DoubleClick, Enter, Leave, Modified, PropertiesChanged;
        public event KeyEventHandler KeyDown, KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove, MouseWheel;
        public event EventHandler MouseEnter, MouseLeave;
        public event CancelEventHandler Validating;

        // Each Raise* method fires the event with the editor as sender (the grid passes its active editor).
        protected internal virtual void RaiseEditValueChanged(EventArgs e) => RaiseEditValueChangedCore(e);
        protected virtual void RaiseEditValueChangedCore(EventArgs e) => EditValueChanged?.Invoke(OwnerEdit ?? (object)this, e);
        /// <summary>The sender the Raise* methods pass: the editor, or the item itself when it has none.</summary>
        protected internal virtual object GetEventSender() => OwnerEdit ?? (object)this;
        /// <summary>Keys the editor handles itself (not passed on to its container).</summary>
        protected virtual bool NeededKeysContains(Keys key) => false;
        /// <summary>Keys that open an in-place editor.</summary>
        protected virtual bool ActivationKeysContains(Keys key) => false;
        /// <summary>An appearance that overrides the item's own (none by default).</summary>
        protected virtual AppearanceObject GetOverrideAppearance() => null;
        protected internal virtual void RaiseEditValueChanging(ChangingEventArgs e) => EditValueChanging?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseCustomDisplayText(CustomDisplayTextEventArgs e) => CustomDisplayText?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseParseEditValue(ConvertEditValueEventArgs e) => ParseEditValue?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseFormatEditValue(ConvertEditValueEventArgs e) => FormatEditValue?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseModified(EventArgs e) => Modified?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseClick(EventArgs e) => Click?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseEnter(EventArgs e) => Enter?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseLeave(EventArgs e) => Leave?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseMouseWheel(MouseEventArgs e) => MouseWheel?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseMouseEnter(EventArgs e) => MouseEnter?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseMouseLeave(EventArgs e) => MouseLeave?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseValidating(CancelEventArgs e) => Validating?.Invoke(OwnerEdit ?? (object)this, e);

        /// <summary>Tells the owning editor that a setting changed, so it shows it.</summary>
        protected internal virtual void OnPropertiesChanged()
        {
            if (updateCount > 0) return;
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
            OwnerEdit?.OnPropertiesChanged();
        }
        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnPropertiesChanged(); }
        public virtual void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public virtual void BeginInit() => BeginUpdate();
        public virtual void EndInit() => EndUpdate();

        public virtual bool IsNullValue(object editValue) => editValue == null || editValue is DBNull;

        /// <summary>The text shown for <paramref name="editValue"/>: the display format, then CustomDisplayText handlers.</summary>
        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            var text = IsNullValue(editValue) ? NullText : (format ?? DisplayFormat).GetDisplayText(editValue);
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }
        public string GetDisplayText(object editValue) => GetDisplayText(DisplayFormat, editValue);

        /// <summary>Copies the settings of <paramref name="item"/> (and its event handlers) into this one.</summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            try
            {
                readOnly = item.readOnly; Enabled = item.Enabled; AutoHeight = item.AutoHeight; AllowFocused = item.AllowFocused; borderStyle = item.borderStyle;
                AllowHtmlDraw = item.AllowHtmlDraw; NullText = item.NullText; Name = item.Name; Tag = item.Tag; EditValueChangedFiringMode = item.EditValueChangedFiringMode;
                Appearance.Assign(item.Appearance); AppearanceDisabled.Assign(item.AppearanceDisabled); AppearanceReadOnly.Assign(item.AppearanceReadOnly); AppearanceFocused.Assign(item.AppearanceFocused);
                DisplayFormat.Assign(item.DisplayFormat); EditFormat.Assign(item.EditFormat);
                EditValueChanged = item.EditValueChanged; EditValueChanging = item.EditValueChanging; CustomDisplayText = item.CustomDisplayText;
                ParseEditValue = item.ParseEditValue; FormatEditValue = item.FormatEditValue; Click = item.Click; DoubleClick = item.DoubleClick;
                Enter = item.Enter; Leave = item.Leave; Modified = item.Modified; KeyDown = item.KeyDown; KeyUp = item.KeyUp; KeyPress = item.KeyPress;
                MouseDown = item.MouseDown; MouseUp = item.MouseUp; MouseMove = item.MouseMove; Validating = item.Validating;
            }
            finally { EndUpdate(); }
        }

        /// <summary>Makes a new editor of this item's kind, with a copy of these settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            var info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
            var edit = info != null ? (BaseEdit)Activator.CreateInstance(info.EditorType) : new TextEdit();
            edit.Properties.Assign(this);
            return edit;
        }
        /// <summary>The view info type registered for this item's editor, created for this item.</summary>
        public virtual ViewInfo.BaseEditViewInfo CreateViewInfo()
        {
            var t = EditorRegistrationInfo.Default.Editors[EditorTypeName]?.ViewInfoType;
            return t != null ? (ViewInfo.BaseEditViewInfo)Activator.CreateInstance(t, this) : new ViewInfo.TextEditViewInfo(this);
        }
        public virtual Drawing.BaseEditPainter CreatePainter() => EditorRegistrationInfo.Default.Editors[EditorTypeName]?.Painter as Drawing.BaseEditPainter ?? new Drawing.TextEditPainter();
        public virtual RepositoryItem Clone()
        {
            var copy = (RepositoryItem)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }
    }

    public enum ExportMode { Default, Value, DisplayText }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) => base.AddRange(items);
        public RepositoryItem this[string name] => this.FirstOrDefault(i => i.Name == name);
    }

    /// <summary>A component that holds repository items for containers to share.</summary>
    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) : this() { container?.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    using DevExpress.XtraEditors.Repository;

    public enum EditImageIndexes { TextEdit, ButtonEdit, ComboBoxEdit, DateEdit, CheckEdit, SpinEdit, MemoEdit, PictureEdit, LookUpEdit, HyperLinkEdit, ImageComboBoxEdit, ProgressBarControl, TrackBarControl, RadioGroup, TimeEdit, ColorEdit, PopupContainerEdit, CheckedComboBoxEdit }

    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
        public string RegisterMethodName { get; }
    }

    /// <summary>What an editor name stands for: the editor type and its repository item type.</summary>
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, object painter, bool designTimeVisible)
        { Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType; Painter = painter; DesignTimeVisible = designTimeVisible; }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, object painter, bool designTimeVisible, EditImageIndexes imageIndex)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible) { ImageIndex = imageIndex; }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, object painter, bool designTimeVisible, EditImageIndexes imageIndex, Type accessibleType)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, imageIndex) { AccessibleType = accessibleType; }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, object painter, bool designTimeVisible, System.Drawing.Image image, Type accessibleType)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible) { AccessibleType = accessibleType; }
        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public object Painter { get; }
        public bool DesignTimeVisible { get; }
        public EditImageIndexes ImageIndex { get; }
        public Type AccessibleType { get; }
        public RepositoryItem CreateRepositoryItem() => (RepositoryItem)Activator.CreateInstance(PropertiesType);
    }

    public class EditorClassInfoCollection : List<EditorClassInfo>
    {
        public new void Add(EditorClassInfo info) { RemoveAll(i => i.Name == info.Name); base.Add(info); }
        public EditorClassInfo this[string name] => this.FirstOrDefault(i => i.Name == name);
        public bool Contains(string name) => this[name] != null;
    }

    /// <summary>The registry of editor names.</summary>
    public class EditorRegistrationInfo
    {
        static EditorRegistrationInfo defaultInfo;
        public static EditorRegistrationInfo Default
        {
            get
            {
                if (defaultInfo == null) { defaultInfo = new EditorRegistrationInfo(); BuiltInEditors.Register(defaultInfo); }
                return defaultInfo;
            }
        }
        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();
        public RepositoryItem CreateRepositoryItem(string editorName) => Editors[editorName]?.CreateRepositoryItem();
    }
}
