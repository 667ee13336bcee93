/*
 * Frame for changing one connection setting: header, error code, change kind, the shared data
 * union and LRC, packed without padding.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_CMD_MODIFY_CONNECTION_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;

        public GSM_CT_ERROR_T m_error;
        public GSM_CT_MODIFY_T m_type;
        public GSM_CT_MODIFY_DATA_T m_data;
        public Byte m_LRC;
    }
}
