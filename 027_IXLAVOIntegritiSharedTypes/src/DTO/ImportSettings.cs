/*
 * Options for one import run: mode, partition id and whether resolution to file is allowed.
 */
namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class ImportSettings
    {
        public ImportMode Mode { get; set; }
        public int PartitionID { get; set; }
        public bool AllowResolutionToFile { get; set; }
    }
}
