/*
 * Plain holder for human-readable report options: a controller identifier plus flags choosing what
 * kinds of content to include.
 */
namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class HumanReadableReportSettings
    {
        public int ControllerID;
        public bool IncludeUsers;
        public bool IncludeFalseFlags;
        public bool IncludeEmptyThings;
        public bool IncludeZeroedProperties;
        public bool IncludePropertylessEntities;
    }
}
