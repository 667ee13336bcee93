namespace Singletons
{
    // The custom field names the terminal data migration (LiftFloorSync.SchindlerLifts) looks up; its log lines name them.
    public partial class LiftFloorSync
    {
        private const string TERMINAL_FIELD_NAME = "Terminal";
        private const string TERMINALLEVEL_FIELD_NAME = "TerminalLevel";
        private const string TERMINALLEVELDESCRIPTION_FIELD_NAME = "TerminalLevelDescription";
        private const string LIFTCARTERMINALIP_FIELD_NAME = "LiftCarTerminalIP";
    }
}
