/*
 * An SMS send frame: header, an error code, the message info and the LRC byte, packed in declared
 * order without padding.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_CMD_SMS_SEND_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public SMS_INFO_T m_sms;
        public Byte m_LRC;
    }
}
