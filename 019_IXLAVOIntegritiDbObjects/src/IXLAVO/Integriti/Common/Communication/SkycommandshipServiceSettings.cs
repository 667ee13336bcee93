namespace IXLAVO.Integriti.Common.Communication
{
    /// <summary>
    /// Settings the Skycommandship service reads: the channel its start check parses as a number
    /// and the account password sent in its connection request.
    /// </summary>
    public partial class SkycommandshipServiceSettings
    {
        public string DainChannel { get; set; }

        public string SkyAccountSecurityPassword { get; set; }
    }
}
