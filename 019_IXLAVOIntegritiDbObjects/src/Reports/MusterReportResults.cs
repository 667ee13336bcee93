namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// Muster report row: a user, the area or location they were last in, and whether that is a muster point.
    /// </summary>
    public class MusterReportResults
    {
        public User User { get; set; }
        public Area Area { get; set; }
        public Location Location { get; set; }
        public Entity AreaOrLocation { get; set; }
        public bool InMusterArea { get; set; }
        public UserState UserStatus { get; set; }
    }
}
