namespace SaltoPlugin
{
    /// <summary>
    /// Salto command to import users
    /// </summary>
    public class ImportUsersCommandData : BaseCommand
    {
        #region Constructors

        /// <summary>
        /// Carries no data; the type alone selects the command.
        /// </summary>
        public ImportUsersCommandData()
            : base()
        {
        }

        /// <summary>The settings the description hands out when none are stored.</summary>
        public static ImportUsersCommandData Default()
        {
            return new ImportUsersCommandData();
        }

        #endregion Constructors

    }
}
