namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Implicit numbering starting at 0, so new kinds must be appended at the end.
    /// </summary>
    public enum FileTypes
    {
        FullFirmware,
        ApplicationOnly,
        ReleaseNotesOnly,

        /// <summary>
        /// This is for all of the media stored in the Integriti-Bin folder, logos, email templates etc
        /// </summary>
        Asset,
    }
}
