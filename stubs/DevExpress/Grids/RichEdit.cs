// Stand-in for the DevExpress library (XtraRichEdit): a RichEditControl that edits plain and RTF text in the
// WinForms RichTextBox, with the document API (ranges, selection, character formatting) the code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using DevExpress.Services;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { PrintLayout, Draft, Simple }
    public enum DocumentLayoutUnit { Document, Twip, Pixel, Point, Inch, Millimeter, Centimeter }
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
    public enum RichEditScrollbarVisibility { Auto, Visible, Hidden }
    public enum RichEditBaseValueSource { Auto, Document, Control }

    public class RulerOptions { public RichEditRulerVisibility Visibility { get; set; } public bool ShowLeftIndent { get; set; } = true; }
    public class ScrollbarOptions { public RichEditScrollbarVisibility Visibility { get; set; } }
    public class DocumentCapabilitiesOptions
    {
        public DocumentCapability Bookmarks { get; set; } public DocumentCapability CharacterStyle { get; set; } public DocumentCapability CharacterFormatting { get; set; }
        public DocumentCapability Comments { get; set; } public DocumentCapability EndNotes { get; set; } public DocumentCapability FloatingObjects { get; set; }
        public DocumentCapability FootNotes { get; set; } public DocumentCapability HeadersFooters { get; set; } public DocumentCapability Hyperlinks { get; set; }
        public DocumentCapability InlinePictures { get; set; } public DocumentCapability InlineShapes { get; set; } public NumberingOptions Numbering { get; } = new NumberingOptions();
        public DocumentCapability Paragraphs { get; set; }
        public DocumentCapability ParagraphFormatting { get; set; } public DocumentCapability ParagraphStyle { get; set; } public DocumentCapability ParagraphTabs { get; set; }
        public DocumentCapability ParagraphFrames { get; set; } public DocumentCapability Sections { get; set; } public DocumentCapability TableStyle { get; set; }
        public DocumentCapability Tables { get; set; } public DocumentCapability TabSymbol { get; set; } public DocumentCapability Fields { get; set; }
        public DocumentCapability Undo { get; set; } public DocumentCapability Macros { get; set; } public DocumentCapability OleObjects { get; set; }
        public DocumentCapability ActiveX { get; set; } public DocumentCapability Charts { get; set; }
    }
    public class NumberingOptions { public DocumentCapability Bulleted { get; set; } public DocumentCapability MultiLevel { get; set; } public DocumentCapability Simple { get; set; } }
    public class CopyPasteOptions { public bool MaintainDocumentSectionSettings { get; set; } = true; public RichEditBaseValueSource InsertOptions { get; set; } }
    public class BehaviorOptions
    {
        public DocumentCapability CreateNew { get; set; } public DocumentCapability Save { get; set; } public DocumentCapability SaveAs { get; set; }
        public DocumentCapability Zooming { get; set; } public string TabMarker { get; set; } public bool UseFontSubstitution { get; set; } = true;
        public RichEditBaseValueSource FontSource { get; set; } public RichEditBaseValueSource ForeColorSource { get; set; }
    }
    public class ViewLayoutOptions { public bool AllowTablesToExtendIntoMargins { get; set; } }
    public class LayoutOptions { public ViewLayoutOptions DraftView { get; } = new ViewLayoutOptions(); public ViewLayoutOptions SimpleView { get; } = new ViewLayoutOptions(); public ViewLayoutOptions PrintLayoutView { get; } = new ViewLayoutOptions(); }
    public class MailMergeOptions { public bool KeepLastParagraph { get; set; } }
    public class AutoCorrectOptions { public bool ReplaceTextAsYouType { get; set; } = true; }
    public class RichEditAppearance { public DevExpress.Utils.AppearanceObject Text { get; } = new DevExpress.Utils.AppearanceObject(); }
    public class RichEditControlOptions
    {
        public BehaviorOptions Behavior { get; } = new BehaviorOptions();
        public LayoutOptions Layout { get; } = new LayoutOptions();
        public MailMergeOptions MailMerge { get; } = new MailMergeOptions();
        public AutoCorrectOptions AutoCorrect { get; } = new AutoCorrectOptions();
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public ScrollbarOptions HorizontalScrollbar { get; } = new ScrollbarOptions();
        public ScrollbarOptions VerticalScrollbar { get; } = new ScrollbarOptions();
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
        public CopyPasteOptions CopyPaste { get; } = new CopyPasteOptions();
    }
    public class RichEditView
    {
        internal RichEditControl Control;
        public Color BackColor => Control.BackColor;
        public Padding Padding { get; set; }
        public bool AdjustColorsToSkins { get; set; }
        public bool AllowDisplayLineNumbers { get; set; }
        public bool WordWrap { get => Control.WordWrap; set => Control.WordWrap = value; }
    }
    public class RichEditViews { public RichEditView SimpleView { get; internal set; } public RichEditView DraftView { get; internal set; } public RichEditView PrintLayoutView { get; internal set; } }

    public class RichEditControl : RichTextBox
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        public RichEditControl()
        {
            Document = new Document(this);
            var view = new RichEditView { Control = this };
            Views = new RichEditViews { SimpleView = view, DraftView = view, PrintLayoutView = view };
            AcceptsTab = true;
            TextChanged += (s, e) => { ContentChanged?.Invoke(this, EventArgs.Empty); if (!highlighting) (GetService(typeof(ISyntaxHighlightService)) as ISyntaxHighlightService)?.Execute(); };
            services[typeof(IKeyboardHandlerService)] = new KeyboardHandlerService(this);
        }
        bool highlighting;
        internal void Highlighting(bool on) => highlighting = on;
        public Document Document { get; }
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        /// <summary>The text appearance: its font and colours are applied to the box.</summary>
        public RichEditAppearance Appearance { get; } = new RichEditAppearance();
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            var t = Appearance.Text;
            if (t.Options.UseFont && t.Font != null) Font = t.Font;
            if (t.Options.UseBackColor) BackColor = t.BackColor;
            if (t.Options.UseForeColor) ForeColor = t.ForeColor;
        }
        public RichEditViews Views { get; }
        public RichEditView ActiveView => Views.SimpleView;
        public RichEditViewType ActiveViewType { get; set; }
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public object MenuManager { get; set; }
        public string RtfText { get => Rtf; set { Rtf = value; DocumentLoaded?.Invoke(this, EventArgs.Empty); } }
        public string HtmlText { get => Text; set { Text = Document.StripHtml(value); DocumentLoaded?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler DocumentLoaded;
        public event EventHandler ContentChanged;

        public void AddService(Type type, object service) => services[type] = service;
        public void ReplaceService<T>(T service) where T : class => services[typeof(T)] = service;
        public T GetService<T>() where T : class => GetService(typeof(T)) as T;
        protected override object GetService(Type service) => services.TryGetValue(service, out var s) ? s : base.GetService(service);

        /// <summary>Scrolls the caret into view (the box's own scrolling; the relative height is not used).</summary>
        public void ScrollToCaret(float relativeVerticalPosition) => ScrollToCaret();

        /// <summary>The key goes to the keyboard service; the box's default handling runs only where the default
        /// service was reached and left the key unhandled.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var service = GetService<IKeyboardHandlerService>();
            if (service != null)
            {
                var p = new DevExpress.Portable.Input.PortableKeyEventArgs(e.KeyData) { Handled = true };
                service.OnKeyDown(p);
                if (p.Handled) { e.Handled = true; e.SuppressKeyPress = true; }
            }
            if (!e.Handled) base.OnKeyDown(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            (GetService<IKeyboardHandlerService>())?.OnKeyPress(e);
            if (!e.Handled) base.OnKeyPress(e);
        }
    }
}

