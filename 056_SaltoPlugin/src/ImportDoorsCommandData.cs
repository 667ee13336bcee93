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

        #endregion Constructors

    }
}
