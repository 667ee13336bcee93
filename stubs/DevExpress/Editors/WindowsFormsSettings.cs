// Stand-in for the DevExpress library (XtraEditors application-wide settings): the right-to-left
// settings the client applies for its culture, kept for the controls that read them.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public static class WindowsFormsSettings
    {
        public static DefaultBoolean RightToLeft { get; set; } = DefaultBoolean.Default;
        /// <summary>The font the controls are drawn in unless they set their own.</summary>
        public static System.Drawing.Font DefaultFont { get; set; } = System.Drawing.SystemFonts.DefaultFont;
        public static DefaultBoolean RightToLeftLayout { get; set; } = DefaultBoolean.Default;
    }
}
