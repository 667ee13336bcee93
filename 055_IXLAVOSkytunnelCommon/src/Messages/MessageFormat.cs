namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// This is retained to support Original Skytunnel 1.7.1 implementations, eventually it will go away however.
    /// </summary>
    public enum MessageFormat
    {
        /// <summary>
        /// Not longer supported
        /// </summary>
        IRFast, 

        /// <summary>
        /// The implicit values IRFast=0, ContactID=1 and IRFastText=2 must stay fixed.
        /// </summary>
        ContactID,

        /// <summary>
        /// IXLAVO Fast but with the names of entities next to the IDs
        /// </summary>
        IRFastText 
    }
}
