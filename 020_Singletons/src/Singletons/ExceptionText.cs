using System;

namespace Singletons
{
    /// <summary>The full text of an exception (type, message, stack and inner exceptions) for status and review texts.</summary>
    internal static class ExceptionText
    {
        public static string ToDetailedString(this Exception ex)
        {
            return ex.ToString();
        }
    }
}
