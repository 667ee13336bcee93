// Stand-in for the DevExpress library (XtraEditors application-wide settings): the right-to-left
// settings the client applies for its culture, kept for the controls that read them.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public static class WindowsFormsSettings
    {
        public static DefaultBoolean RightToLeft { get; set; } = DefaultBoolean.Default;
        public static DefaultBoolean RightToLeftLayout { get; set; } = DefaultBoolean.Default;
    }
}
