namespace Singletons
{
    /// <summary>
    /// Base of the integration server's modules (AlertingHost): each works against the server's
    /// database manager it is made with.
    /// </summary>
    public abstract class ModuleBase
    {
        protected ModuleBase(DatabaseManager context)
        {
            Context = context;
        }

        public DatabaseManager Context { get; }
    }
}
