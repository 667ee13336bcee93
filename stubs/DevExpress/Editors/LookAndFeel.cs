// Stand-in for the DevExpress library (DevExpress.LookAndFeel, DevExpress.Skins, DevExpress.UserSkins):
// skin names are remembered; skin colours come from the system colours.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    /// <summary>Look-and-feel settings of a control; by default it follows <see cref="Default"/>.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UserLookAndFeel
    {
        static UserLookAndFeel defaultLookAndFeel;
        public static UserLookAndFeel Default => defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeel());
        string skinName = "DevExpress Style", paletteName = "";
        public UserLookAndFeel() { }
        public UserLookAndFeel(object owner) { }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public string SkinName { get => UseDefaultLookAndFeel && this != Default ? Default.SkinName : skinName; set { skinName = value; OnStyleChanged(); } }
        public string ActiveSkinName => SkinName;
        public string ActiveSvgPaletteName => UseDefaultLookAndFeel && this != Default ? Default.ActiveSvgPaletteName : paletteName;
        public UserLookAndFeel ActiveLookAndFeel => UseDefaultLookAndFeel && this != Default ? Default : this;
        public ActiveLookAndFeelStyle ActiveStyle => (ActiveLookAndFeelStyle)Enum.Parse(typeof(ActiveLookAndFeelStyle), ActiveLookAndFeel.Style.ToString());
        public event EventHandler StyleChanged;
        protected void OnStyleChanged() => StyleChanged?.Invoke(this, EventArgs.Empty);
        public void SetSkinStyle(string skinName) => SetSkinStyle(skinName, "");
        public void SetSkinStyle(string skinName, string paletteName)
        {
            this.skinName = skinName; this.paletteName = paletteName ?? ""; Style = LookAndFeelStyle.Skin; UseDefaultLookAndFeel = false; OnStyleChanged();
        }
        public void Reset() { skinName = "DevExpress Style"; paletteName = ""; UseDefaultLookAndFeel = true; OnStyleChanged(); }
        public void Assign(UserLookAndFeel source) { skinName = source.skinName; paletteName = source.paletteName; UseDefaultLookAndFeel = source.UseDefaultLookAndFeel; Style = source.Style; OnStyleChanged(); }
    }

    /// <summary>The component that holds the application's default look and feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) : this() { container?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    public static class CommonColors
    {
        public const string WindowText = "WindowText", Window = "Window", DisabledText = "DisabledText", DisabledControl = "DisabledControl",
            ControlText = "ControlText", Control = "Control", HighlightText = "HighlightText", Highlight = "Highlight", Critical = "Critical", Warning = "Warning", Information = "Information", Question = "Question";
    }

    /// <summary>Named colours of a skin; names not known map to the system colour of that name.</summary>
    public class SkinColors
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color this[string name] { get => GetColor(name); set => colors[name] = value; }
        public Color GetColor(string name) => GetColor(name, Color.Empty);
        public Color GetColor(string name, Color defaultColor)
        {
            if (name != null && colors.TryGetValue(name, out var c)) return c;
            switch (name)
            {
                case CommonColors.DisabledControl: return SystemColors.Control;
                case CommonColors.DisabledText: return SystemColors.GrayText;
                case CommonColors.Critical: return Color.Red;
                case CommonColors.Warning: return Color.Orange;
                case CommonColors.Information: return Color.SteelBlue;
                case CommonColors.Question: return Color.SteelBlue;
            }
            var known = Color.FromName(name ?? "");
            return known.IsKnownColor ? known : defaultColor;
        }
    }

    public class SkinElement
    {
        public SkinElement(string name) { ElementName = name; }
        public string ElementName { get; }
        public SkinColor Color { get; } = new SkinColor();
        public SkinColors Properties { get; } = new SkinColors();
    }
    public class SkinColor
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color GetSolidImageCenterColor() => BackColor;
        public Color GetBackColor() => BackColor;
        public Color GetForeColor() => ForeColor;
    }

    public class Skin
    {
        readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();
        public Skin(string name) { Name = name; }
        public string Name { get; }
        public SkinColors Colors { get; } = new SkinColors();
        public SkinColors Properties { get; } = new SkinColors();
        public SkinElement this[string elementName] { get { if (!elements.TryGetValue(elementName, out var e)) elements[elementName] = e = new SkinElement(elementName); return e; } }
    }

    /// <summary>Skins of one product area; one skin object per skin name.</summary>
    public class SkinProductBase
    {
        readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();
        public Skin Get(LookAndFeel.UserLookAndFeel lookAndFeel)
        {
            var name = (lookAndFeel ?? LookAndFeel.UserLookAndFeel.Default).ActiveSkinName ?? "";
            lock (skins) { if (!skins.TryGetValue(name, out var s)) skins[name] = s = new Skin(name); return s; }
        }
    }

    public static class CommonSkins
    {
        static readonly SkinProductBase product = new SkinProductBase();
        public const string SkinWarningColor = "Warning", SkinQuestionColor = "Question", SkinInformationColor = "Information", SkinCriticalColor = "Critical";
        public static Skin GetSkin(LookAndFeel.UserLookAndFeel lookAndFeel) => product.Get(lookAndFeel);
        public static Skin GetSkin(object provider) => product.Get(provider as LookAndFeel.UserLookAndFeel);
    }

    public static class TabSkins
    {
        static readonly SkinProductBase product = new SkinProductBase();
        public const string SkinTabPane = "TabPane";
        public static Skin GetSkin(object provider) => product.Get(provider as LookAndFeel.UserLookAndFeel);
    }

    public static class EditorsSkins
    {
        static readonly SkinProductBase product = new SkinProductBase();
        public const string SkinHyperlinkTextColor = "HyperLinkTextColor";
        public static Skin GetSkin(LookAndFeel.UserLookAndFeel lookAndFeel)
        {
            var s = product.Get(lookAndFeel);
            if (!s.Colors.GetColor(SkinHyperlinkTextColor).IsEmpty) return s;
            s.Colors[SkinHyperlinkTextColor] = Color.Blue;
            return s;
        }
    }

}

namespace DevExpress.UserSkins
{
    /// <summary>Registers the extra skins (names only here).</summary>
    public static class BonusSkins
    {
        public static void Register() { }
    }
}
