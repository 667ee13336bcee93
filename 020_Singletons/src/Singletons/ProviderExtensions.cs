using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using System;
using System.Data;
using System.Runtime.CompilerServices;

namespace Singletons
{
    /// <summary>
    /// Low-level factory for the database access object of a session or connection.
    ///
    /// Use ToDialect() when you have an ISession and want the right
    /// access object.  Callers never have to type new ReviewDataAccess() or
    /// new ReviewPostgreSqlDriver() directly.
    /// </summary>
    public static class ProviderExtensions
    {
        // Shared instances, created again under the lock if ever cleared.
        private static ReviewDataAccess     _mssql  = new ReviewDataAccess();
        /// <summary>
        /// Both instances are created when the class is first used, even if only one backend is
        /// ever configured.
        /// </summary>
        private static ReviewPostgreSqlDriver _npgsql = new ReviewPostgreSqlDriver();
        private static object _lock = new object();

        /// <summary>
        /// The lock makes the null check and creation one step, so two threads can never end up
        /// holding different instances after the field was cleared.
        /// </summary>
        private static ReviewDataAccess SqlDriver()
        {
            lock (_lock)
            {
                if (_mssql == null)
                    _mssql = new ReviewDataAccess();
                return _mssql;
            }
        }

        /// <summary>
        /// Same pattern as SqlDriver: the null check and assignment happen inside the lock, so
        /// concurrent callers can't each create their own instance and all receive the one stored.
        /// </summary>
        private static ReviewPostgreSqlDriver NpgDriver()
        {
            lock (_lock)
            {
                if (_npgsql == null)
                    _npgsql = new ReviewPostgreSqlDriver();
                return _npgsql;
            }
        }

        // ----- ISession overload (preferred) -----

        /// <summary>
        /// Returns the correct DatabaseAccessBase for an open ISession.
        /// Throws NotSupportedException for unknown provider types.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static DatabaseAccessBase ToDialect(this ISession session)
        {
            // Only the configured provider decides the result; the session's connection is not
            // inspected here.
            switch (session.manager().DbDriverConfiguration.DBType)
            {
                case DriverConfiguration.ProvideType.MSSQL: return SqlDriver();
                case DriverConfiguration.ProvideType.ePostgreSQL: return NpgDriver();
                default:
                    throw new System.NotSupportedException("Don't have an IDriver for this ORM session");
            }
        }

        /// <summary>
        /// Returns the correct DatabaseAccessBase for a raw IDbConnection.
        /// Prefer the ISession overload; this is for call-sites
        /// that only hold a connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static DatabaseAccessBase ToDialect(this IDbConnection connection)
        {
            // Type tests on the concrete connection class; a wrapping or derived connection of
            // another type falls through to the exception.
            if (connection is System.Data.SqlClient.SqlConnection)     return SqlDriver();
            if (connection is Npgsql.NpgsqlConnection)     return NpgDriver();

            throw new System.NotSupportedException("Don't have an IDriver for this ORM session");
        }
    }
}
