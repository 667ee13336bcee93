namespace SaltoPlugin
{
    /// <summary>Separators and fixed texts the Salto plug-in's ids are built with.</summary>
    internal static class Constants
    {
        /// <summary>Joins the parts of a composite id (SetSerialisedID splits on it).</summary>
        internal const string IdentifierSeparator = "|";
    }
}
