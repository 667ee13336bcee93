/*
 * Starts the desktop client: it refuses to start under a debugger, then prepares the working
 * directory, exception handlers, translations, rendering and a client session. It connects using
 * the command line and runs the main form until it closes, then stops components, the session and
 * the log. If the connection fails, Main returns before creating the form. Two handlers send
 * UI-thread exceptions to message boxes and non-UI exceptions to the log.
 */
using IXLAVO.Logging;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using DevExpress.UserSkins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Singletons;
using App.Schematics;
using IXLAVO.Integriti.SharedTypes.Exceptions;

namespace App.Ribbons
{
	static class Program
	{
		// The main entry point for the application

		[STAThread]
		static void Main()
		{
			// Runs first so nothing else initialises when a debugger is found; its exception
			// escapes Main because no handlers are attached yet.
			DebuggerDetector.ThrowIfDebuggerPresent();
			StartupInitializer.Start();

			// Makes relative paths resolve against the executable's folder however the program was
			// launched.
			Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

			Application.ThreadException += OnThreadException;
			// Sends UI-thread exceptions to OnThreadException instead of the default dialog; this
			// call must come before any window is created.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			TS.LoadDefaultTranslationLanguageFromRegistry();
			ComponentHost.Start();

			// Reads a current-user registry value, created as 0 when missing; any nonzero value
			// switches DevExpress to DirectX painting.
			if ((int)RegistryHelper.GetValueSetDefault(Microsoft.Win32.Registry.CurrentUser, RegistryKeys.SettingsKey, RegistryKeys.ForceDirectXPaint, 0) != 0)
				WindowsFormsSettings.ForceDirectXPaint();

			WindowsFormsSettings.AnimationMode = AnimationMode.DisableAll;
			FormStateRestorer.InitialiseProducerManager(null);

			ClientSession.SetCurrent(new ClientSession(ClientApplicationType.SystemDesigner));
			// A workstation: the locally flagged programs of its actions run here, not on the server.
			IXLAVO.Integriti.Scheduler.Actions.Application.CurrentApplication = new IXLAVO.Integriti.Scheduler.Actions.Application();

			var sdkClientRpc = ClientSession.Current.ConnectFromCommandLine(delegate (IProgressReporter speedProgressFrm)
			{
				speedProgressFrm.ReportProgress(TS.Translate("Starting Integriti System Designer"), 25, 100);
				PresentationModule.Setup(speedProgressFrm);
			});

			// Null means no connection was made, so Main returns without showing the form or
			// running the shutdown steps below.
			if (sdkClientRpc == null)
			{
				return;
			}

			DeserializationSettings.RegisterTrustedAssembly(typeof(BindingSource).Assembly);
			BonusSkins.Register();

			using (var form = new MainForm())
			{
				Application.Run(form);
			}

			// Runs only after the main form has closed.
			ComponentHost.Stop();

			ClientSession.Current.Disconnect();

			Log.Shutdown();
		}

		static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
		{
			try
			{
				// Cancellations are ignored without any message.
				if (t.Exception is OperationCanceledException)
				{
					return;
				}

				if (t.Exception is System.Security.SecurityException)
				{
					var message = t.Exception.Message;

					if (FeatureFlags.IsPROModeAvailable())
						message += Environment.NewLine + TS.Translate("This feature is only available in the PRO version of Integriti");
					XtraMessageBox.Show(message, TS.Translate("Operation not permitted for operator"));

					return;
				}

				if (t.Exception is LicensingException)
				{
					XtraMessageBox.Show(t.Exception.Message, TS.Translate("Licensing"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				Log.WriteException(LogLevel.Warning, t.Exception, "UI Exception");
				XtraMessageBox.Show(t.Exception.Message, TS.Translate("Windows Forms Error"));
			}
			catch(Exception fatalError)
			{
				Log.WriteException(LogLevel.Fatal, fatalError, "Final Windows Form Error");
				Application.Exit();
			}
		}

		static void OnUnhandledException(object sender, UnhandledExceptionEventArgs t)
		{
			try
			{
				// Whether the cast or the logging throws or not, the finally block still exits the
				// application.
				Exception e = (Exception)t.ExceptionObject;

				Log.WriteException(LogLevel.Fatal, e, "Fatal Non-UI Error");
			}
			finally
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// Returns the first entry of Application.OpenForms, or null when no form is open.
		/// </summary>
		public static Form FirstOpenForm
		{
			get
			{
				return Application.OpenForms.Count > 0 ? Application.OpenForms[0] :
					null;
			}
		}
	}
}
