/*
 * Entry point of the maintenance tool. It reads the server name and server path from the
 * local-machine registry and builds a schema manager from them. If the command line has arguments,
 * it first tries an automatic action, and it exits when one is handled; otherwise it shows the
 * database configuration dialog. The automatic actions either launch helper executables next to
 * this program without waiting for them, or repair the built-in operator, system settings and
 * workstation lockdowns in one database session and report each change in a message box.
 */
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.SchemaManager;
using IXLAVO.Util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace App.Maintenance
{
    internal sealed class Program
    {
        public Program()
        {
        }

        [STAThread]
        private static void Main(string[] args)
        {
            StartupSettings.InitStartUp();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CommandLineArgsParser commandLineArgsParser = new CommandLineArgsParser(args);
            // Both registry lookups pass a default value, used when the registry holds none.
            string valueSetDefault = (string)RegistryHelper.GetValueSetDefault(Registry.LocalMachine, DefaultNames.RegistryKeyPath, "Server", DefaultNames.DefaultServer);
            string valueSetDefault2 = (string)RegistryHelper.GetValueSetDefault(Registry.LocalMachine, DefaultNames.RegistryKeyPath, "ServerPath", DefaultNames.DefaultServerPath);
            DatabaseSchemaManager databaseSchemaManager = new DatabaseSchemaManager(new DriverConfiguration(valueSetDefault, valueSetDefault2));
            BaseDBManager dBManager = databaseSchemaManager.GetDBManager();
            // The automatic path is tried only when arguments were given; with none, the dialog
            // always opens.
            if (commandLineArgsParser.Count > 0 && Program.AutomaticConfiguration(commandLineArgsParser, dBManager))
            {
                return;
            }
            using (frmDbConfiguration frmDbConfiguration = new DbConfigurationForm(databaseSchemaManager))
            {
                // An "Upgrade" argument that matches no automatic action still changes dialog
                // behaviour: the dialog is told to try an upgrade or create by itself.
                if (commandLineArgsParser.Get<bool>("Upgrade", false))
                {
                    frmDbConfiguration.AttemptAutomaticUpgradeorCreate = true;
                }
                DialogResult dialogResult = frmDbConfiguration.ShowDialog();
            }
            ComponentInitializer.Initialize(null);
        }

        /// <summary>
        /// Checks flags in a fixed order, and the first handled flag returns true, so with both
        /// CreateAdmin and License given only CreateAdmin runs. For the launch actions, exceptions
        /// are swallowed and true is still returned. Returns false when no handled flag is present,
        /// which lets Main show the dialog.
        /// </summary>
        private static bool AutomaticConfiguration(CommandLineArgsParser args, BaseDBManager mSessionManager)
        {
            // Helper executables and their argument files are resolved relative to this program's
            // own folder.
            string directoryName = Path.GetDirectoryName(Application.ExecutablePath);
            if (args.Get<bool>("CreateAdmin", false))
            {
                try
                {
                    // The two processes are started one after another without waiting, so the
                    // second may start before the first has finished.
                    Program.SilentlyRunCommandLineConsole(Path.Combine(directoryName, "Strings.exe"), $"admin {Path.Combine(directoryName, "setup.ini")}");
                    Program.SilentlyRunCommandLineConsole(Path.Combine(directoryName, "ServiceManager.exe"), "registerAndStart");
                }
                catch (System.Exception)
                {
                }
                return true;
            }
            if (args.Get<bool>("CreateSchedule", false))
            {
                try
                {
                    Program.SilentlyRunCommandLineConsole(Path.Combine(directoryName, "Strings.exe"), $"schedule {Path.Combine(directoryName, ResourceStrings.ReadString(20592))}");
                    Program.SilentlyRunCommandLineConsole(Path.Combine(directoryName, "ServiceManager.exe"), string.Format(ResourceStrings.ReadString(20653)));
                }
                catch (System.Exception)
                {
                }
                return true;
            }
            if (args.Get<bool>("CreateMap", false))
            {
                try
                {
                    Program.SilentlyRunCommandLineConsole(Path.Combine(directoryName, "Strings.exe"), $"map {Path.Combine(directoryName, ResourceStrings.ReadString(20862))}");
                    // The extra run happens only on a 64-bit operating system.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        Program.SilentlyRunCommandLineConsole(Path.Combine(directoryName, "Strings.exe"), string.Format(ResourceStrings.ReadString(20937), Path.Combine(directoryName, ResourceStrings.ReadString(21016))));
                    }
                }
                catch (System.Exception)
                {
                }
                return true;
            }
            if (args.Get<bool>("License", false))
            {
                try
                {
                    Program.SilentlyRunCommandLineConsole(Path.Combine(directoryName, "Strings.exe"), string.Format(ResourceStrings.ReadString(21142), Path.Combine(directoryName, ResourceStrings.ReadString(21215))));
                    Program.SilentlyRunCommandLineConsole(Path.Combine(directoryName, "Strings.exe"), string.Format(ResourceStrings.ReadString(21142), Path.Combine(directoryName, ResourceStrings.ReadString(21286))));
                }
                catch (System.Exception)
                {
                }
                return true;
            }
            // This branch opens and disposes a session and does not return, so evaluation
            // continues with ResetBuiltInOperator; if that flag is absent too, the method returns
            // false and the dialog opens.
            if (args.Get<bool>("ClearOperatorLockouts", false))
            {
                using (mSessionManager.GetSession())
                {
                }
            }
            if (args.Get<bool>("ResetBuiltInOperator", false))
            {
                // Collects a message for each repair; the list is shown joined in the final
                // message box.
                List<string> stringList = new List<string>();
                using (ISession session = mSessionManager.GetSession())
                {
                    // Looks up the operator whose user name equals "builtin", ignoring case;
                    // FirstResult gives null when there is none, and a new record is then built.
                    Operator @operator = session.CreateQuery<Operator>().Where(Filter.EqualIgnoreCase("User Name", "builtin")).FirstResult();
                    if (@operator == null)
                    {
                        @operator = new Operator()
                        {
                            UserName = "builtin",
                            Name = "Built-In Administrator"
                        };
                        stringList.Add(TS.Translate("User not found by username.\\nOperator record was recreated.\\n\\nDetected issues with the operator record were:"));
                    }
                    // A fresh salt is made on every reset, and the default password is hashed with
                    // it, so the stored hash changes even when the password text stays the same.
                    @operator.PasswordSalt = LoginParameters.Make32ByteSalt();
                    @operator.PasswordHash = LoginParameters.ComputePasswordHash(@operator.PasswordSalt, "builtin");
                    stringList.Add(TS.Translate("The password has been reset to the default password."));
                    // Each repair below adds a message only when the value actually differed, so
                    // the report lists only real changes, apart from the password line, which is
                    // always added.
                    if (@operator.OperatorType != null)
                    {
                        @operator.OperatorType = null;
                        stringList.Add(TS.Translate("The operator was set to be a built-in admin."));
                    }
                    if (@operator.Disabled)
                    {
                        @operator.Disabled = false;
                        stringList.Add(TS.Translate("The operator was not enabled."));
                    }
                    if (@operator.AuthenticationMode != AuthenticationMode.BuiltIn)
                    {
                        @operator.AuthenticationMode = AuthenticationMode.BuiltIn;
                        stringList.Add(TS.Translate("The operator could not log in when all methods of login were disabled."));
                    }
                    session.Save(@operator);
                    SystemSettings systemSettings = ApplicationDbManager.GetSystemSettings(session);
                    if (!systemSettings.EnableBuiltInAuthentication)
                    {
                        stringList.Add(TS.Translate("Built-in authentication was not enabled."));
                    }
                    // Built-in authentication is enabled and two-factor mode is set to None
                    // unconditionally; the checks just before only decide whether a message is
                    // added.
                    systemSettings.EnableBuiltInAuthentication = true;
                    if (systemSettings.TwoFactorAuthMode != 0)
                    {
                        stringList.Add(TS.Translate("Two factor authentication was enabled."));
                    }
                    systemSettings.TwoFactorAuthMode = TwoFactorAuthMode.None;
                    session.Save(systemSettings);
                    // The query returns only workstations that are locked down or have a lockdown
                    // input, and ToList loads them all before any is changed and saved.
                    foreach (Workstation workstation in session.CreateLinqQuery<Workstation>().Where((Workstation w) => (w.LockDown != Workstation.LockDownModes.NotLockedDown) || (w.LockDownInput != null)).ToList())
                    {
                        if (workstation.LockDown != Workstation.LockDownModes.NotLockedDown)
                        {
                            workstation.LockDown = Workstation.LockDownModes.NotLockedDown;
                            stringList.Add(TS.TranslateFS("The workstation '{0}' was in lock down.", new object[]
                            {
                                workstation.HostName
                            }));
                        }
                        if (workstation.LockDownInput != null)
                        {
                            workstation.LockDownInput = null;
                            stringList.Add(TS.TranslateFS("The workstation '{0}' had a configured lock down input.", new object[]
                            {
                                workstation.HostName
                            }));
                        }
                        session.Save(workstation);
                    }
                }
                // The list is joined with a newline plus "  - " as separator, so the first item
                // gets no bullet. For example, items A, B and C give "A", "  - B", "  - C" on
                // separate lines. The session has already been disposed when the box appears.
                int num = (int)XtraMessageBox.Show(TS.TranslateFS("The built-in operator has been reset.\\nBuilt-in operator login password has been reset to 'builtin'.\\nPlease change this password once connected to the system.{0}{0}The following modifications were made to the database:\\n{1}", new object[]
                {
                    Environment.NewLine,
                    string.Join(Environment.NewLine + "  - ", stringList)
                }), "Built-in Administrator Has Been Reset");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts the executable with a hidden window and returns at once, without waiting for it
        /// to exit or reading its exit code; an exception from Start reaches the caller's catch
        /// block.
        /// </summary>
        private static void SilentlyRunCommandLineConsole(string exeFile, string args)
        {
            Process process = new Process();
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.FileName = exeFile;
            process.StartInfo.Arguments = args;
            process.Start();
        }
    }
}
