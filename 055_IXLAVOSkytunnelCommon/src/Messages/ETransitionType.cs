namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// A classification of a State Transition of an entity (Hardware Input, Area etc) as described in the panel's Blue Book.
    /// </summary>
    public enum ETransitionType
    {
        None,
        Alarm,
        Restore,
        /// <summary>
        /// AlarmRestorePair is a separate kind rather than a combination of Alarm and Restore.
        /// </summary>
        AlarmRestorePair,
        Tamper,
        Isolate,
        Opening,
        Closing
    }
}
