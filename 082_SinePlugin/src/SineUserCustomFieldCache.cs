/*
 * Declares the User custom fields the Sine integration needs and keeps a shared registry of field
 * lists that integration settings offer. DefineRequiredCustomFields registers forename, surname
 * and a permission group field with the base cache, while AddCustomFields stores lists in a static
 * dictionary shared by every instance.
 */
using System.Collections.Generic;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SinePlugin
{
    public class SineUserCustomFieldCache : EntityCustomFieldCache<User>
    {
        public SineUserCustomFieldCache(IApi api, InterfaceTypes.DeviceInfo deviceInfo, LoggingOracle loggingOracle) : base(api, deviceInfo, loggingOracle, "SineUserCustomFieldCache")
        { }

        public static string SINE_PERMISSION_GROUP_NAME_NONE = "None";

        public static string SINE_HOST_PERMISSION_GROUP_KEYNAME = "SINE_HOST_PERMISSION_GROUP";

        /// <summary>
        /// The user fields (name to display name) that an integration's settings offer, kept under
        /// the integration and list name.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<object, string>> CustomFieldLists = new Dictionary<string, Dictionary<object, string>>();

        /// <summary>
        /// The key is the two names joined without a separator, so "ab" + "c" and "a" + "bc" share
        /// an entry; a second call with the same key replaces the earlier list.
        /// </summary>
        public static void AddCustomFields(string integrationName, string listName, Dictionary<object, string> customFields)
        {
            // The lock guards the static dictionary, which all instances and threads share.
            lock (CustomFieldLists)
            {
                CustomFieldLists[integrationName + listName] = customFields;
            }
        }

        protected override void DefineRequiredCustomFields()
        {
            var systemData = IntegrationSerializeHelper.DeserializeItem<SineSystemData>(m_deviceInfo.Attributes);

            //Add the fields we need.
            GetCustomFieldData(typeof(User)).Add( //Forename
                "Forenames",
                StandardCustomFields.GetStandardCustomFieldProperty(FieldNames.Forenames),
                FieldRole.None,
                CustomFieldEditorType.Short,
                true);

            GetCustomFieldData(typeof(User)).Add( //Surname
                "Surname",
                StandardCustomFields.GetStandardCustomFieldProperty(FieldNames.Surname),
                FieldRole.None,
                CustomFieldEditorType.Short,
                true);

            // Unlike the standard name fields, this one is keyed by
            // SINE_HOST_PERMISSION_GROUP_KEYNAME, uses the User editor type and passes false as
            // the last argument.
            GetCustomFieldData(typeof(User)).Add( //PermGroup field.
                "Permissions Group",
                SINE_HOST_PERMISSION_GROUP_KEYNAME,
                FieldRole.None,
                CustomFieldEditorType.User,
                false);
        }
    }
}
