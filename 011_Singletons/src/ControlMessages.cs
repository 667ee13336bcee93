using System.Windows.Forms;

namespace Singletons
{
    public static class ControlMessages
    {
        /// <summary>
        /// Shows a message box owned by the control's window.
        /// </summary>
        public static DialogResult ShowUserMessage(this Control owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
