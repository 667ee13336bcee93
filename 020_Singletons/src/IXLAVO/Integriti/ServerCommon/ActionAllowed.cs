namespace IXLAVO.Integriti.ServerCommon
{
    /// <summary>Outcome of evaluating a permission (WhenCondition.IsValid, PermissionCache): a plain denial is the default.</summary>
    public enum ActionAllowed
    {
        Denied,
        Allowed,
        ExplicitlyDenied
    }
}
