/*
 * Declares two assembly-level attributes: one carrying a log source name, and one with no members
 * that only marks an assembly.
 */
using System;

namespace IXLAVO.Logging
{
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public class LogSourceNameAttribute : Attribute
    {
        public LogSourceNameAttribute(string logSourceName){ Name = logSourceName; }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public class NoLoggingAttribute : Attribute
    {
    }
}
