using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {
        /// <summary>
        /// Asks the user to pick one value of the enum <typeparamref name="T"/> (starting at
        /// <paramref name="defaultValue"/>); null when the dialog is cancelled.
        /// </summary>
        public static T? GetUserInputFromEnum<T>(IWin32Window owner, string caption, string prompt, T defaultValue) where T : struct
        {
            ImageComboBoxEdit editor = new ImageComboBoxEdit();
            PopulateEnumItems(editor, typeof(T));
            object value = XtraInputBox.Show(new XtraInputBoxArgs(owner, caption, prompt, defaultValue) { Editor = editor });
            return value is T ? (T?)(T)value : null;
        }
    }
}
