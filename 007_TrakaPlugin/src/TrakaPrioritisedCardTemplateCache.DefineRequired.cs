/*
 * Defines the priority custom field on CardTemplate records for one device. The base cache
 * receives a device-derived identifier string and the priority field name.
 * DefineRequiredCustomFields takes the CardTemplate field data and hands it to
 * PrioritisedCardTemplateCustomField.Define as a text field with no field role.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace TrakaPlugin
{
    public class TrakaPrioritisedCardTemplateCache : PrioritisedCustomFieldCache<CardTemplate>
    {
        public TrakaPrioritisedCardTemplateCache(IApi api, InterfaceTypes.DeviceInfo deviceInfo, LoggingOracle loggingOracle)
            : base(api, deviceInfo, loggingOracle, deviceInfo.DeviceCustomFieldIdentifierString(), TrakaIntegrationPlugin.TrakaPriorityCustomFieldName)
        {
        }

        protected override void DefineRequiredCustomFields()
        {
            var customFieldData = DefineRequiredCustomField(typeof(CardTemplate));

            var name = TrakaIntegrationPlugin.TrakaPriorityCustomFieldName;
            // The description reuses the priority field name, so the name and description carry
            // the same text.
            var description = TrakaIntegrationPlugin.TrakaPriorityCustomFieldName;
            var fieldRole = FieldRole.None;
            var editorType = CustomFieldEditorType.TextField;

            PrioritisedCardTemplateCustomField.Define(customFieldData, name, description, fieldRole, editorType, false);
        }
    }
}
