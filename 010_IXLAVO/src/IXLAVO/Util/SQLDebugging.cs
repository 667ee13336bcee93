/*
 * Returns the command's text unchanged as its description, which SqDebuglWatcher puts at the end
 * of its log line.
 */
using System.Data;

namespace IXLAVO.Util
{
    public static class SQLDebugging
    {
        public static string Describe_SQL(IDbCommand cmd) => cmd.CommandText;
    }
}
