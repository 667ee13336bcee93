using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util.FormatString;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Format-string evaluation of the actions' texts against the context they run in.
    /// </summary>
    internal static class IRContextHelper
    {
        public static FormatStringConverter GetFSEvaluator(ContextBase context, string text)
        {
            return new FormatStringConverter(context, text);
        }
    }
}