namespace DevExpress.XtraRichEdit.Services
{
    public interface ISyntaxHighlightService { void Execute(); void ForceExecute(); }
}

namespace DevExpress.Services
{
    using DevExpress.Portable.Input;
    public interface IKeyboardHandlerService
    {
        void OnKeyDown(PortableKeyEventArgs e);
        void OnKeyUp(PortableKeyEventArgs e);
        void OnKeyPress(KeyPressEventArgs e);
    }
    /// <summary>The control's default handling: Enter and Tab type their character at once (so a wrapper
    /// sees the result when the call returns); other keys are left to the box itself.</summary>
    internal class KeyboardHandlerService : IKeyboardHandlerService
    {
        readonly TextBoxBase box;
        public KeyboardHandlerService(TextBoxBase box) { this.box = box; }
        public void OnKeyDown(PortableKeyEventArgs e)
        {
            bool plain = (e.Modifiers & ~Keys.Shift) == 0;
            if (plain && e.KeyCode == PortableKeys.Enter) box.SelectedText = "\n";
            else if (e.KeyCode == PortableKeys.Tab && e.Modifiers == 0) box.SelectedText = "\t";
            else e.Handled = false;
        }
        public void OnKeyUp(PortableKeyEventArgs e) => e.Handled = false;
        public void OnKeyPress(KeyPressEventArgs e) { }
    }
    /// <summary>Passes keys on to the wrapped handler unless a subclass handles them.</summary>
    public class KeyboardHandlerServiceWrapper : IKeyboardHandlerService
    {
        public KeyboardHandlerServiceWrapper(IKeyboardHandlerService service) { Service = service; }
        public IKeyboardHandlerService Service { get; }
        public virtual void OnKeyDown(PortableKeyEventArgs e) => Service?.OnKeyDown(e);
        public virtual void OnKeyUp(PortableKeyEventArgs e) => Service?.OnKeyUp(e);
        public virtual void OnKeyPress(KeyPressEventArgs e) => Service?.OnKeyPress(e);
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    [Flags] public enum SearchOptions { None = 0, CaseSensitive = 1, WholeWord = 2 }

