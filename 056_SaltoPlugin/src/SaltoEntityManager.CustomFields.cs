/*
 * Defines the user custom fields that link Integriti users to Salto user fields, and checks
 * whether a mobile credential belongs to this device's pool. DefineRequiredCustomFields takes the
 * User custom-field group and builds one FieldEntryInfo per field. It registers each field through
 * MakeFieldAvailable with a SaltoFieldInfo that names the matching Salto user field, then adds the
 * field to the group. The picklist fields read the preset lists keyUpdatePeriodOptionValues and
 * keyUpdatePeriodUnitValues, so those must be filled before the method runs. Two small nested
 * classes hold period links and queued sync results.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integration.Util;
using IXLAVO.Integration.Util.Interface;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using DevExpress.XtraEditors.Registrator;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

using IXLAVO.Integriti.Integration.IntegritiInterface;
using Salto_Fields;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Utils.Extensions;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.EditorValues;
using DevExpress.XtraEditors.Filtering;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager : CustomFieldManager
    {
        /// <summary>
        /// Builds every user field with the same four steps: construct the entry, set its
        /// Description, register the Salto mapping with MakeFieldAvailable, and add it to the user
        /// group. Each field follows this pattern, so a new field should repeat all four steps.
        /// </summary>
        protected override void DefineRequiredCustomFields()
        {
            var genDevtemp = IntegrationSerializeHelper.DeserializeItem<SaltoGenericDeviceData>(m_deviceInfo.Attributes);

            // Each Add result is assigned back to userCFGroup, so the next field is added to the
            // group that Add returned.
            var userCFGroup = GetCustomFieldData(typeof(User));

            // The constructor takes display name, help text, role and editor type. Toggle fields
            // get DefaultValue false, so a user with no stored value starts with the switch off.
            var fields1_Available = new FieldEntryInfo("Available", "Controls if this credential can be used on doors. True means the credential can be used for access at doors.", FieldRole.Default, CustomFieldEditorType.ToggleSwitch);
            fields1_Available.Description = "Controls if this credential can be used on doors. True means the credential can be used for access at doors.";
            fields1_Available.DefaultValue = false;
            MakeFieldAvailable(fields1_Available, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "Available" });
            userCFGroup = userCFGroup.Add(fields1_Available);


            // A single-line text field with no DefaultValue. Its value maps to the Salto "PinCode"
            // field.
            var fields1_Pin_code = new FieldEntryInfo("Pin Code", "Pin code is alphanumeric, 8 digits only. PIN can be used to validate user credentials at access points, set up as Keypads, instead of physical credentials, or in addition to physical credentials.", FieldRole.Default, CustomFieldEditorType.TextSingle);
            fields1_Pin_code.Description = "Pin code is alphanumeric, 8 digits only. PIN can be used to validate user credentials at access points, set up as Keypads, instead of physical credentials, or in addition to physical credentials.";
            MakeFieldAvailable(fields1_Pin_code, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "PinCode" });
            userCFGroup = userCFGroup.Add(fields1_Pin_code);


            var fields1_Blacklisted = new FieldEntryInfo("Blacklisted", "It’s possible to use the Blacklisted feature to block access to any access points, where the credential is lost or stolen.", FieldRole.Default, CustomFieldEditorType.ToggleSwitch);
            fields1_Blacklisted.Description = "It’s possible to use the Blacklisted feature to block access to any access points, where the credential is lost or stolen.";
            fields1_Blacklisted.DefaultValue = false;
            MakeFieldAvailable(fields1_Blacklisted, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "Blacklisted" });
            userCFGroup = userCFGroup.Add(fields1_Blacklisted);


            // The constructor text interpolates the enum members directly, which gives their
            // member names. Description calls GetEnumDescription() on the same members, so it
            // shows their description strings. For that reason the two texts can read differently
            // even though they list the same three options.
            var fields1_Mob_key_up_per = new FieldEntryInfo("Mobile Key Update Period", $"Defines functioning period.{Environment.NewLine}{SaltoKeyUpdatePeriodOption.IntegratedDeviceSettings}  {Environment.NewLine}{SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod} {Environment.NewLine}{SaltoKeyUpdatePeriodOption.MatchesUserExpiry}", FieldRole.Default, CustomFieldEditorType.Picklist);
            fields1_Mob_key_up_per.Description = $"Defines functioning period.{Environment.NewLine}{SaltoKeyUpdatePeriodOption.IntegratedDeviceSettings.GetEnumDescription()}  {Environment.NewLine}{SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod.GetEnumDescription()} {Environment.NewLine}{SaltoKeyUpdatePeriodOption.MatchesUserExpiry.GetEnumDescription()}";
            // The picklist options come from keyUpdatePeriodOptionValues, so they must be filled before
            // this method runs, or the picklist shows nothing to choose.
            fields1_Mob_key_up_per.ComboBoxPresetList = keyUpdatePeriodOptionValues;
            // The SaltoFieldInfo maps this picklist to the Salto user field "KeyUpdatePeriod". The
            // chosen picklist entry is the value linked to that field.
            MakeFieldAvailable(fields1_Mob_key_up_per, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "KeyUpdatePeriod" });
            userCFGroup = userCFGroup.Add(fields1_Mob_key_up_per);


            // A numeric field mapped to the Salto "Iteration" field. It has no DefaultValue,
            // unlike the toggle fields.
            var fields1_Mob_Key_up_iter = new FieldEntryInfo("Mobile Key Update Iteration", "Updated mobile key iteration, taken from user/iteration", FieldRole.Default, CustomFieldEditorType.Number);
            fields1_Mob_Key_up_iter.Description = "Updated mobile key iteration, taken from user/iteration";
            MakeFieldAvailable(fields1_Mob_Key_up_iter, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "Iteration" });
            userCFGroup = userCFGroup.Add(fields1_Mob_Key_up_iter);


            // As with the update-period picklist, the constructor text uses the enum member names
            // and Description uses their GetEnumDescription() strings.
            var fields1_days_left_to_expire = new FieldEntryInfo("Days Left To Expire", $"Defines functioning period.{Environment.NewLine}{SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod} is {SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod} days. At the same time it stands for unique mobile key update period, if feature is used on stand - alone lock{Environment.NewLine}Depends on the {SaltoKeyUpdatePeriodOption.IntegratedDeviceSettings}", FieldRole.Default, CustomFieldEditorType.Picklist);
            fields1_days_left_to_expire.Description = $"Defines functioning period.{Environment.NewLine}{SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod.GetEnumDescription()} is {SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod.GetEnumDescription()} days. At the same time it stands for unique mobile key update period, if feature is used on stand - alone lock{Environment.NewLine}Depends on the {SaltoKeyUpdatePeriodOption.IntegratedDeviceSettings.GetEnumDescription()}";
            // This picklist takes its options from keyUpdatePeriodUnitValues and not from keyUpdatePeriodOptionValues,
            // so changing one list does not change the other.
            fields1_days_left_to_expire.ComboBoxPresetList = keyUpdatePeriodUnitValues;
            MakeFieldAvailable(fields1_days_left_to_expire, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "PA0110" });
            userCFGroup = userCFGroup.Add(fields1_days_left_to_expire);


            // A toggle with the same DefaultValue false as the other switches. It is registered
            // for the Salto user entity in the same way.
            var fields1_Physical = new FieldEntryInfo("Physical Doors Only", "Easily toggle between modes to enable or disable access to just electronic doors, or allow access at both electronic and mechanical doors.", FieldRole.Default, CustomFieldEditorType.ToggleSwitch);
            fields1_Physical.Description = "Easily toggle between modes to enable or disable access to just electronic doors, or allow access at both electronic and mechanical doors.";
            fields1_Physical.DefaultValue = false;
            MakeFieldAvailable(fields1_Physical, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "PA0110" });
            userCFGroup = userCFGroup.Add(fields1_Physical);


            var fields1_Flag8 = new FieldEntryInfo("", "", FieldRole.Default, CustomFieldEditorType.ToggleSwitch);
            fields1_Flag8.Description = "";
            fields1_Flag8.DefaultValue = false;
            MakeFieldAvailable(fields1_Flag8, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "" });
            userCFGroup = userCFGroup.Add(fields1_Flag8);


            var fields1_Flag9 = new FieldEntryInfo("", "", FieldRole.Default, CustomFieldEditorType.ToggleSwitch);
            fields1_Flag9.Description = "";
            fields1_Flag9.DefaultValue = false;
            MakeFieldAvailable(fields1_Flag9, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "" });
            userCFGroup = userCFGroup.Add(fields1_Flag9);


            var fields1_Flag10 = new FieldEntryInfo("", "", FieldRole.Default, CustomFieldEditorType.ToggleSwitch);
            fields1_Flag10.Description = "";
            fields1_Flag10.DefaultValue = false;
            MakeFieldAvailable(fields1_Flag10, new SaltoFieldInfo { EntityType = SaltoEntityType.User, SaltoFieldName = "" });
            userCFGroup.Add(fields1_Flag10);


            var doorCFGroup = GetCustomFieldData(typeof(Door));

            var doorCFGroup2 = GetCustomFieldData(typeof(DoorList));


            var permissionGroupCFGroup = GetCustomFieldData(typeof(PermissionGroup));


            var timePeriodCFGroup = GetCustomFieldData(typeof(TimePeriod));
        }


        /// <summary>
        /// Returns true only when the credential is a Mobile external credential and was generated
        /// by this device's mobile credential pool. For example, a Mobile credential with
        /// GeneratedBy_ID 12 matches when deviceData.MobileCredentialPoolID is 12. Any other
        /// credential type returns false without the pool being checked.
        /// </summary>
        private bool IsSaltoMobileCredential(IXLAVO.Integriti.DbObjects.MobileCredentialData csdInfo)
        {
            if (csdInfo.ExternalCredentialType == ExternalCredentialType.Mobile)
            {
                // The pool ID comes from deviceData, so deviceData must be loaded before this
                // check runs.
                return csdInfo.GeneratedBy_ID == deviceData.MobileCredentialPoolID;
            }

            return false;
        }

        /// <summary>
        /// Sets nothing up directly: its only step is FlushQueuedStatuses, so calling it sends
        /// whatever statuses are queued at that moment.
        /// </summary>
        private void SetUpCustomFields()
        {
            FlushQueuedStatuses();
        }

        /// <summary>
        /// Links an Integriti entity type and time period ID to a Salto identifier kept as a
        /// string. Each property reads and writes its own private field with no checks.
        /// </summary>
        private class PeriodRecord
        {
            private EntityType entityType;
            /// <summary>
            /// A long ID, so the value 0 is what an unset record holds.
            /// </summary>
            private long timePeriodId;
            /// <summary>
            /// Kept as a string. This holds the Salto-side identifier as given and is not converted
            /// to a number.
            /// </summary>
            private string whatId;

            public EntityType Type
            {
                get { return entityType; }
                set { entityType = value; }
            }

            public long TimePeriodID
            {
                get { return timePeriodId; }
                set { timePeriodId = value; }
            }

            public string SaltoWhatID
            {
                get { return whatId; }
                set { whatId = value; }
            }
        }

        public partial class QueuedEntitySyncStatus
        {
            /// <summary>
            /// One queued result of an entity sync. It stores the Integriti type that was synced,
            /// whether the operation succeeded, and whether it was a delete rather than a create or
            /// update.
            /// </summary>
            public Type IntegritiType { get; set; }

            public bool WasSuccessful { get; set; }

            public bool IsDelete { get; set; }
        }

    }
}
