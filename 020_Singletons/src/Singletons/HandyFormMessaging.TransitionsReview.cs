using System.Threading.Tasks;
using System.Windows.Forms;

namespace Singletons
{
    /// <summary>Shows a message with an OK button without blocking the caller (TransitionsReview's TaskExtensions).</summary>
    internal static class HandyFormMessaging
    {
        internal static void ShowOkMessageInTaskThread(string message)
        {
            Task.Run(() => MessageBox.Show(message, string.Empty, MessageBoxButtons.OK));
        }
    }
}
