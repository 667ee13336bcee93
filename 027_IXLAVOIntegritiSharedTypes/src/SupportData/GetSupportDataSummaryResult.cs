/*
 * Holds the result of a support data request: a SupportDataSummary and the server logs as raw
 * bytes, both plain fields that stay null until assigned.
 */
namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    public class GetSupportDataSummaryResult
    {
        private SupportDataSummary m_SupportDataSummary;
        private byte[] m_ServerLogs;

        public GetSupportDataSummaryResult()
        {
        }

        public SupportDataSummary SupportDataSummary
        {
            get => m_SupportDataSummary;
            set => m_SupportDataSummary = value;
        }

        public byte[] ServerLogs
        {
            get => m_ServerLogs;
            set => m_ServerLogs = value;
        }
    }
}
