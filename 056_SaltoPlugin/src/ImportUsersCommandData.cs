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

        #endregion Constructors

    }
}
