/*
 * One uint enum, ctask__LENs, holding three length constants of 16 or 32.
 */
using System.Diagnostics.CodeAnalysis;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
public enum ctask__LENs: uint
{
    EMS_SCHINDLER_PREFIX = 16,
    INTREPID_PW = 16,
    INTREPID_USR = 32,
}

}
