using IXLAVO.ORM;

namespace Singletons
{
    // The server's own session for the floor sync (LiftFloorSync.Run): the database manager's session.
    internal static partial class SessionFactory
    {
        internal static ISession GetNewAuthenticatedSession(DatabaseManager databaseManager) => databaseManager.GetSession();
    }
}
