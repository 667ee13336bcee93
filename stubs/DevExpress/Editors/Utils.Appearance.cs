// Stand-in for the DevExpress library (DevExpress.Utils): appearance settings (font, colours, text layout).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
        public virtual void Assign(AppearanceOptions options)
        {
            UseFont = options.UseFont; UseForeColor = options.UseForeColor; UseBackColor = options.UseBackColor;
            UseBorderColor = options.UseBorderColor; UseTextOptions = options.UseTextOptions; UseImage = options.UseImage;
        }
        public virtual void Reset() => Assign(new AppearanceOptions());
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HKeyPrefix HotkeyPrefix { get; set; }
        public void Assign(TextOptions options)
        {
            HAlignment = options.HAlignment; VAlignment = options.VAlignment; WordWrap = options.WordWrap;
            Trimming = options.Trimming; HotkeyPrefix = options.HotkeyPrefix;
        }
        public void Reset() => Assign(new TextOptions());

        /// <summary>The text layout as a WinForms string format.</summary>
        public StringFormat GetStringFormat()
        {
            var sf = new StringFormat();
            sf.Alignment = HAlignment == HorzAlignment.Center ? StringAlignment.Center : HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            sf.LineAlignment = VAlignment == VertAlignment.Top ? StringAlignment.Near : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (WordWrap == WordWrap.NoWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            switch (Trimming)
            {
                case Trimming.None: sf.Trimming = StringTrimming.None; break;
                case Trimming.Character: sf.Trimming = StringTrimming.Character; break;
                case Trimming.Word: sf.Trimming = StringTrimming.Word; break;
                case Trimming.EllipsisWord: sf.Trimming = StringTrimming.EllipsisWord; break;
                case Trimming.EllipsisPath: sf.Trimming = StringTrimming.EllipsisPath; break;
                default: sf.Trimming = StringTrimming.EllipsisCharacter; break;
            }
            return sf;
        }
    }

    /// <summary>Font, colours and text layout of a visual element; Options.UseX says which are set.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AppearanceObject : IDisposable
    {
        Font font; Color foreColor, backColor, backColor2, borderColor; Image image;
        public AppearanceObject() { }
        public AppearanceObject(AppearanceObject parent) { ParentAppearance = parent; }
        public AppearanceObject(AppearanceDefault defaults) { if (defaults == null) return; foreColor = defaults.ForeColor; backColor = defaults.BackColor; font = defaults.Font; }
        public AppearanceObject ParentAppearance { get; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public event EventHandler Changed;
        protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public Font Font
        {
            get => font ?? ParentAppearance?.Font ?? Control.DefaultFont;
            set { font = value; Options.UseFont = value != null; OnChanged(); }
        }
        public Color ForeColor { get => foreColor.IsEmpty && ParentAppearance != null ? ParentAppearance.ForeColor : foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor { get => backColor.IsEmpty && ParentAppearance != null ? ParentAppearance.BackColor : backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get => backColor2; set { backColor2 = value; OnChanged(); } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; OnChanged(); } }
        public Image Image { get => image; set { image = value; Options.UseImage = value != null; OnChanged(); } }
        public LinearGradientMode GradientMode { get; set; }
        int fontSizeDelta;
        /// <summary>Points added to the parent (or default) font size.</summary>
        public int FontSizeDelta
        {
            get => fontSizeDelta;
            set { fontSizeDelta = value; var f = ParentAppearance?.Font ?? Control.DefaultFont; Font = new Font(f.FontFamily, Math.Max(1, f.Size + value), f.Style); }
        }
        public string Name { get; set; }

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null) return;
            font = source.font; foreColor = source.foreColor; backColor = source.backColor; backColor2 = source.backColor2;
            borderColor = source.borderColor; image = source.image; GradientMode = source.GradientMode;
            Options.Assign(source.Options); TextOptions.Assign(source.TextOptions); OnChanged();
        }
        public virtual void Reset()
        {
            font = null; foreColor = backColor = backColor2 = borderColor = Color.Empty; image = null;
            Options.Reset(); TextOptions.Reset(); OnChanged();
        }
        public AppearanceObject Clone() { var a = new AppearanceObject(); a.Assign(this); return a; }
        public Font GetFont() => Font;
        public Color GetForeColor() => ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor;
        public Color GetBackColor() => BackColor;
        public StringFormat GetStringFormat() => TextOptions.GetStringFormat();
        public SizeF CalcTextSize(Graphics g, string text, int width) => g.MeasureString(text ?? "", Font, width, GetStringFormat());

        /// <summary>Applies the set values to a WinForms control.</summary>
        public void ApplyTo(Control control)
        {
            if (control == null) return;
            if (Options.UseFont && font != null) control.Font = font;
            if (Options.UseForeColor && !foreColor.IsEmpty) control.ForeColor = foreColor;
            if (Options.UseBackColor && !backColor.IsEmpty && backColor.A == 255) control.BackColor = backColor;
        }
        public void DrawString(Drawing.GraphicsCache cache, string text, Rectangle bounds)
        {
            using (var brush = new SolidBrush(GetForeColor())) cache.Graphics.DrawString(text ?? "", Font, brush, bounds, GetStringFormat());
        }
        public void DrawString(Drawing.GraphicsCache cache, string text, Rectangle bounds, Font font, Brush brush, StringFormat format)
            => cache.Graphics.DrawString(text ?? "", font, brush, bounds, format);
        public StringFormat GetStringFormat(TextOptions defaultOptions) => Options.UseTextOptions || defaultOptions == null ? GetStringFormat() : defaultOptions.GetStringFormat();
        public TextOptions GetTextOptions() => TextOptions;
        public Brush GetBackBrush(Drawing.GraphicsCache cache) => cache.GetSolidBrush(BackColor.IsEmpty ? SystemColors.Window : BackColor);
        public void DrawBackground(Drawing.GraphicsCache cache, Rectangle bounds)
        {
            if (BackColor.IsEmpty) return;
            using (var brush = new SolidBrush(BackColor)) cache.Graphics.FillRectangle(brush, bounds);
        }
        public void Dispose() { }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(AppearanceObject parent) : base(parent) { }
    }

    public class AppearanceObjectEx : AppearanceObject { }

    /// <summary>Default appearance values used when nothing is set.</summary>
    public class AppearanceDefault
    {
        public AppearanceDefault() { }
        public AppearanceDefault(Color foreColor, Color backColor) { ForeColor = foreColor; BackColor = backColor; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
    }
}
