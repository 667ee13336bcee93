namespace IXLAVO.Integriti.Integration.Interface
{
    // The entity, area and location an event happened at and whether it granted access (056's
    // audit-trail events set them).
    public partial class EventData
    {
        public int EntityTypeID { get; set; }
        public long EntityID { get; set; }
        public long AreaID { get; set; }
        public long LocationID { get; set; }
        public bool IsGranted { get; set; }
    }
}
