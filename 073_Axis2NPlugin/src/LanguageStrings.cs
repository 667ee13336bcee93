namespace Axis2NPlugin
{
    /// <summary>
    /// The viewer's error texts, which are not in the source: written from their names and
    /// arguments.
    /// </summary>
    internal static class LanguageStrings
    {
        /// <summary>{0}: the device's name, after the given prefix.</summary>
        internal static string ConnectionDetailsEmpty(string prefix, object[] args)
        {
            return prefix + string.Format("The connection details of '{0}' are empty.", args);
        }
    }
}
