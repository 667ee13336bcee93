/*
 * Groups uint constants in two enums: three pair counts, each 2, and five sizes from 8 to 512.
 */
using System.Diagnostics.CodeAnalysis;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
public enum ctask__TELNUMs: uint
{
    NUM_MODEM_QPAIR = 2,
    NUM_DIGI_QPAIR = 2,
    NUM_GSM_QPAIR = 2,
}

public enum ctask__SIZEs: uint
{
    CTASK_RECORD = 512,
    CTASK_PROG_DATA = 504,
    EMODEM_INIT_STRING = 32,
    GUID = 16,
    SKYTUNNEL_PW = 8,
}
}
