using DevExpress.XtraEditors;

namespace App.Schematics
{
    /// <summary>
    /// Asks the operator for one line of text.
    /// </summary>
    public static class TextEntryDialog
    {
        /// <summary>
        /// Shows the question under the given title, pre-filled with defaultText; null when cancelled.
        /// </summary>
        public static string Prompt(string title, string prompt, string defaultText)
        {
            return XtraInputBox.Show(prompt, title, defaultText);
        }
    }
}
