namespace SaltoPlugin
{
    /// <summary>
    /// Plug-in-wide switches. disableEntityForwarding (off unless set) skips loading the card templates
    /// and credential pool that entity forwarding uses when a connection starts.
    /// </summary>
    public class SaltoIntegration
    {
        public static SaltoIntegration Integration { get; } = new SaltoIntegration();

        public bool disableEntityForwarding;
    }
}
