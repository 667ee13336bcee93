/*
 * Classifies a license key's format and separates panel keys whose checksum failed.
 */
namespace IXLAVO.Skytunnel.Common.Licensing
{
    public enum LicenseKeyFormatType
    {
        Invalid = 0,
        PanelKey = 1,
        PanelKeyBadChecksum = 2,
        SoftwareKey = 3
    }
}
