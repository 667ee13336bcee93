namespace AzureADPlugin
{
    /// <summary>The import column that carries a user's Integriti key.</summary>
    internal static class IntegritiApiConstants
    {
        public const string INTEGRITIKEY_FIELD = "Integriti Key";
    }
}
