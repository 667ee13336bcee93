namespace SaltoPlugin
{
    // The data-set rows request (RefreshChildDevices) names the area and data set it reads.
    public partial class SaltoGetDataSetRowsParams
    {
        public string Areas { get; set; }
        public int Dataset { get; set; }
    }

    // The encoder row's second field, which names the encoder's reader device.
    public partial class SaltoRow
    {
        public string Field1 { get; set; }
    }
}
