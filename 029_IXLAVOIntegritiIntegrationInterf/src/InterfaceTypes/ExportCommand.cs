using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// The type converter shows the IRDescriptionAttribute text, so None displays as "None" and
    /// ExportVideo as "Export Video".
    /// </summary>
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    [Flags]
    public enum ExportCommand
    {
        [IRDescriptionAttribute("None")]
        None = 0,
        /// <summary>
        /// Bits combine, so ExportVideo | ExportCurrentFrame is 5.
        /// </summary>
        [IRDescriptionAttribute("Export Video")]
        ExportVideo = 1, // 0x00000001
        [IRDescriptionAttribute("Export Snapshot")]
        ExportSnapshot = 2, // 0x00000002
        [IRDescriptionAttribute("Export Current Frame")]
        ExportCurrentFrame = 4, // 0x00000004

        // Name the client's capture form uses for the same value.
        ExportSnapshotVideo = ExportSnapshot,

        // The IR video recorder plug-in's (069) export steps: next free bits (nothing gives their
        // numbers).
        [IRDescriptionAttribute("Completed")]
        Completed = 8,
        [IRDescriptionAttribute("Cancel")]
        Cancel = 16,
        StartExport = ExportVideo,
    }
}
