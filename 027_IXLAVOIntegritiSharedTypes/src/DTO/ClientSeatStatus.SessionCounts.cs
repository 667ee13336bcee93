using IXLAVO.ORM;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class ClientSeatStatus
    {
        /// <summary>
        /// Both counts are nullable, so a value may be absent.
        /// </summary>
        public int? Sessions { get; set; }
        public int? LicensedSessions { get; set; }
        // Only populated if LicenseCard has any licenseType - ClientSeat
        public string LicenseDescription { get; set; }
    }
}
