/*
 * Extends the standard key-value connection string builder with typed properties for server,
 * database, user, password and port. Each property is resolved through a list of accepted key
 * spellings. A read returns the value of the first spelling present, or an empty string when none
 * is. A write overwrites every spelling already present and never adds a key, so one builder can
 * read connection strings written in different styles.
 */
using System.ComponentModel;
using System.Data.Common;

namespace IXLAVO.ORM.Driver
{
    // This class simply wraps the .NET ConnectionStringBuilder base. We need it to support postgreSQL DB connections
    public class IRConnectionStringBuilder : DbConnectionStringBuilder
    {
        [Browsable(false)]
        private static readonly string[] serverAliases = { "server", "host", "data source", "datasource", "address", "addr", "network address" };
        [Browsable(false)]
        private static readonly string[] databaseAliases = { "database", "initial catalog", "InitialCatalog" };
        [Browsable(false)]
        private static readonly string[] usernameAliases = { "user id", "uid", "username", "user name", "user", "UserID"  };
        [Browsable(false)]
        private static readonly string[] passwordAliases = { "password", "pwd" };
        [Browsable(false)]
        private static readonly string[] portAliases = { "port" };

        public IRConnectionStringBuilder()
            : base()
        {
        }

        public IRConnectionStringBuilder(string connectString)
            : base()
        {
            // Assigning the property parses the string into keys, and a malformed string makes it
            // throw.
            ConnectionString = connectString;
        }

        protected string GetValue(string[] keyAliases)
        {
            // Aliases are tried in array order, so for "Server=a;Host=b" DataSource returns a.
            foreach (string alias in keyAliases)
            {
                if (ContainsKey(alias))
                {
                    // Values parsed from a connection string are strings, so the cast holds for
                    // them.
                    return (string)this[alias];
                }
            }
            return string.Empty;
        }

        protected void SetValue(string[] keyAliases, string newValue)
        {
            foreach (string alias in keyAliases)
            {
                // Every alias present is updated, so duplicates such as Server and Host stay in
                // agreement; when no alias is present, the new value is dropped.
                if (ContainsKey(alias))
                {
                    this[alias] = newValue;
                }
            }
        }

        [DisplayName("Initial Catalog")]
        public string InitialCatalog
        {
            get
            {
                return GetValue(databaseAliases);
            }
            set
            {
                SetValue(databaseAliases, value);
            }
        }

        [DisplayName("Data Source")]
        public string DataSource
        {
            get
            {
                return GetValue(serverAliases);
            }
            set
            {
                SetValue(serverAliases, value);
            }
        }
        public string Port
        {
            get
            {
                return GetValue(portAliases);
            }
            set
            {
                SetValue(portAliases, value);
            }
        }

        [DisplayName("User ID")]
        public string UserID
        {
            get
            {
                return GetValue(usernameAliases);
            }
            set
            {
                SetValue(usernameAliases, value);
            }
        }

        [DisplayName("Password")]
        public string Password
        {
            get
            {
                return GetValue(passwordAliases);
            }
            set
            {
                SetValue(passwordAliases, value);
            }
        }
    }
}
