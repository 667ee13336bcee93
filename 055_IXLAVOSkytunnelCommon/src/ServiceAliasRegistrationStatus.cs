namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// This describes a status which gets applied to a ServiceAlias (that gets across the road in an xml string)  describing whether or not it is (a) in a valid form (b) whether or not that alias actually exists
    /// as an alias that can you registered (IE a SMS server or a DVR)
    /// </summary>
    public enum ServiceAliasRegistrationStatus
    {
        /// <summary>
        /// Initial value - not yet known if its valid/invalid
        /// </summary>
        NotYetChecked,

        /// <summary>
        /// This registration is of a valid type and can be registered by the panel.
        /// </summary>
        Valid,

        /// <summary>
        /// This is of invalid format OR no service provider exists that implements this service
        /// </summary>
        Invalid
    }
}
