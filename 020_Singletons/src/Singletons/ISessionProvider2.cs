namespace Singletons
{
    /// <summary>
    /// Hands out the unrestricted session behind a permission-checked one (OperatorSession implements it).
    /// </summary>
    public interface ISessionProvider2
    {
        IXLAVO.ORM.ISession GetSession();
    }
}
