namespace LumenWorks.Framework.IO.Csv.Resources
{
    /// <summary>
    /// Texts of the CSV exceptions (their resource class is missing from the code).
    /// </summary>
    internal static class ExceptionMessage
    {
        /// <summary>
        /// {0} record index, {1} field index, {2} position, {3} raw data.
        /// </summary>
        internal static string MalformedCsvException => "Malformed CSV at record {0}, field {1}, position {2}: {3}";
    }
}
