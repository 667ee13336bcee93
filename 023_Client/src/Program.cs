/*
 * Entry point of the GateKeeper workstation client. Main first sets up process-wide state: the
 * working folder, exception handlers, translations, the component host and paint settings. It then
 * connects a client session from the command line, passing StartupPluginClientRPC as the startup
 * step that reports progress and runs the preflight plugin. On success it runs MainForm until it
 * closes, then stops the host, disconnects and shuts logging down in that order. Two handlers
 * split failures: UI-thread exceptions are shown in dialogs, while other unhandled exceptions are
 * logged as fatal and end the application.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;
using IXLAVO.AutoUpdate;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Logging;
using IXLAVO.RPC;
using IXLAVO.Util;
using Microsoft.Win32;
using Singletons;
using App.Schematics;

namespace Client
{
    internal static class Program
    {
        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            StartupInitializer.Start();
            UpdateUtil.StartLastCachedClientVersion();
            // Makes relative file paths resolve against the executable's folder instead of the
            // folder the process was launched from.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

            Application.ThreadException += ThreadExceptionHandler;
            // Sends UI-thread exceptions to ThreadExceptionHandler instead of ending the process;
            // Windows Forms requires this before any control is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            TS.LoadDefaultTranslationLanguageFromRegistry();
            ComponentHost.Start();

            // DirectX painting is forced only when the current-user setting holds a nonzero value;
            // 0 is passed as the default.
            if ((int)RegistryHelper.GetValueSetDefault(Registry.CurrentUser, RegistryKeys.SettingsKey,
                    RegistryKeys.ForceDirectXPaint, 0) != 0)
            {
                WindowsFormsSettings.ForceDirectXPaint();
            }

            WindowsFormsSettings.AnimationMode = AnimationMode.DisableAll;

            FormStateRestorer.InitialiseProducerManager(null);
            ClientSession.SetCurrent(new ClientSession(ClientApplicationType.GateKeeper));
            // A workstation: the locally flagged programs of its actions run here, not on the server.
            IXLAVO.Integriti.Scheduler.Actions.Application.CurrentApplication = new IXLAVO.Integriti.Scheduler.Actions.Application();
            // A null client ends Main here, so ComponentHost.Stop, Disconnect and Log.Shutdown are
            // not reached on this path.
            var client = ClientSession.Current.ConnectFromCommandLine(StartupPluginClientRPC);
            if (client == null)
            {
                return;
            }

            BonusSkins.Register();

            // The form is disposed once Application.Run returns after it closes, and only then do
            // the shutdown steps run.
            using (var mainForm = new MainForm())
            {
                Application.Run(mainForm);
            }

            ComponentHost.Stop();
            ClientSession.Current.Disconnect();
            Log.Shutdown();
        }

        private static void StartupPluginClientRPC(IProgressReporter sender)
        {
            // Reports 25 of 100 before preflight so the progress display moves during startup.
            sender.ReportProgress(TS.Translate("Starting Integriti GateKeeper"), 25, 100);
            PreflightPlugin.RunPreflight(sender);
        }

        private static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                // Security and licensing errors are shown to the operator without logging; only
                // other exceptions are logged before their dialog.
                if (e.Exception is System.Security.SecurityException)
                {
                    XtraMessageBox.Show(e.Exception.Message, TS.Translate("Operation not permitted for operator"));
                }
                else
                {
                    if (e.Exception is LicensingException)
                    {
                        XtraMessageBox.Show(e.Exception.Message, TS.Translate("Licensing"), MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                    else
                    {
                        Log.WriteException(LogLevel.ERROR, e.Exception, "UI Exception");
                        XtraMessageBox.Show(e.Exception.Message, TS.Translate("Windows Forms Error"));
                    }
                }
            }
            catch (Exception dialogError)
            {
                // Reached when showing or logging the error itself fails, which ends the
                // application rather than leaving it in an unknown state.
                Log.WriteException(LogLevel.FATAL, dialogError, "Final Windows Form Error");
                Application.Exit();
            }
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var ex = (Exception) e.ExceptionObject;
                Log.WriteException(LogLevel.FATAL, ex, "Fatal Non-UI Error");
            }
            finally
            {
                // Runs in finally, so the application exits even if the cast or the logging above
                // throws.
                Application.Exit();
            }
        }
    }
}
