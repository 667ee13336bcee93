namespace IXLAVO.ORM.Entity.Validation
{
    /// <summary>
    /// A validation rule the server publishes in ServerInformation.ValidationRules; no caller reads
    /// a member yet.
    /// </summary>
    public class ValidationRule
    {
    }
}
