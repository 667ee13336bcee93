/*
 * Declares two yes-or-no checks, each given an operator, a string key and an ORM session to use.
 */
namespace Singletons
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;
    
    
    public interface IOperatorAccessGate
    {
        bool VerifyCode(IXLAVO.Integriti.DbObjects.Operator op, string key, IXLAVO.ORM.ISession session);
        bool IsPushApproved(IXLAVO.Integriti.DbObjects.Operator op, string key, IXLAVO.ORM.ISession session);
    }
}
