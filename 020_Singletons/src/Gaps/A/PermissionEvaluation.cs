namespace IXLAVO.Integriti.ServerCommon
{
    /// <summary>Tells whether a permission condition holds now (StateOracle; WhenCondition, PermissionRules and ConditionStatementChain ask it).</summary>
    public interface IStateOracle
    {
        bool IsValid(PermissionCondition when);
    }
}

namespace Singletons
{
    /// <summary>Outcome of evaluating a permission (WhenCondition.IsValid, PermissionCache): a plain denial is the default.</summary>
    public enum ActionAllowed
    {
        Denied,
        Allowed,
        ExplicitlyDenied
    }
}
