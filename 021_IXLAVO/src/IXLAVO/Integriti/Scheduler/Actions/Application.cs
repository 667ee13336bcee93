namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The running client application, set by the workstation that runs actions locally; null on the
    /// server, where the scheduler runs them.
    /// </summary>
    public sealed class Application
    {
        public static Application CurrentApplication { get; set; }
    }
}
