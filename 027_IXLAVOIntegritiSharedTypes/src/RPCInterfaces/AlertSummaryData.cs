/*
 * Holds how many alerts are unclaimed and how many are claimed.
 */
namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class AlertSummaryData
    {
        public AlertSummaryData()
        {
        }

        public long UnclaimedCount { get; set; }
        public long ClaimedCount { get; set; }
    }
}
