/*
 * Shows a modal message box that closes itself after a timeout, in a WPF form and in a WinForms
 * form that uses DevExpress. Each static Show call builds a new instance, and the constructor adds
 * the process ID to the title to make the caption. A one-shot threading timer is then armed and
 * the box is shown, blocking the caller. When the timer fires, CloseMessageBox finds the window by
 * that caption through Win32 FindWindow and sends it WM_CLOSE, which ends the blocked Show call.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
namespace App.Schematics
{
    public abstract class TimedMessageBoxBase
    {
        /// <summary>
        /// 16 is the Win32 WM_CLOSE message.
        /// </summary>
        protected const int WmClose = 16;
        /// <summary>
        /// Each instance owns one timer, which it disposes after the timer fires.
        /// </summary>
        protected System.Threading.Timer closeTimer;
        /// <summary>
        /// The window title the box is shown with, and also the title FindWindow searches for.
        /// </summary>
        protected string caption;

        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        protected static extern IntPtr FindWindow(string className,
            string windowName);

        /// <summary>
        /// Runs on a thread-pool thread. If the box was already dismissed, no window is found and
        /// only the timer is disposed.
        /// </summary>
        protected void CloseMessageBox(object state)
        {
            var windowHandle = FindWindow(null, caption);
            if (windowHandle != IntPtr.Zero)
            {
                SendMessage(windowHandle, WmClose,
                    IntPtr.Zero, IntPtr.Zero);
            }
            closeTimer.Dispose();
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        protected static extern IntPtr SendMessage(
            IntPtr hWnd, uint msg, IntPtr wParam,
            IntPtr lParam);
    }
    public class WpfMessageBox : TimedMessageBoxBase
    {
        public WpfMessageBox(string title)
        {
            // Example: title "Inactivity Timeout" in process 1234 becomes "Inactivity Timeout
            // [1234]".
            caption = string.Format("{0} [{1}]", title, Process.GetCurrentProcess().Id);
        }
        System.Windows.MessageBoxResult ShowMessage(string message, int timeout)
        {
            // The timer is created disabled and armed on the next line, so closeTimer is assigned
            // before the callback can dispose it.
            closeTimer = new System.Threading.Timer(CloseMessageBox, null, Timeout.Infinite, Timeout.Infinite);
            closeTimer.Change(timeout, Timeout.Infinite);
            // Blocks the calling thread until the user clicks OK or the timer closes the window.
            var result = System.Windows.MessageBox.Show(message, caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK);
            return result;
        }
        /// <summary>
        /// Same as ShowWithResult, but the result is discarded.
        /// </summary>
        public static void Show(string message, string title, int timeout)
        {
            var messageBox = new WpfMessageBox(title);
            messageBox.ShowMessage(message, timeout);
        }
        public static System.Windows.MessageBoxResult ShowWithResult(string message, string title, int timeout)
        {
            var messageBox = new WpfMessageBox(title);
            return messageBox.ShowMessage(message, timeout);
        }
    }
    public class WinFormsMessageBox : TimedMessageBoxBase
    {
        public WinFormsMessageBox(string title)
        {
            caption = string.Format("{0} [{1}]", title, Process.GetCurrentProcess().Id);
        }

        System.Windows.Forms.DialogResult ShowMessage(string message, int timeout, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            closeTimer = new System.Threading.Timer(CloseMessageBox, null, Timeout.Infinite, Timeout.Infinite);
            closeTimer.Change(timeout, Timeout.Infinite);
            // Both the message and the caption go through Translate before display.
            System.Windows.Forms.DialogResult dr = DevExpress.XtraEditors.XtraMessageBox.Show(IXLAVO.Util.TS.Translate(message), IXLAVO.Util.TS.Translate(caption), buttons, icon);
            return dr;
        }
        public static void Show(string message, string title, int timeout)
        {
            var messageBox = new WinFormsMessageBox(title);
            messageBox.ShowMessage(message, timeout);
        }
        public static DialogResult ShowWithResult(string message, string title, int timeout)
        {
            var messageBox = new WinFormsMessageBox(title);
            // Passes the same values as the parameter defaults.
            return messageBox.ShowMessage(message, timeout, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        public static void Show(string message, string title, int timeout, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            var messageBox = new WinFormsMessageBox(title);
            messageBox.ShowMessage(message, timeout, buttons, icon);
        }
        public static System.Windows.Forms.DialogResult ShowWithResult(string message, string title, int timeout, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            var messageBox = new WinFormsMessageBox(title);
            return messageBox.ShowMessage(message, timeout, buttons, icon);
        }
    }
}
