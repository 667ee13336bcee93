// Stand-in for the DevExpress library (DevExpress.Utils): enums and plain helper types that the code names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HKeyPrefix { Default, None, Show, Hide }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum ToolTipAnchor { Default, Object, Cursor }
    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum SvgImageColorizationMode { Default, None, Full, CommonPalette, CommandBar }
    public enum GroupStyle { Default, Light, Standard, Title, Card }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum BeakPanelBeakLocation { Default, Left, Top, Right, Bottom }
    public enum FlyoutPanelButtonPanelLocation { Default, Top, Bottom }

    /// <summary>Formats values for display (FormatType + FormatString).</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FormatInfo
    {
        public FormatInfo() { }
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public IFormatProvider Format { get; set; }
        public void Assign(FormatInfo info) { if (info == null) return; FormatType = info.FormatType; FormatString = info.FormatString; Format = info.Format; }
        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is DBNull) return "";
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString))
            {
                try
                {
                    if (FormatString.Contains("{")) return string.Format(Format, FormatString, val);
                    if (val is IFormattable f) return f.ToString(FormatString, Format);
                }
                catch (FormatException) { }
            }
            return val.ToString();
        }
        public void Reset() { FormatType = FormatType.None; FormatString = ""; Format = null; }
    }

    /// <summary>A key combination shown next to a command.</summary>
    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut() : this(Keys.None) { }
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public bool IsExist => Key != Keys.None;
        public override string ToString() => Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key);
    }

    /// <summary>Marker class whose namespace locates embedded resources.</summary>
    public class ResFinder { }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
            => e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        public static DXMouseEventArgs GetMouseArgs(Control control, EventArgs e)
        {
            if (e is MouseEventArgs me) return GetMouseArgs(me);
            var p = control == null ? Control.MousePosition : control.PointToClient(Control.MousePosition);
            return new DXMouseEventArgs(Control.MouseButtons, 1, p.X, p.Y, 0);
        }
    }

    public static class DeserializationSettings
    {
        static readonly List<string> trusted = new List<string>();
        public static void RegisterTrustedAssembly(string assemblyName) { lock (trusted) trusted.Add(assemblyName); }
        public static void RegisterTrustedAssembly(System.Reflection.Assembly assembly) => RegisterTrustedAssembly(assembly.FullName);
    }
}
