namespace Singletons
{
    public partial class DatabaseManager
    {
        /// <summary>The review store the server writes its reviews to (a ReviewCacheBase such as ReviewDatabase).</summary>
        public ReviewCacheBase CurrentProvider { get; set; }
    }
}
