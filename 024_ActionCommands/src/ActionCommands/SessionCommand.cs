namespace ActionCommands
{
    /// <summary>
    /// Abstract class that represents an action invocation.
    /// </summary>
    public abstract class SessionCommand
    {
        /// <summary>
        /// Invokes an action.
        /// </summary>
        /// <param name="webSession">The web session.</param>
        /// <param name="environment">The web interface environment.</param>
        public abstract void Execute(WebSession webSession, IWebInterfaceEnvironment environment);
    }
}
