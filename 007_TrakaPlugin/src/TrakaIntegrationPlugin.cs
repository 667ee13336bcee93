using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace TrakaPlugin
{
    /// <summary>The custom fields the plug-in's caches define, keyed as the user sync manager reads them.</summary>
    internal static class TrakaIntegrationPlugin
    {
        internal const string TrakaPermissionGroupCustomFieldName = TrakaUserSyncManager.ASSIGNS_TRAKA_ITEM_ACCESS_GROUP;
        internal const string TrakaPermissionGroupCustomFieldDescription = "The Traka item access group given to the users of this permission group.";
        internal const string TrakaPriorityCustomFieldName = TrakaUserSyncManager.TRAKA_CARD_TEMPLATE_RANKING;
    }

    /// <summary>The card template field whose value ranks the templates.</summary>
    internal static class PrioritisedCardTemplateCustomField
    {
        internal static void Define(CustomFieldData customFieldData, string name, string description, FieldRole fieldRole,
            CustomFieldEditorType editorType, bool applyDefaultValue)
        {
            CustomFieldManager.ConfigureCustomField(customFieldData, name, description, fieldRole, editorType, applyDefaultValue: applyDefaultValue);
        }
    }

    internal static class DeviceInfoExtensions
    {
        /// <summary>The name the device's custom fields are kept under, as its user sync manager's.</summary>
        internal static string DeviceCustomFieldIdentifierString(this InterfaceTypes.DeviceInfo deviceInfo) => deviceInfo.Name;
    }
}
