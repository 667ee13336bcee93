// Stand-in for the DevExpress library (DevExpress.XtraEditors, .Repository, .Mask): the text editors
// (TextEdit, ButtonEdit, MemoEdit, SpinEdit) over a WinForms TextBox.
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
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Mask
{
    using DevExpress.XtraEditors;

    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan, DateOnly, TimeOnly }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public bool BeepOnError { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public CultureInfo Culture { get; set; }
        public void Assign(MaskProperties m) { MaskType = m.MaskType; EditMask = m.EditMask; UseMaskAsDisplayFormat = m.UseMaskAsDisplayFormat; IgnoreMaskBlank = m.IgnoreMaskBlank; }
        /// <summary>Whether <paramref name="text"/> is acceptable input for the mask (regular expressions are checked).</summary>
        public bool IsValid(string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(EditMask)) return true;
            switch (MaskType)
            {
                case MaskType.RegEx:
                    return System.Text.RegularExpressions.Regex.IsMatch(text, "^(?:" + EditMask + ")$");
                case MaskType.Numeric:
                    return decimal.TryParse(text, NumberStyles.Any, Culture ?? CultureInfo.CurrentCulture, out _);
                default: return true;
            }
        }
    }

    /// <summary>Mask settings as a key/value bag (the newer "MaskSettings.Set(name, value)" form).</summary>
    public class MaskSettings
    {
        readonly MaskProperties mask;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public MaskSettings(MaskProperties mask) { this.mask = mask; }
        public bool UseMaskAsDisplayFormat { get => mask.UseMaskAsDisplayFormat; set => mask.UseMaskAsDisplayFormat = value; }
        public void Set(string name, object value)
        {
            values[name] = value;
            if (name == "mask") mask.EditMask = value as string ?? "";
            else if (name == "MaskManagerType")
            {
                var t = value as Type;
                mask.MaskType = t == typeof(Data.Mask.NumericMaskManager) ? MaskType.Numeric
                    : t == typeof(Data.Mask.RegExpMaskManager) ? MaskType.RegEx
                    : t == typeof(Data.Mask.DateTimeMaskManager) ? MaskType.DateTime
                    : t == typeof(Data.Mask.SimpleMaskManager) ? MaskType.Simple : mask.MaskType;
            }
        }
        public object Get(string name) => values.TryGetValue(name, out var v) ? v : null;
        public T Configure<T>() where T : new() => new T();
    }

    /// <summary>The text box inside a TextEdit.</summary>
    public class TextBoxMaskBox : TextBox
    {
        public TextBoxMaskBox() { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }
        public TextBoxMaskBox(TextEdit owner) : this() { OwnerEdit = owner; }
        public TextEdit OwnerEdit { get; }
        public int MaskBoxSelectionStart { get => SelectionStart; set => SelectionStart = value; }
        public object EditValue { get; private set; }
        /// <summary>Shows <paramref name="displayText"/> for <paramref name="editValue"/>.</summary>
        public virtual void SetEditValue(object editValue, string displayText, bool ignoreMask) { EditValue = editValue; Text = displayText ?? ""; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength; char passwordChar; bool useSystemPasswordChar; CharacterCasing casing;
        public override string EditorTypeName => "TextEdit";
        public MaskProperties Mask { get; } = new MaskProperties();
        MaskSettings maskSettings;
        public MaskSettings MaskSettings => maskSettings ?? (maskSettings = new MaskSettings(Mask));
        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get => casing; set { casing = value; OnPropertiesChanged(); } }
        public string NullValuePrompt { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        /// <summary>Whether an empty input stands for no value.</summary>
        protected bool IsNullInputAllowed => AllowNullInput != DefaultBoolean.False;
        public ContextImageOptions ContextImageOptions { get; } = new ContextImageOptions();
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public AutoCompleteSource AutoCompleteSource { get; set; }
        public HorzAlignment TextAlignment { get; set; }
        public bool UseMaskAsDisplayFormat { get => Mask.UseMaskAsDisplayFormat; set => Mask.UseMaskAsDisplayFormat = value; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTextEdit t)
            {
                Mask.Assign(t.Mask); maxLength = t.maxLength; passwordChar = t.passwordChar; useSystemPasswordChar = t.useSystemPasswordChar; casing = t.casing;
                NullValuePrompt = t.NullValuePrompt; ValidateOnEnterKey = t.ValidateOnEnterKey;
            }
        }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (Mask.UseMaskAsDisplayFormat && !string.IsNullOrEmpty(Mask.EditMask) && editValue is IFormattable f && (Mask.MaskType == MaskType.Numeric || Mask.MaskType == MaskType.DateTime || Mask.MaskType == MaskType.DateTimeAdvancingCaret))
            {
                var e = new CustomDisplayTextEventArgs(editValue, f.ToString(Mask.EditMask, Mask.Culture ?? CultureInfo.CurrentCulture));
                RaiseCustomDisplayText(e);
                return e.DisplayText;
            }
            return base.GetDisplayText(format, editValue);
        }
    }

    public class ContextImageOptions : ImageOptions { public ContextImageAlignment Alignment { get; set; } }
    public enum ContextImageAlignment { Near, Far }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName => "MemoEdit";
        ScrollBars scrollBars = ScrollBars.Vertical; bool wordWrap = true;
        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get => wordWrap; set { wordWrap = value; OnPropertiesChanged(); } }
        public bool AcceptsTab { get; set; }
        public bool AcceptsReturn { get; set; } = true;
        public int LinesCount { get; set; }
    }


    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        protected TextEditStyles fTextEditStyle; bool autoDefaultButton = true;
        public RepositoryItemButtonEdit() { Buttons.CollectionChanged += (s, e) => OnPropertiesChanged(); CreateDefaultButton(); }
        public override string EditorTypeName => "ButtonEdit";
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public virtual TextEditStyles TextEditStyle { get => fTextEditStyle; set { fTextEditStyle = value; OnPropertiesChanged(); } }
        /// <summary>The style set, with DisableTextEditor in place of the default Standard.</summary>
        protected TextEditStyles GetDisableTextEditorAsDefaultValue() => fTextEditStyle == TextEditStyles.Standard ? TextEditStyles.DisableTextEditor : fTextEditStyle;
        protected virtual void OnTextEditStyleChanged() { }
        public BorderStyles ButtonsStyle { get; set; }
        public bool UseReadOnlyAppearance { get; set; } = true;
        public event ButtonPressedEventHandler ButtonClick;
        // ButtonPressed handlers are kept in Events under this key (code looks for a subscriber through it).
        static readonly object buttonPressed = new object();
        public event ButtonPressedEventHandler ButtonPressed { add => Events.AddHandler(buttonPressed, value); remove => Events.RemoveHandler(buttonPressed, value); }
        public virtual void CreateDefaultButton() { Buttons.Add(new EditorButton()); autoDefaultButton = true; }
        protected internal virtual void RaiseButtonClick(ButtonPressedEventArgs e) => ButtonClick?.Invoke(OwnerEdit ?? (object)this, e);
        protected internal virtual void RaiseButtonPressed(ButtonPressedEventArgs e) => (Events[buttonPressed] as ButtonPressedEventHandler)?.Invoke(OwnerEdit ?? (object)this, e);
        // Designer code adds its own buttons between BeginInit and EndInit: the automatic default button gives way.
        public override void BeginInit()
        {
            base.BeginInit();
            if (autoDefaultButton && Buttons.Count == 1) Buttons.Clear();
            autoDefaultButton = false;
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemButtonEdit b)
            {
                Buttons.Assign(b.Buttons); fTextEditStyle = b.fTextEditStyle; autoDefaultButton = false;
                ButtonClick = b.ButtonClick; Events[buttonPressed] = b.Events[buttonPressed];
            }
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "SpinEdit";
        public override void CreateDefaultButton() { Buttons.Add(new EditorButton(ButtonPredefines.SpinUp)); Buttons.Add(new EditorButton(ButtonPredefines.SpinDown)); }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        public decimal Clamp(decimal v) => MinValue == 0 && MaxValue == 0 ? v : Math.Min(MaxValue, Math.Max(MinValue, v));
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemSpinEdit s) { MinValue = s.MinValue; MaxValue = s.MaxValue; Increment = s.Increment; IsFloatValue = s.IsFloatValue; }
        }
    }
    public enum SpinStyles { Vertical, Horizontal }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A single-line text editor over a WinForms TextBox; EditValue holds what is typed.</summary>
    public class TextEdit : BaseEdit
    {
        bool syncing;
        public TextEdit()
        {
            MaskBox = CreateMaskBoxInstance() ?? new TextBoxMaskBox(this);
            MaskBox.TextChanged += (s, e) => OnMaskBoxTextChanged();
            MaskBox.Enter += (s, e) => UpdateDisplay();
            MaskBox.Leave += (s, e) => UpdateDisplay();
            MaskBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey) DoValidate(); };
            SetInnerControl(MaskBox);
        }
        public override string EditorTypeName => "TextEdit";
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        public TextBoxMaskBox MaskBox { get; }
        protected virtual TextBoxMaskBox CreateMaskBoxInstance() => new TextBoxMaskBox(this);
        /// <summary>The value that the text box now holds.</summary>
        protected virtual object MaskBoxGetEditValue(EventArgs e) => ParseText(MaskBox.Text);

        public override string Text { get => MaskBox.Text; set { if (!ChangeValueByUser(ParseText(value))) return; } }
        public int SelectionStart { get => MaskBox.SelectionStart; set => MaskBox.SelectionStart = value; }
        public int SelectionLength { get => MaskBox.SelectionLength; set => MaskBox.SelectionLength = value; }
        public string SelectedText { get => MaskBox.SelectedText; set => MaskBox.SelectedText = value; }
        public override void SelectAll() => MaskBox.SelectAll();
        public void DeselectAll() => MaskBox.DeselectAll();
        public void Select(int start, int length) => MaskBox.Select(start, length);
        public void Copy() => MaskBox.Copy();
        public void Paste() => MaskBox.Paste();
        public void Cut() => MaskBox.Cut();
        public void Undo() => MaskBox.Undo();
        public void ScrollToCaret() => MaskBox.ScrollToCaret();
        public int TextLength => MaskBox.TextLength;

        /// <summary>The text to show: the edit text while the user types, else the display text.</summary>
        protected virtual string GetEditText() => MaskBox.Focused ? EditTextFor(EditValue) : DisplayText;
        protected virtual string EditTextFor(object value)
        {
            var e = new ConvertEditValueEventArgs(value);
            Properties.RaiseFormatEditValue(e);
            value = e.Value;
            if (value == null || value is DBNull) return "";
            return Properties.EditFormat.FormatType != FormatType.None ? Properties.EditFormat.GetDisplayText(value) : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
        protected override void UpdateDisplay()
        {
            // While the user types, the text box already shows what was typed.
            if (MaskBox == null || syncing) return;
            var text = GetEditText() ?? "";
            if (MaskBox.Text == text) return;
            syncing = true;
            try { MaskBox.Text = text; }
            finally { syncing = false; }
        }
        void OnMaskBoxTextChanged()
        {
            if (syncing) return;
            OnTextChanged(EventArgs.Empty);
            if (!Properties.Mask.IsValid(MaskBox.Text)) return;
            object value;
            try { value = MaskBoxGetEditValue(EventArgs.Empty); }
            catch (FormatException) { return; }
            catch (OverflowException) { return; }
            syncing = true;
            try { ChangeValueByUser(value); }
            finally { syncing = false; }
        }

        /// <summary>Turns typed text into a value: ParseEditValue handlers first, then the type of the current value.</summary>
        protected virtual object ParseText(string text)
        {
            var e = new ConvertEditValueEventArgs(text);
            Properties.RaiseParseEditValue(e);
            return ExtractParsedValue(e);
        }
        /// <summary>The value from the parse step: a handler's value, else the text converted.</summary>
        protected virtual object ExtractParsedValue(ConvertEditValueEventArgs e) => e.Handled ? e.Value : ConvertText(Convert.ToString(e.Value));
        protected virtual object ConvertText(string text)
        {
            if (string.IsNullOrEmpty(text) && EditValue != null && !(EditValue is string)) return null;
            var current = EditValue;
            if (current == null || current is string || current is DBNull)
                return Properties.Mask.MaskType == MaskType.Numeric && text.Length > 0 ? (object)decimal.Parse(text, NumberStyles.Any) : text;
            var type = current.GetType();
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
        }
        protected internal override void OnPropertiesChanged()
        {
            if (MaskBox != null)
            {
                var p = Properties;
                MaskBox.ReadOnly = p.ReadOnly;
                MaskBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
                MaskBox.PasswordChar = p.PasswordChar;
                MaskBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
                MaskBox.CharacterCasing = p.CharacterCasing;
                MaskBox.BorderStyle = p.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
                var h = p.Appearance.TextOptions.HAlignment;
                MaskBox.TextAlign = h == HorzAlignment.Center ? HorizontalAlignment.Center : h == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
            base.OnPropertiesChanged();
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { MaskBox.Multiline = true; Size = new Size(100, 96); }
        public override string EditorTypeName => "MemoEdit";
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        public string[] Lines { get => MaskBox.Lines; set => Text = string.Join(Environment.NewLine, value); }
        protected internal override void OnPropertiesChanged()
        {
            if (MaskBox != null && base.Properties is RepositoryItemMemoEdit p)
            {
                MaskBox.ScrollBars = p.ScrollBars; MaskBox.WordWrap = p.WordWrap; MaskBox.AcceptsTab = p.AcceptsTab; MaskBox.AcceptsReturn = p.AcceptsReturn;
            }
            base.OnPropertiesChanged();
        }
    }

    /// <summary>A text editor with buttons at its side (Properties.Buttons).</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            buttonPanel.SendToBack();
            MaskBox.Click += (s, e) => { if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor) OnTextAreaClick(); };
        }
        public override string EditorTypeName => "ButtonEdit";
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        public event ButtonPressedEventHandler ButtonPressed { add => Properties.ButtonPressed += value; remove => Properties.ButtonPressed -= value; }

        protected virtual void OnTextAreaClick() { }
        /// <summary>Acts as if the user clicked <paramref name="button"/>.</summary>
        public void PerformClick(EditorButton button)
        {
            if (button == null || !button.Enabled) return;
            OnClickButton(button);
        }
        protected virtual void OnClickButton(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            Properties.RaiseButtonPressed(e);
            Properties.RaiseButtonClick(e);
        }
        void RebuildButtons()
        {
            buttonPanel.SuspendLayout();
            foreach (Control c in buttonPanel.Controls.Cast<Control>().ToList()) c.Dispose();
            buttonPanel.Controls.Clear();
            foreach (var b in Properties.Buttons.Where(b => b.Visible))
            {
                var image = b.ImageOptions.GetImage();
                var face = image != null ? "" : b.GetFaceText();
                var w = b.Width > 0 ? b.Width : Math.Max(18, TextRenderer.MeasureText(face, Font).Width + 6);
                var btn = new Button { Text = face, Image = image, Width = w, Dock = DockStyle.None, Height = Math.Max(16, Height), Margin = Padding.Empty, Enabled = b.Enabled && Enabled, Tag = b, TabStop = false, FlatStyle = FlatStyle.Flat };
                btn.FlatAppearance.BorderSize = 1;
                var button = b;
                btn.Click += (s, e) => PerformClick(button);
                buttonPanel.Controls.Add(btn);
            }
            buttonPanel.ResumeLayout();
        }
        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox == null) return;
            var style = Properties.TextEditStyle;
            MaskBox.ReadOnly = Properties.ReadOnly || style != TextEditStyles.Standard;
            MaskBox.Visible = style != TextEditStyles.HideTextEditor;
            buttonPanel.AutoSize = style != TextEditStyles.HideTextEditor;
            if (style == TextEditStyles.HideTextEditor) buttonPanel.Dock = DockStyle.Fill;
            RebuildButtons();
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); foreach (Control c in buttonPanel.Controls) c.Height = Height; }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            var b = Properties.Buttons.FirstOrDefault(x => x.Shortcut != null && x.Shortcut.IsExist && x.Shortcut.Key == e.KeyData);
            if (b != null) { PerformClick(b); e.Handled = true; }
        }
    }

    /// <summary>A numeric editor with up/down buttons.</summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit() { base.EditValue = 0m; }
        public override string EditorTypeName => "SpinEdit";
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        public decimal Value
        {
            get { try { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue); } catch (FormatException) { return 0m; } }
            set => EditValue = Properties.Clamp(value);
        }
        public event EventHandler ValueChanged { add => EditValueChanged += value; remove => EditValueChanged -= value; }
        protected override object ConvertText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            var v = Properties.Clamp(decimal.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture));
            return Properties.IsFloatValue ? v : Math.Round(v);
        }
        protected override void OnClickButton(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.SpinUp && !Properties.ReadOnly) ChangeValueByUser(Properties.Clamp(Value + Properties.Increment));
            else if (button.Kind == ButtonPredefines.SpinDown && !Properties.ReadOnly) ChangeValueByUser(Properties.Clamp(Value - Properties.Increment));
            else base.OnClickButton(button);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly) return;
            if (e.KeyCode == Keys.Up) { ChangeValueByUser(Properties.Clamp(Value + Properties.Increment)); e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { ChangeValueByUser(Properties.Clamp(Value - Properties.Increment)); e.Handled = true; }
        }
    }
}
