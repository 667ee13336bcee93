namespace IXLAVO.Integriti.ServerCommon
{
    /// <summary>Tells whether a permission condition holds now (StateOracle; WhenCondition, PermissionRules and ConditionStatementChain ask it).</summary>
    public interface IStateOracle
    {
        bool IsValid(PermissionCondition when);
    }
}
