/*
 * Response frame: header, a one-byte error code and the LRC byte, packed in order without padding.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_RESPONSE_ALARM_CONTACT_ID_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }
}
