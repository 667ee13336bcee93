namespace Emulator
{
    /// <summary>
    /// Emulator settings saved to and loaded from the JSON config file (MainForm) and read by the
    /// headless mode (Program, /configfile=).
    /// </summary>
    public sealed class EmulatorConfig
    {
        public enum SyncModeKind
        {
            Off,
            Manual,
            Automatic,
        }

        public enum ConfigurationKind
        {
            Standard,
            Extended,
            Custom,
        }

        public int Port { get; set; }
        public string IPAddress { get; set; }
        public int NumberOfDoorAccess { get; set; }
        public int NumberOfInputEvents { get; set; }
        public string SNPrefix { get; set; }
        public int SNStartNumber { get; set; }
        public int NumberOfControllers { get; set; }
        public int NumberOfDoors { get; set; }
        public int NumberOfInputs { get; set; }
        public bool IsInifinitiController { get; set; }
        public bool IsIACController { get; set; }
        public bool UseSkytunnel { get; set; }
        public string SkytunnelPath { get; set; }
        public SyncModeKind SyncMode { get; set; }
        public ConfigurationKind ConfigurationType { get; set; }
        public string DataFileName { get; set; }
        public string AAI_ConnectionString { get; set; }
        public string AAI_LoggedAttributes { get; set; }
        public string AAI_IgnoreLogLevelsLessSevereThan { get; set; }
        public string AAI_TelemetriesToLogCSV { get; set; }
    }
}
