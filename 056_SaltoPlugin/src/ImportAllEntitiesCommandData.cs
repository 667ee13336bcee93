namespace SaltoPlugin
{
    /// <summary>
    /// Salto command to import all entities
    /// </summary>
    public class ImportAllEntitiesCommandData : BaseCommand
    {
        #region Constructors

        /// <summary>
        /// Carries no data; the type alone picks this command.
        /// </summary>
        public ImportAllEntitiesCommandData()
            : base()
        {
        }

        #endregion Constructors
    }
}
