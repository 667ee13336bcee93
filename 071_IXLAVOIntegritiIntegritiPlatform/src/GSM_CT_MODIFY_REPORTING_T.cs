/*
 * Reporting change payload: a timeout byte then a one-byte required path code, two bytes unpadded.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_MODIFY_REPORTING_T // 2 bytes
    {
        public Byte m_reporting_timeout;
        public GSM_CT_REQUIRED_PATH_T m_required_path;
    }
}
