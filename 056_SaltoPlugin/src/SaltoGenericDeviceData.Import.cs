namespace SaltoPlugin
{
    public partial class SaltoGenericDeviceData
    {
        /// <summary>Whether a full import takes in areas; read by SaltoEntityImporter.PerformFullImport.</summary>
        public bool ImportAreas { get; set; }
    }
}
