/*
 * Plain settable data holder for a line count, a path and a time value.
 */
namespace Scheduling
{
    public sealed class FileScanResult
    {
        public int NumLines { get; set; }
        public string Path { get; set; }
        public int TimeTaken { get; set; }
    }
}
