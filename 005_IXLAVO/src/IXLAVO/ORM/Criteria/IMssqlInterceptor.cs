namespace IXLAVO.ORM.Criteria
{
/// <summary>
/// Marks an interceptor subclass written for SQL Server; EntityMapping swaps it in when that
/// database is configured.
/// </summary>
public interface IMssqlInterceptor : ICriteriaInterceptor
{
}

/// <summary>
/// Marks an interceptor subclass written for PostgreSQL.
/// </summary>
public interface IPostgresqlInterceptor : ICriteriaInterceptor
{
}
}
