namespace Singletons {
    /// <summary>
    /// Callback type whose targets receive an IProgressReporter and return nothing.
    /// </summary>
    public delegate void StartupNotifier(IProgressReporter notifyStartup);
}
