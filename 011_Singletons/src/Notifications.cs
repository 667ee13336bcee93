using System.Windows.Forms;

namespace Singletons
{
    /// <summary>
    /// Tells the operator about a finished change.
    /// </summary>
    public static class Notifications
    {
        public static void Alert(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
