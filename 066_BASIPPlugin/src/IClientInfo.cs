namespace BASIPPlugin
{
    /// <summary>
    /// Connection details for one panel client, as the plug-in keeps them.
    /// </summary>
    public interface IClientInfo
    {
        string Address { get; set; }

        /// <summary>
        /// The login name the panel's listener login must give.
        /// </summary>
        string Name { get; }

        string ServerPassword { get; set; }

        bool RequireClientAuthentication { get; set; }

        /// <summary>
        /// Settable, so the login state can be changed from outside this interface's implementers.
        /// </summary>
        bool IsLoggedIn { get; set; }
    }
}
