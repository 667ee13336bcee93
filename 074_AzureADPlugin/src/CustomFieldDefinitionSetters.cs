using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace AzureADPlugin
{
    /// <summary>The setter names the device refresh gives a custom field's properties.</summary>
    internal static class CustomFieldDefinitionSetters
    {
        internal static void SetKeyIdentifier(this CustomFieldDefinition field, string keyIdentifier) => field.KeyIdentifier = keyIdentifier;
        internal static void SetKeyName(this CustomFieldDefinition field, string name) => field.Name = name;
        internal static void SetType(this CustomFieldDefinition field, Type entityType) => field.EntityType = entityType;
        internal static void SetFieldType(this CustomFieldDefinition field, CustomFieldEditorType fieldType) => field.FieldType = fieldType;

        /// <summary>A custom field stores no render hint here (no column holds one), so the hint is not kept.</summary>
        internal static void SetRenderHint(this CustomFieldDefinition field, string renderHint) { }
    }
}
