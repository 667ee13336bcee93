/*
 * Starts the emulator in one of two ways: without a UI from a JSON config file, or with the
 * Windows Forms main screen. When a configfile argument is given, Main loads the JSON into
 * m_jsonConfig and builds the serial numbers into m_serialNumbers. It then hands off to a separate
 * thread, which adds, configures and queues a connection for one controller per serial number
 * through the shared m_manager. Without that argument, Main connects the client from the command
 * line and runs MainForm.
 */
namespace Emulator
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Logging;
    using IXLAVO.RPC;
    using IXLAVO.Util;

    using IntegritiControllerEmulator;
    using Newtonsoft.Json;

    internal static class Program
    {
        private static Singletons.ClientSession m_client = new Singletons.ClientSession(ClientApplicationType.IntegritiEmulator);
        private static ControllerManager m_manager = null;
        private static EmulatorConfig m_jsonConfig = null;

        /// <summary>
        /// Filled by StartJsonConfigEmulator before the start thread is launched and then read by
        /// StartEmulatorsFromJsonFile, so the thread never sees a list that is still growing.
        /// </summary>
        private static List<string> m_serialNumbers = new List<string>();

        [STAThread]
        private static void Main(string[] args)
        {
            Bootstrap.Install();
            DpiAwareness.SetProcessDpiAwareness();

            IntegritiClient.Read(m_client);

            CommandLineArgsParser parser = new CommandLineArgsParser(args);

            if (parser != null && parser.Count > 0)
            {
                var configFileName = parser.Get<string>("configfile", "");

                if (!string.IsNullOrEmpty(configFileName))
                {
                    if (File.Exists(configFileName))
                    {
                        StartJsonConfigEmulator(configFileName);
                    }
                    else
                    {
                        Log.Write(LogLevel.ERROR, "File {0} does not exist", configFileName);
                    }

                    // Returns whether or not the file existed, so a configfile argument never
                    // falls through to the UI; in the JSON case the start thread is a foreground
                    // thread and keeps the process alive after Main returns.
                    return;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var comms = m_client.ConnectFromCommandLine();
            // If the command-line connection gives no session, the program ends without showing
            // the main form.
            if (comms == null)
            {
                return;
            }

            m_client.LoadMobileNumbers();

            //Start the main screen
            Application.Run(new MainForm());
        }

        private static IPAddress GetIPAddress(string ipString)
        {
            string[] parts = ipString.Split('.');

            if (parts.Length == 4)
            {
                byte[] address = new byte[4]; //This is guranteed to be 4

                for (int i = 0; i < parts.Length; i++)
                {
                    if (byte.TryParse(parts[i], out var testValue))
                    {
                        address[i] = testValue;
                    }
                    else
                    {
                        return IPAddress.Parse("127.0.0.1");
                    }
                }

                return new IPAddress(address);
            }
            else
            {
                return IPAddress.Parse(ipString);
            }
        }

        private static void StartJsonConfigEmulator(string filePath)
        {
            m_manager = new ControllerManager();
            var serializer = new JsonSerializer();
            using (FileStream s = File.Open(filePath, FileMode.Open))
            using (StreamReader sr = new StreamReader(s))
            using (JsonReader reader = new JsonTextReader(sr))
            {
                // Each StartObject token is deserialized as a whole EmulatorConfig, which moves
                // the reader past that object's nested tokens; serial numbers accumulate across
                // objects while m_jsonConfig keeps only the last one.
                while (reader.Read())
                {
                    if (reader.TokenType == JsonToken.StartObject)
                    {
                        m_jsonConfig = serializer.Deserialize<EmulatorConfig>(reader);

                        var prefix = m_jsonConfig.SNPrefix;
                        var startNum = m_jsonConfig.SNStartNumber;

                        for (int i = 0; i < m_jsonConfig.NumberOfControllers; i++)
                        {
                            // Numbers are zero-padded to six digits after the prefix, so prefix
                            // "AB", start 5 and i = 2 give "AB000007".
                            var snValue = $"{prefix}{startNum + i:000000}";
                            m_serialNumbers.Add(snValue);
                        }
                    }
                }
            }

            // No object was found in the file, so no controllers are started.
            if (m_jsonConfig == null)
            {
                return;
            }

            var startThread = new Thread(StartEmulatorsFromJsonFile);
            startThread.Name = "Emulator startThread";
            startThread.Start();
        }

        private static void StartEmulatorsFromJsonFile()
        {
            foreach (var serialNumber in m_serialNumbers)
            {
                // A null result is handled in the else branch by fetching the controller with
                // GetController.
                var configFile = m_manager.AddController(serialNumber, false);
                if (configFile != null)
                {
                    configFile.DoNotSync = true;
                    if (m_jsonConfig.UseSkytunnel)
                    {
                        configFile.ServerAddress = new IPAddress(0);
                        configFile.SkyTunnelPath = m_jsonConfig.SkytunnelPath;
                        if (m_jsonConfig.Port != 0)
                        {
                            configFile.Port = m_jsonConfig.Port;
                        }
                        else
                        {
                            configFile.Port = 40844;
                        }
                    }
                    else
                    {
                        configFile.SkyTunnelPath = "";
                        configFile.ServerAddress = GetIPAddress(m_jsonConfig.IPAddress);

                        if (m_jsonConfig.Port != 0)
                        {
                            configFile.Port = m_jsonConfig.Port;
                        }
                        else
                        {
                            configFile.Port = 4711;
                        }
                    }
                    configFile.UseSkyTunnel = m_jsonConfig.UseSkytunnel;

                    configFile.ControllerModel = IXLAVO.Integriti.IntegritiPlatformDefinitions.DET_MODEL_T.DET_MODEL_PLINTHUP;
                    if (m_jsonConfig.IsInifinitiController)
                    {
                        configFile.ControllerFamily = IXLAVO.Integriti.IntegritiPlatformDefinitions.DET_FAMILY_T.DET_FAMILY_INFI;
                    }
                    else
                    {
                        configFile.ControllerFamily = IXLAVO.Integriti.IntegritiPlatformDefinitions.DET_FAMILY_T.DET_FAMILY_GENII;
                    }
                    configFile.NumberOfDoors = m_jsonConfig.NumberOfDoors;
                    configFile.NumberInputsInArea = m_jsonConfig.NumberOfInputs;
                    configFile.NumberOfDoorAccessPerHour = m_jsonConfig.NumberOfDoorAccess;
                    // Half of the configured input event count is assigned, using integer
                    // division, so 101 becomes 50.
                    configFile.NumberOfInputEventsPerHour = m_jsonConfig.NumberOfInputEvents / 2;
                    configFile.RefreshState();
                    m_manager.WaitConnectTime = 100;
                }
                else
                {
                    configFile = m_manager.GetController(serialNumber);
                    // A fetched controller is reconfigured only while it is disconnected, and only
                    // DoNotSync and the counts change; its address, port, family and model stay as
                    // they were.
                    if (m_manager.IsConnected(serialNumber) == false)
                    {
                        configFile.DoNotSync = true;
                        configFile.NumberOfDoors = m_jsonConfig.NumberOfDoors;
                        configFile.NumberInputsInArea = m_jsonConfig.NumberOfInputs;
                        configFile.NumberOfDoorAccessPerHour = m_jsonConfig.NumberOfDoorAccess;
                        configFile.NumberOfInputEventsPerHour = m_jsonConfig.NumberOfInputEvents / 2;
                        configFile.RefreshState();
                        m_manager.WaitConnectTime = 100;
                    }
                }

                if (m_manager.IsConnected(serialNumber) == false)
                {

                    // The connect call runs on the thread pool so this loop is not blocked, and
                    // the one-second sleep spaces out each new attempt; controllers that are
                    // already connected are skipped without waiting.
                    Task.Run(() => m_manager.QueueConnect(serialNumber, m_jsonConfig.UseSkytunnel));

                    Thread.Sleep(1000);
                }
            }
        }
    }
}
