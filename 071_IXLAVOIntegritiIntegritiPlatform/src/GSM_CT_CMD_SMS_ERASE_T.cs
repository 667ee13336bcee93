/*
 * An SMS erase command frame carrying no payload, just the protocol header and a trailing LRC
 * byte.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_CMD_SMS_ERASE_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public Byte m_LRC;
    }
}
