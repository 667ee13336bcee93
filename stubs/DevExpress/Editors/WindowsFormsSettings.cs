// Stand-in for the DevExpress library (XtraEditors application-wide settings): the right-to-left
// settings the client applies for its culture, and the paint and animation settings, kept for the controls that read them.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public static class WindowsFormsSettings
    {
        public static DefaultBoolean RightToLeft { get; set; } = DefaultBoolean.Default;
        /// <summary>The font the controls are drawn in unless they set their own.</summary>
        public static System.Drawing.Font DefaultFont { get; set; } = System.Drawing.SystemFonts.DefaultFont;
        public static DefaultBoolean RightToLeftLayout { get; set; } = DefaultBoolean.Default;
        /// <summary>Control animations; the stand-in controls do not animate.</summary>
        public static AnimationMode AnimationMode { get; set; }
        /// <summary>Draws through DirectX; the stand-in controls always draw through GDI, so nothing changes.</summary>
        public static void ForceDirectXPaint() { }
    }

    public enum AnimationMode { Default, DisableAll }
}
