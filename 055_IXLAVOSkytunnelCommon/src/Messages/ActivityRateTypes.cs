namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Kind of activity counted in an ActivityRateEntry. No caller names a value, so none is listed here;
    /// values travel as their numbers.
    /// </summary>
    public enum ActivityRateTypes
    {
    }
}