    public class DocumentPosition
    {
        public DocumentPosition(int pos) { Position = pos; }
        internal int Position { get; }
        public int ToInt() => Position;
        public override string ToString() => Position.ToString();
    }
    public class DocumentRange
    {
        public DocumentRange(int start, int length) { Start = new DocumentPosition(start); End = new DocumentPosition(start + length); Length = length; }
        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
        public int Length { get; }
        public bool Contains(DocumentPosition pos) => pos.ToInt() >= Start.ToInt() && pos.ToInt() <= End.ToInt();
    }
    public class Paragraph { internal Paragraph(DocumentRange range) { Range = range; } public DocumentRange Range { get; } }
    public class ParagraphCollection : IEnumerable<Paragraph>, ICollection
    {
        readonly List<Paragraph> items;
        internal ParagraphCollection(List<Paragraph> items) { this.items = items; }
        public Paragraph this[int index] => items[index];
        public int Count => items.Count;
        public IEnumerator<Paragraph> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        object ICollection.SyncRoot => this;
        bool ICollection.IsSynchronized => false;
    }
    public static class DocumentHelper { public static int GetParagraphStart(Paragraph paragraph) => paragraph.Range.Start.ToInt(); }

    public class CharacterProperties
    {
        internal DocumentRange Range;
        public virtual string FontName { get; set; }
        public virtual float? FontSize { get; set; }
        public Color? ForeColor { get; set; }
        public Color? BackColor { get; set; }
        public Color? UnderlineColor { get; set; }
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
    }
    public class SyntaxHighlightProperties { public Color? ForeColor { get; set; } public Color? BackColor { get; set; } }
    public class SyntaxHighlightToken
    {
        public SyntaxHighlightToken(int start, int length, SyntaxHighlightProperties properties) { Start = start; Length = length; Properties = properties; }
        public int Start { get; }
        public int Length { get; }
        public SyntaxHighlightProperties Properties { get; }
    }

