namespace SaltoPlugin
{
    /// <summary>
    /// Salto command to import doors
    /// </summary>
    public class ImportDoorsCommandData : BaseCommand
    {
        #region Constructors

        /// <summary>
        /// Carries no data; the type alone selects the command.
        /// </summary>
        public ImportDoorsCommandData()
            : base()
        {
        }

        /// <summary>The settings the description hands out when none are stored.</summary>
        public static ImportDoorsCommandData Default()
        {
            return new ImportDoorsCommandData();
        }

        #endregion Constructors

    }
}
