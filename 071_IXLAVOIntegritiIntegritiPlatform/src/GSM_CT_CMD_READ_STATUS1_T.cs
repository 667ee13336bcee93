/*
 * A status read command frame with no payload: only the protocol header and the trailing LRC byte,
 * unpadded.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_CMD_READ_STATUS1_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public Byte m_LRC;
    }
}
