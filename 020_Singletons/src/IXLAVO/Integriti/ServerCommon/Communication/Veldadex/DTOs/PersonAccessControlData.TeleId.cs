namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    public partial class PersonAccessControlData
    {
        /// <summary>The person's id in a telephone-entry system (the user's TeleId), sent as the service's teleId field.</summary>
        public string teleId { get; set; }
    }
}
