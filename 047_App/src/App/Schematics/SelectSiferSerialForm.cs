using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks for the serial number of a SIFER reader.
    /// </summary>
    public static class SelectSiferSerialForm
    {
        /// <summary>
        /// Returns the serial number entered (starting from the reader's current one), or null when cancelled.
        /// </summary>
        public static string PromptForSerialNumber(object reader)
        {
            var current = (reader as SiferReader)?.SerialNumber ?? (reader as DiscoveredSiferReader)?.SerialNumber ?? "";
            var serial = XtraInputBox.Show(TS.Translate("Serial Number"), TS.Translate("SIFER Reader"), current);
            return string.IsNullOrWhiteSpace(serial) ? null : serial.Trim();
        }
    }
}
