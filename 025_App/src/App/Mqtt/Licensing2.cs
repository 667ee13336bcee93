namespace App.Mqtt
{
    /// <summary>
    /// Provides access to the product key used to configure the licensing system
    /// </summary>
    public static class Licensing2
    {
        private static string productKey;
        /// <summary>
        /// The product key to read and validate licenses
        /// </summary>
        public static string ProductKey
        {
            // Any value is stored as given, including null.
            set
            {
                productKey = value;
            }
            get
            {
                return productKey;
            }
        }
    }
}
