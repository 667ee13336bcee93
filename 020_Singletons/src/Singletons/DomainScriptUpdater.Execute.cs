using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Singletons
{
    internal partial class DomainScriptUpdater
    {
        /// <summary>
        /// Runs one of the driver's scripts (ReviewDatabase.RunDatabaseScripts) on the given open
        /// connection: each variable name in the text is replaced by its value, then the script runs
        /// batch by batch, a line holding only GO ending a batch (as AbstractSchemaManager.ExecuteScript).
        /// </summary>
        public void Execute(string script, DbConnection connection, Dictionary<string, string> variables)
        {
            string text = script ?? "";
            foreach (KeyValuePair<string, string> variable in variables)
            {
                text = text.Replace(variable.Key, variable.Value);
            }
            foreach (string batch in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0)
                {
                    continue;
                }
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = batch;
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
