namespace SIFERHardwareInterface
{
    /// <summary>
    /// Commands sent to a reader's SIFER card segment; SCT_MAX is a count marker after the last
    /// real command, not a command itself.
    /// </summary>
    public enum CardConfigType
    {
        SCT_SET_ADDR,        //!< Set SIFER address bytes.
        SCT_INC_ADDR,        //!< Increment SIFER address bytes (add one).
        SCT_CFG_DEFAULT,     //!< Reprogram the SIFER segment to its default value.
        SCT_SN_CFG_DEFAULT,  //!< Same as #SCT_CFG_DEFAULT but retaining the site code.
        SCT_SET_SITE_KEY,    //!< Reprogram the site key.
        SCT_SN_SET_SITE_KEY, //!< Same as #SCT_SET_SITE_KEY but retaining the site code.
        SCT_SET_GOLDEN_KEY,  //!< Upgrade to new golden key (2048 bits).
        /// <summary>
        /// Keep last so it equals the number of commands.
        /// </summary>
        SCT_MAX
    }
}
