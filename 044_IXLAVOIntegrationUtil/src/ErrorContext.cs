namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The part of an integration a system warning was raised from (IntegrationWarningSaver clears
    /// warnings by it). No caller names a member.
    /// </summary>
    public enum ErrorContext
    {
    }
}
