namespace Singletons
{
    /// <summary>
    /// The SQL Server dialect of the review store (ProviderExtensions hands it out for Mssql
    /// sessions and SqlConnections). Its statements are not part of the code, so every member
    /// keeps DatabaseAccessBase's "not supported" answer.
    /// </summary>
    public class ReviewDataAccess : DatabaseAccessBase
    {
    }
}
