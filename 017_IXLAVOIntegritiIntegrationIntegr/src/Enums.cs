using System;
using static IXLAVO.Util.Extensions;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// Values are powers of two so several deletion reasons can be combined in one change and
    /// tested with HasFlag.
    /// </summary>
    [Flags]
    public enum EntityChangeDeleteType
    {   
        None = 0,
        DeletedEntity = 1,
        NoPermission = 2,
        NoCredential = 4,
        RemovedReference = 8
    }

    /// <summary>
    /// Server and Client are separate bits, so a value of 3 means both run modes apply.
    /// </summary>
    [Flags]
    public enum GenerateExternalCredentialRunMode
    {
        None = 0,
        Server = 1,
        Client = 2,

        // The hand enrolment form's name for client-side generation.
        ClientSide = Client,
        // The QR code plug-in generates on either side.
        Always = Server | Client,
        // The lock plug-in (056) generates on either side too.
        BeforeCommitAndAfter = Always
    }
}
