namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Holds settings shared across the process.
    /// </summary>
    public class Defaults
    {
        /// <summary>
        /// Static field with no initializer, so it is Integriti until assigned.
        /// </summary>
        public static ProductFamily Product_Family;


        public enum ProductFamily
        {
            Integriti,
            Infiniti,

            // the application server's edition check (037 ServerApplication.IsProductTypeAllowed) names a Pro Standard family beside Integriti and Infiniti
            Integriti_Pro_Standard = 2
        }
    }
}
