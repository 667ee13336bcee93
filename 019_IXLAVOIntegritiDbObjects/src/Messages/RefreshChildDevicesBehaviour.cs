using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Messages
{
	/// <summary>
	/// Labels come from IRDescription through the type converter; Full is pinned to 0 and the rest
	/// follow in order.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum RefreshChildDevicesBehaviour
        {
            [IRDescription("Full")]
            Full = 0,
            /// <summary>
            /// Adds and updates child devices but never deletes them.
            /// </summary>
            [IRDescription("Add or Update Only (No Delete)")]
            AddOrUpdate,
            [IRDescription("Update Only")]
            UpdateOnly,
            [IRDescription("Add Only")]
            AddOnly,

            // Name the scanner form uses: existing children are overwritten, missing ones added, none deleted.
            [IRDescription("Add or Update Only (No Delete)")]
            OverwriteExisting = AddOrUpdate
        }
}