    /// <summary>The document of a RichEditControl: positions are character offsets into its text.</summary>
    public class Document : SubDocument { internal Document(DevExpress.XtraRichEdit.RichEditControl box) : base(box) { } }
    public class SubDocument
    {
        readonly DevExpress.XtraRichEdit.RichEditControl box;
        internal SubDocument(DevExpress.XtraRichEdit.RichEditControl box) { this.box = box; DefaultCharacterProperties = new DefaultCharacters(box); }
        public string Text { get => box.Text; set => box.Text = value; }
        public int Length => box.TextLength;
        public DocumentRange Range => new DocumentRange(0, box.TextLength);
        public CharacterProperties DefaultCharacterProperties { get; }
        public DocumentRange Selection
        {
            get => new DocumentRange(box.SelectionStart, box.SelectionLength);
            set { box.SelectionStart = value.Start.ToInt(); box.SelectionLength = value.Length; }
        }
        public DocumentPosition CaretPosition
        {
            get => new DocumentPosition(box.SelectionStart);
            set { box.SelectionStart = value.ToInt(); box.SelectionLength = 0; }
        }
        public ParagraphCollection Paragraphs
        {
            get
            {
                var list = new List<Paragraph>();
                int start = 0;
                foreach (var line in box.Text.Split('\n')) { list.Add(new Paragraph(new DocumentRange(start, line.Length))); start += line.Length + 1; }
                return new ParagraphCollection(list);
            }
        }
        public DocumentRange CreateRange(int start, int length) => new DocumentRange(start, length);
        public DocumentRange CreateRange(DocumentPosition start, int length) => new DocumentRange(start.ToInt(), length);
        public string GetText(DocumentRange range) => box.Text.Substring(range.Start.ToInt(), Math.Min(range.Length, box.TextLength - range.Start.ToInt()));
        public DocumentRange Replace(DocumentRange range, string text) { Selection = range; box.SelectedText = text; return new DocumentRange(range.Start.ToInt(), text.Length); }
        public void Delete(DocumentRange range) => Replace(range, "");
        /// <summary>Replaces each occurrence of the text inside the range; returns how many were replaced.</summary>
        public int ReplaceAll(string find, string replaceWith, SearchOptions options, DocumentRange range)
        {
            var found = FindAll(find, options, range);
            foreach (var r in found.Reverse()) Replace(r, replaceWith);
            return found.Length;
        }
        public int ReplaceAll(string find, string replaceWith, SearchOptions options) => ReplaceAll(find, replaceWith, options, Range);
        public DocumentRange InsertText(DocumentPosition pos, string text) => Replace(new DocumentRange(pos.ToInt(), 0), text);
        public DocumentRange AppendText(string text) { int s = box.TextLength; box.AppendText(text); return new DocumentRange(s, text.Length); }
        public DocumentRange AppendHtmlText(string html) => AppendText(StripHtml(html));
        internal static string StripHtml(string html) => System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", ""));
        public DocumentRange[] FindAll(string text, SearchOptions options, DocumentRange range)
        {
            var result = new List<DocumentRange>();
            if (string.IsNullOrEmpty(text)) return result.ToArray();
            var cmp = (options & SearchOptions.CaseSensitive) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string all = box.Text; int end = Math.Min(all.Length, range.End.ToInt());
            for (int i = all.IndexOf(text, range.Start.ToInt(), cmp); i >= 0 && i + text.Length <= end; i = i + 1 < all.Length ? all.IndexOf(text, i + 1, cmp) : -1)
                result.Add(new DocumentRange(i, text.Length));
            return result.ToArray();
        }
        public DocumentRange[] FindAll(string text, SearchOptions options) => FindAll(text, options, Range);
        public CharacterProperties BeginUpdateCharacters(DocumentRange range) => new CharacterProperties { Range = range };
        /// <summary>Applies the formatting set on the properties to their range.</summary>
        public void EndUpdateCharacters(CharacterProperties p)
        {
            int selStart = box.SelectionStart, selLen = box.SelectionLength;
            box.Select(p.Range.Start.ToInt(), p.Range.Length);
            if (p.ForeColor.HasValue) box.SelectionColor = p.ForeColor.Value;
            if (p.BackColor.HasValue) box.SelectionBackColor = p.BackColor.Value;
            if (p.Bold.HasValue || p.Italic.HasValue || p.FontName != null || p.FontSize.HasValue)
            {
                var f = box.SelectionFont ?? box.Font;
                var style = f.Style;
                if (p.Bold.HasValue) style = p.Bold.Value ? style | FontStyle.Bold : style & ~FontStyle.Bold;
                if (p.Italic.HasValue) style = p.Italic.Value ? style | FontStyle.Italic : style & ~FontStyle.Italic;
                box.SelectionFont = new Font(p.FontName ?? f.FontFamily.Name, p.FontSize ?? f.Size, style);
            }
            box.Select(selStart, selLen);
        }
        public void ApplySyntaxHighlight(List<SyntaxHighlightToken> tokens)
        {
            box.Highlighting(true);
            try { foreach (var t in tokens) EndUpdateCharacters(new CharacterProperties { Range = new DocumentRange(t.Start, t.Length), ForeColor = t.Properties?.ForeColor, BackColor = t.Properties?.BackColor }); }
            finally { box.Highlighting(false); }
        }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        class DefaultCharacters : CharacterProperties
        {
            readonly RichTextBox box;
            public DefaultCharacters(RichTextBox box) { this.box = box; }
            public override string FontName { get => box.Font.FontFamily.Name; set => box.Font = new Font(value, box.Font.Size); }
            public override float? FontSize { get => box.Font.Size; set { if (value.HasValue) box.Font = new Font(box.Font.FontFamily, value.Value); } }
        }
    }
}

namespace DevExpress.XtraRichEdit.Utils { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraRichEdit.Commands
{
    /// <summary>Moves the caret to the start of its line.</summary>
    public class StartOfLineCommand
    {
        protected readonly RichEditControl Control;
        public StartOfLineCommand(RichEditControl control) { Control = control; }
        public virtual void Execute()
        {
            int pos = Control.SelectionStart;
            Control.Select(pos == 0 ? 0 : Control.Text.LastIndexOf('\n', pos - 1) + 1, 0);
        }
    }
    /// <summary>Moves the caret to the end of its line (before the line break).</summary>
    public class EndOfLineCommand : StartOfLineCommand
    {
        public EndOfLineCommand(RichEditControl control) : base(control) { }
        public override void Execute()
        {
            int end = Control.Text.IndexOf('\n', Control.SelectionStart);
            Control.Select(end < 0 ? Control.TextLength : end, 0);
        }
    }
}

namespace DevExpress.Portable.Input
{
    public enum PortableKeys { Tab = 9, Enter = 13, Escape = 27, F3 = 114 }
}
