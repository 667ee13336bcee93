/*
 * Registers a custom field on PermissionGroup records, scoped to one device, whose selectable
 * values come from the Traka item access groups. The constructor keys the base cache with a string
 * derived from the device. DefineRequiredCustomFields deserializes TrakaSystemData from the device
 * attributes and fetches the PermissionGroup field data. It then configures a multi-select
 * property-grid field over that map, with applyDefaultValue off.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.Interface;
using System.Linq;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace TrakaPlugin
{
    public class TrakaPermissionGroupCache : EntityCustomFieldCache<PermissionGroup>
    {
        public TrakaPermissionGroupCache(IApi api, InterfaceTypes.DeviceInfo deviceInfo, LoggingOracle loggingOracle)
            : base(api, deviceInfo, loggingOracle, deviceInfo.DeviceCustomFieldIdentifierString())
        {
        }

        protected override void DefineRequiredCustomFields()
        {
            var systemData = IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(m_deviceInfo.Attributes);

            var customFieldData = GetCustomFieldData(typeof(PermissionGroup));

            string name = TrakaIntegrationPlugin.TrakaPermissionGroupCustomFieldName;
            string description = TrakaIntegrationPlugin.TrakaPermissionGroupCustomFieldDescription;
            var fieldRole = FieldRole.None;
            CustomFieldEditorType editorType = CustomFieldEditorType.PropertyGrid_Multiple_SelectValue;
            // Each map entry keeps its key and has its value cast to object so it fits validEnums.
            // A map with no entries yields an empty dictionary of valid values.
            var enumSource = systemData.TrakaItemAccessGroupsMap.ToDictionary(kvp => kvp.Key, kvp => (object)kvp.Value);

            ConfigureCustomField(
                customFieldData,
                name,
                description,
                fieldRole,
                editorType,
                validEnums: enumSource,
                applyDefaultValue: false
                );

            return;
        }
    }
}
