/*
 * Lays out an alarm command with one event: header, destination byte, event, terminator byte and
 * LRC, in that order with no padding.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_CMD_ALARM_CONTACT1_ID_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;

        public GSM_CT_DESTINATION_T m_destinations;
        public GSM_CT_CONTACTID_EVENT_T m_event;
        public Byte m_terminator; // t = 0x07
        public Byte m_LRC;
    }
}
