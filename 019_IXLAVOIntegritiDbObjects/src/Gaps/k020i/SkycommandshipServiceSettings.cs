namespace IXLAVO.Integriti.Common.Communication
{
    /// <summary>
    /// Settings the Skycommandship service and its user sync read: the channel its start check
    /// parses as a number, the account password sent in its connection request, and the number of
    /// the user custom field that holds a user's Skycommand configuration.
    /// </summary>
    public partial class SkycommandshipServiceSettings
    {
        public string DainChannel { get; set; }

        public string SkyAccountSecurityPassword { get; set; }

        public string UserConfigCustomField { get; set; }
    }
}
