using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// This class is used to manage custom fields for devices, entities all sorts of things!
    /// 
    /// A custom field for a "Device" would literally show under the "Device" section in CC for the specific entity.
    /// A custom field for a "Entity"/"Equipment" would literally show under the "General" section in CC for the specific entity.
    /// </summary>
    public abstract class CustomFieldManager
    {
        protected IApi m_api;
        protected string m_integrationName;
        protected DeviceInfo m_deviceInfo;

        /// <summary>
        /// Keyed by entity type; each value holds the field entries to create or resync for that
        /// type. Filled by the override of DefineRequiredCustomFields before
        /// EnsureCustomFieldsSetup reads it.
        /// </summary>
        protected Dictionary<Type, CustomFieldData> m_customFieldMap = new Dictionary<Type, CustomFieldData>();

        public CustomFieldManager(IApi api, DeviceInfo deviceInfo, string integrationName)
        {
            m_api = api;
            m_integrationName = integrationName;
            m_deviceInfo = deviceInfo;

            // Order matters: this virtual call runs before a derived constructor body, so
            // overrides must not depend on fields the subclass sets in its own constructor, or the
            // map will be filled from unset state.
            DefineRequiredCustomFields();
            EnsureCustomFieldsSetup();
        }

        public CustomFieldData GetCustomFieldData(Type entityType)
        {
            CustomFieldData result = null;
            // Never returns null: an unknown type gets an empty entry stored in the map, so later
            // calls for that type return the same instance.
            if (!m_customFieldMap.TryGetValue(entityType, out result))
            {
                result = new CustomFieldData();
                //the device has no custom fields we need to define/resync. so add the default.
                m_customFieldMap[entityType] = result;
            }

            return result;
        }

        /// <summary>
        /// Overwrite and setup the below formats of custom fields.
        /// </summary>
        protected virtual void DefineRequiredCustomFields()
        {
        }

        /// <summary>
        /// Adds one field, keyed by its name, whose choices (if any) are the keys of validEnums; with
        /// applyDefaultValue the first choice is its default.
        /// </summary>
        public static void ConfigureCustomField(CustomFieldData customFieldData, string name, string description, FieldRole fieldRole,
            CustomFieldEditorType editorType, Dictionary<string, object> validEnums = null, bool applyDefaultValue = true)
        {
            var field = new FieldEntryInfo(name, name, fieldRole, editorType)
            {
                Description = description,
                ComboBoxPresetList = validEnums ?? new Dictionary<string, object>()
            };
            if (applyDefaultValue)
                field.DefaultValue = field.ComboBoxPresetList.Keys.FirstOrDefault();
            customFieldData.Add(field);
        }

        /// <summary>
        /// This will create any missing or invalid custom fields based on what you ask to be there in DefineRequiredCustomFields
        /// You will need to overwrite CustomFieldCategory to define the new category you wish to go under.
        /// </summary>
        protected void EnsureCustomFieldsSetup()
        {
            // One session covers every field of every entity type; each new or changed definition
            // is saved through it.
            using (var session = m_api.CreateSession())
            {
                foreach (var kvp in m_customFieldMap)
                {
                    foreach (var field in kvp.Value.FieldEntries)
                    {
                        EnsureCustomFieldCreatedAndValid(field, kvp.Key, session);
                    }
                }
            }
        }

        /// <summary>
        /// Overwrite this to make your custom fields populate in a new category.
        /// </summary>
        protected virtual string CustomFieldCategory
        {
            get
            {
                return $"Device Cache - {m_integrationName}";
            }
        }

        void EnsureCustomFieldCreatedAndValid(FieldEntryInfo field, Type entityType, IApiSession session)
        {
            // Matched only by KeyIdentifier, so a keyname already used by another entity type or
            // editor is found here too.
            var customField = session.Query<CustomFieldDefinition>().Where(c => c.KeyIdentifier == field.CustomFieldKeyname).FirstOrDefault();
            if (customField != null)
            {
                // Type and editor are checked only for the FieldEntryKeys.CustomFieldName entry;
                // any other existing field is resynced whatever its entity or editor type.
                if (field.CustomFieldKeyname == FieldEntryKeys.CustomFieldName)
                {
                    if (customField.EntityType != entityType)
                    {
                        throw new Exception("OEM Fatal error. Its probably custom field '" + field.CustomFieldKeyname + "' is being used on a different type already. Change the keyname"
                        + " in the code and restart this integration. ET: " + entityType.ToString() + " EXISTING: " + customField.EntityType);
                    }

                    if (customField.FieldType != field.EditorType)
                    {
                        throw new Exception("OEM Fatal error. Its probably custom field '" + field.CustomFieldKeyname + "' is being used on a different editor already. Change the keyname"
                        + " in the code and restart this integration. EDITOR: " + field.EditorType.ToString() + " EXISTING: " + customField.FieldType.ToString());
                    }
                }

                UpdateExistingCustomField(field, customField, session);
                return;
            }

            // The FieldEntryKeys.CustomFieldName field is never created here; it must already
            // exist, so reaching this point is fatal.
            if (field.CustomFieldKeyname == FieldEntryKeys.CustomFieldName)
            {//This should never happen! we literally just used this keyname to define our field mapping!
                throw new Exception("OEM Fatal error. this error occured because the provided custom field"
                        + " id or keyname wasnt present in Integriti and should always be present for reoccurring use." + field.CustomFieldKeyname);
            }

            var newCustomField = new CustomFieldDefinition();
            newCustomField.KeyIdentifier = field.CustomFieldKeyname;
            newCustomField.Name = field.Name;
            newCustomField.Notes = field.Description;
            newCustomField.Category = CustomFieldCategory;
            newCustomField.EntityType = entityType;
            newCustomField.FieldType = field.EditorType;
            // Only an editable Combo takes the declared default here; Single and ComboReadOnly get
            // theirs in InitializeNewCustomField.
            if (field.EditorType == CustomFieldEditorType.ComboTextEdit)
            {
                if (field.DefaultValue != null)
                {
                    newCustomField.DefaultValue = field.DefaultValue;
                }
            }
            InitializeNewCustomField(field, newCustomField);
            customField = newCustomField;

            // The id is read before the definition is saved, so it holds whatever the new object
            // carries at this point.
            field.CustomFieldId = customField.ID;
            // Only newly created fields are recorded in this id-to-keyname map; fields that
            // already existed are not added.
            m_deviceInfo.CustomFieldIdToKeyname[field.CustomFieldId] = field.CustomFieldKeyname;

            session.Save(customField);
        }

        /// <summary>
        /// If the custom field CF needs more information filled to work correctly, you can do that here.
        /// </summary>
        protected virtual void InitializeNewCustomField(FieldEntryInfo field, CustomFieldDefinition customField)
        {
            switch (field.EditorType)
            {
                case CustomFieldEditorType.Boolean:
                    customField.DefaultValue = false;
                    break;
                case CustomFieldEditorType.ComboTextList:
                    foreach (var key in field.ComboBoxPresetList.Keys)
                    {
                        var presets = customField.Presets;
                        var preset = new CustomFieldTextPreset();
                        preset.Value = key;
                        presets.Add(preset);
                    }
                    // The default is the first option key, or null when there are no options.
                    customField.DefaultValue = field.ComboBoxPresetList.Keys.FirstOrDefault();
                    break;
            }
        }

        /// <summary>
        /// Generally there is no reason to call your own base for this as it won't touch when it matches.
        /// Realistically only this type of code would ever need to be here.
        /// //Since you might be an updated client there may have been a change to the combo options of a CF, we need to push value keys inside the combo to match what we define.
        /// Some overriding may be done if needed - but generally leaving this alone is the best to do.
        /// 
        /// Please note that this subscribes to ComboReadOnly and Combo only.
        /// </summary>
        protected virtual void UpdateExistingCustomField(FieldEntryInfo field, CustomFieldDefinition customField, IApiSession session)
        {
            bool dirtyCF = false;
            // Combo fields are always saved: presets are made to match the declared options and
            // the default is reset to the first key, even when nothing differs.
            if (field.EditorType == CustomFieldEditorType.ComboTextList || field.EditorType == CustomFieldEditorType.ComboTextEdit)
            {
                // ToList copies the stale presets first so removing them does not change the
                // collection being enumerated.
                foreach (var preset in customField.Presets.Where(c => !field.ComboBoxPresetList.Keys.Contains(c.Value))
                               .ToList())
                {
                    customField.Presets.Remove(preset);
                }

                foreach (var kvp in field.ComboBoxPresetList)
                {
                    // Adds only keys that are missing, so running this again creates no duplicate
                    // presets.
                    if (!customField.Presets.Select(c => c.Value).Contains(kvp.Key))
                    {
                        var preset = new CustomFieldTextPreset();
                        preset.Value = kvp.Key;
                        customField.Presets.Add(preset);
                    }
                }

                // This also replaces a Combo default set at creation from field.DefaultValue with
                // the first option key.
                customField.DefaultValue = field.ComboBoxPresetList.Keys.FirstOrDefault();
                dirtyCF = true;
            }

            if (customField.Name != field.Name)
            {
                customField.Name = field.Name;
                dirtyCF = true;
            }

            if (customField.Notes != field.Description)
            {
                customField.Notes = field.Description;
                dirtyCF = true;
            }

            // Title and description changes on their own only trigger a save when they differ, so
            // a field that already matches is not written.
            if (dirtyCF)
            {
                session.Save(customField);
            }
        }

        /// <summary>
        /// A speedy way to get the actual combo box id for the corresponding key you were expecting.
        /// </summary>
        /// <param name="cfKeyName">eg. ExampleNameHere'KeyIdentifier'</param>
        /// <param name="cfValue">The preset value you wish to get the key for</param>
        /// <param name="entityType">eg. typeof(Entity) or typeof(Device)</param>
        public object GetComboBoxValue(string cfKeyName, string cfValue, Type entityType)
        {
            CustomFieldData customFieldData;
            if (!m_customFieldMap.TryGetValue(entityType, out customFieldData))
            {
                throw new Exception("GetComboBoxValue no custom field data found for entityType: " + entityType.Name + ".");
            }

            var field = customFieldData.FieldEntries.Where(c => c.CustomFieldKeyname.Equals(cfKeyName)).FirstOrDefault();
            if (field == null)
            {
                throw new Exception("GetComboBoxValue no field found based on fieldKeyname '" + cfKeyName + "' for entityType: " + entityType.Name + ".");
            }

            if (field.EditorType != CustomFieldEditorType.ComboTextEdit && field.EditorType != CustomFieldEditorType.ComboTextList)
            {
                throw new Exception("GetComboBoxValue field is not combobox '" + cfKeyName + "' for entityType: " + entityType.Name + ".");
            }

            object result;
            // Option keys are the preset text shown to users; the returned value is the object
            // stored against that key in ComboOptions.
            if (!field.ComboBoxPresetList.TryGetValue(cfValue, out result))
            {
                throw new Exception("GetComboBoxValue field is not combobox '" + cfKeyName + "' for entityType: " + entityType.Name + " does not have the field value " + cfValue + ".");
            }

            return result;
        }
    }
}
