using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// A read request as a controller receives it (the emulator, 006, reads these three values): the
    /// kind of read, the database version of the file asked for, and whether pellets are processed.
    /// </summary>
    public sealed class ReadCommand : ProtocolMessage
    {
        public WELLEVIO_RCHANNEL_TYPE_T m_rc_type;
        public uint m_file_dbversion;
        public bool m_process_pellets;

        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_READ; }
        }
    }

    /// <summary>
    /// A request for the controller's information (the emulator, 006, answers it with the panel info).
    /// </summary>
    public sealed class InfoRequestCommand : ProtocolMessage
    {
        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REQ_INFO; }
        }
    }
}
