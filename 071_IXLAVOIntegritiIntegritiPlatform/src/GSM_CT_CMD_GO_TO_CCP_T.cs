/*
 * A command frame with no payload: the protocol header followed directly by the LRC byte,
 * unpadded.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_CMD_GO_TO_CCP_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public Byte m_LRC;
    }
}
