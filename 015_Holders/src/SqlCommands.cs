using IXLAVO.ORM;

namespace Holders
{
    /// <summary>
    /// Runs the configured SQL command texts on a session (the controller server runs them around
    /// its module-state writes).
    /// </summary>
    internal sealed class SqlCommands
    {
        private static readonly SqlCommands instance = new SqlCommands();

        public static SqlCommands For(ISession session)
        {
            return instance;
        }

        public int Execute(ISession session, string sql)
        {
            return session.ExecuteNonQuery(sql);
        }
    }
}
