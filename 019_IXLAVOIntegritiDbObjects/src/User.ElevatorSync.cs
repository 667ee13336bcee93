// Member the elevator user sync (020 VeldadexElevatorClient) sends with a person.
namespace IXLAVO.Integriti.DbObjects
{
    public partial class User
    {
        /// <summary>The user's id in a telephone-entry system, sent to the elevator system as its teleId; not stored.</summary>
        public string TeleId { get; set; }
    }
}
