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

        /// <summary>The settings the description hands out when none are stored.</summary>
        public static ImportAllEntitiesCommandData Default()
        {
            return new ImportAllEntitiesCommandData();
        }

        #endregion Constructors
    }
}
