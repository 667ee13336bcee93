/*
 * Starts the viewer on an STA thread. It first makes the UI culture follow the formatting culture
 * and installs a handler that reports unhandled UI-thread exceptions in message boxes instead of
 * ending the process.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace ZenlaLor
{
	static class Program
	{
        [STAThread]
		static void Main()
		{
            Thread.CurrentThread.CurrentUICulture=Thread.CurrentThread.CurrentCulture;
		    
            Application.ThreadException += delegate (
                object x,
                ThreadExceptionEventArgs y
                )
            {
                Exception ex=y.Exception;
                if (ex == null)
                    MessageBox.Show("Unexpected error "+y.ToString());
                
                
                // A missing System.IO.Compression assembly gets a specific message naming the
                // required .NET version, and the handler returns without showing the generic
                // message.
                if ((ex is System.IO.FileNotFoundException && ex.Message.Contains("System.IO.Compression")))
                {
                    MessageBox.Show(
                        "Exporting the Log requires .NET 4.5 or newer to be installed.", ex.GetType().ToString());
                    return;
                }
                if ( ex != null)
                    MessageBox.Show("Unhandled Error: " + ex.Message, ex.GetType().ToString());

            };
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmLogViewer());
		}
	}
}
