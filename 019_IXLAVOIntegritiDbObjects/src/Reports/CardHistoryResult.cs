namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// Report row of the card history report: one card assignment with its card, user and audit entry
    /// (each null when it was not loaded).
    /// </summary>
    public class CardHistoryResult
    {
        public Card Card { get; set; }
        public AuditEntry AuditEntry { get; set; }
        public User User { get; set; }
        public CardAssignmentHistory CardAssignment { get; set; }
    }
}
