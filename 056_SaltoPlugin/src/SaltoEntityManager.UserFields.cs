/*
 * Builds the XML child elements that describe an entity for Salto. AddCustomFieldData walks an
 * entity's custom field entries, converts each value by editor type into the form the Salto
 * element takes, and appends one element per field. The key-update-period fields are resolved
 * through an option picked by the user's expiry-options field, with deviceData values as
 * fallbacks. DispatchEntityChange routes an entity to a per-type builder, and AddUserElements
 * writes a user's reference, status, permission and credential elements. The three key-period
 * helpers share one rule: a null or zero option falls back to deviceData.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager : CustomFieldManager
    {
        /// <summary>
        /// Appends at most one child element per field entry, named by the entry's SaltoFieldName.
        /// A null value adds nothing, except for the PIN field. The extended-opening-time field
        /// adds two fixed elements instead of its own.
        /// </summary>
        public void AddCustomFieldData(Entity updateSubject, XElement saltoEntityElement, CustomFieldData cfData)
        {
            CustomValueAccessor customValueAccessor = updateSubject.CustomFieldAccessor;
            // Only users read the expiry-options field, so for any other entity type
            // keyExpiryOption is null and every period conversion below uses deviceData defaults.
            string keyExpiryOption = (updateSubject.Type == EntityType.User) ? ((string)customValueAccessor.GetValue((object)SALTO_USER_KEY_EXPIRY_OPTIONS)) : null;
            // The user's key-lockdown update-period value is used as a key into
            // keyUpdatePeriodOptionValues, and the option found there drives three of the conversions
            // below. It stays null for non-users or a blank value, which makes those conversions
            // fall back to deviceData defaults.
            object keyUpdatePeriodOption = ((!string.IsNullOrWhiteSpace(keyExpiryOption)) ? keyUpdatePeriodOptionValues[keyExpiryOption] : null);
            foreach (FieldEntryInfo item in cfData.FieldEntries.Where((FieldEntryInfo x) => x.CustomFieldKeyname != "profile"))
            {
                if (item.CustomFieldKeyname == "profile")
                {
                    continue;
                }
                // The entry's SDKIdentifier supplies the name of the output element.
                SaltoFieldInfo saltoFieldInfo = item.SDKIdentifier as SaltoFieldInfo;
                object value = customValueAccessor.GetValue((object)item.CustomFieldKeyname);
                if (value == null)
                {
                    // A missing PIN is still sent, with the literal marker VALUE_TO_GENERATE as
                    // its content.
                    if (item.CustomFieldKeyname == SALTO_USER_PIN_KEYNAME)
                    {
                        saltoEntityElement.Add(new XElement(saltoFieldInfo.SaltoFieldName, "VALUE_TO_GENERATE"));
                    }
                    continue;
                }
                // This field writes EXTENDING_OPENING_TIME and AUX rather than an element under
                // its own Salto name. A stored value that is not a bool reaches
                // AddUserStatusElements as null.
                if (item.CustomFieldKeyname == SALTO_USER_USE_EXTENDED_OPENING_TIME)
                {
                    AddUserStatusElements(updateSubject as User, saltoEntityElement, value as bool?);
                    continue;
                }
                switch (item.EditorType)
                {
                    case CustomFieldEditorType.CheckBox:
                        // Fields listed in featureNames are inverted: checked becomes 0 and
                        // unchecked becomes 1. Every other checkbox maps checked to 1 and
                        // unchecked to 0.
                        if (featureNames.Contains(item.CustomFieldKeyname))
                        {
                            value = (Convert.ToBoolean(value) ? 0 : 1);
                        }
                        else
                        {
                            value = ((Convert.ToBoolean(value) == true) ? 1 : 0);
                        }
                        break;
                    case CustomFieldEditorType.date:
                        {
                            // The stored value must be a boxed DateTimeOffset, or the cast throws.
                            // It is written in the round-trip "o" format, which keeps the offset.
                            DateTimeOffset dateTimeOffset = (DateTimeOffset)value;
                            value = dateTimeOffset.ToString("o");
                            break;
                        }
                    case CustomFieldEditorType.Dropdown:
                        {
                            // The value is matched by its string form. An unmatched value
                            // continues the foreach, so no element at all is written for this
                            // field.
                            if (!item.ComboBoxPresetList.TryGetValue(value.ToString(), out var presetValue))
                            {
                                continue;
                            }
                            if (item.CustomFieldKeyname == SALTO_USER_KEY_EXPIRY_OPTIONS)
                            {
                                // Both update-period fields take their output from the option
                                // looked up through keyUpdatePeriodOptionValues, not from the dropdown's
                                // own converted value; the TryGetValue above still acts as a gate,
                                // so an unmapped dropdown value drops the element.
                                value = ConvertKeyUpdatePeriod(keyUpdatePeriodOption);
                            }
                            else if (item.CustomFieldKeyname == SALTO_USER_KEY_UPDATE_PERIOD_UNIT_KEYNAME)
                            {
                                value = LookupKeyUpdatePeriod(value, keyUpdatePeriodOption);
                            }
                            else
                            {
                                // Ordinary dropdowns send the preset value mapped from the
                                // selected entry, not the stored key.
                                value = presetValue;
                            }
                            break;
                        }
                    case CustomFieldEditorType.number:
                        // Only the key update period number is filtered. Other number fields, and
                        // editor types with no case here, pass their stored value through
                        // unchanged.
                        if (item.CustomFieldKeyname == SALTO_USER_KEY_UPDATE_PERIOD_KEYNAME)
                        {
                            value = FilterKeyUpdateValue(value, keyUpdatePeriodOption);
                        }
                        break;
                }
                saltoEntityElement.Add(new XElement(saltoFieldInfo.SaltoFieldName, value));
            }
        }

        /// <summary>
        /// Picks one of three outcomes. When crModeValue is true, it writes EXTENDING_OPENING_TIME
        /// 1 with an empty AUX. Otherwise, if the user has an email, it writes 1 with the email
        /// inside AUX. Failing both, it writes 0 with an empty AUX. Both false and null fall
        /// through to the email check.
        /// </summary>
        private void AddUserStatusElements(User user, XElement saltoUserElement, bool? crModeValue)
        {
            if (crModeValue.HasValue)
            {
                if (crModeValue.Value)
                {
                    saltoUserElement.Add(new XElement("EXTENDING_OPENING_TIME", 1));
                    saltoUserElement.Add(new XElement("AUX"));
                    return;
                }
            }
            if (!string.IsNullOrEmpty(user.Email()))
            {
                saltoUserElement.Add(new XElement("EXTENDING_OPENING_TIME", 1));
                saltoUserElement.Add(new XElement("AUX", user.Email()));
                return;
            }
            saltoUserElement.Add(new XElement("EXTENDING_OPENING_TIME", 0));
            saltoUserElement.Add(new XElement("AUX"));
        }

        /// <summary>
        /// Each cast assumes the change object matches the entity's type. Door and DoorList pass
        /// the change uncast. It returns true after the four void builders, passes on the
        /// TimePeriod builder's own result, and returns false for any other type.
        /// </summary>
        private bool DispatchEntityChange(Entity entity, XElement saltoEntityElement, FieldEntryInfo fieldInfo, EntityChange change)
        {
            switch (entity.Type)
            {
                case EntityType.User:
                    AddUserElements((User)entity, saltoEntityElement, fieldInfo, (UserChange)change);
                    return true;
                case EntityType.PermissionGroup:
                    AddPermissionGroupElement((PermissionGroup)entity, saltoEntityElement, fieldInfo, (PermissionGroupChange)change);
                    return true;
                case EntityType.Door:
                    AddDoorElement((Door)entity, saltoEntityElement, fieldInfo, change);
                    return true;
                case EntityType.DoorList:
                    AddZoneDoorElements((DoorList)entity, saltoEntityElement, fieldInfo, change);
                    return true;
                case EntityType.TimePeriod:
                    return TryAddTimePeriodField((TimePeriod)entity, saltoEntityElement, fieldInfo, change);
                default:
                    return false;
            }
        }

        private void AddUserElements(User user, XElement saltoUserElement, FieldEntryInfo fieldInfo, UserChange userChange)
        {
            SaltoFieldInfo saltoFieldInfo = fieldInfo.SDKIdentifier as SaltoFieldInfo;
            // A blank reference is replaced by a placeholder built from the entity ID. For
            // example, ID 42 gives "NONE42" for a User field and "NONEEXIST42" for any other Salto
            // entity type.
            string referenceId = GetEntityValue((Entity)user, saltoFieldInfo.EntityType);
            if (string.IsNullOrWhiteSpace(referenceId))
            {
                referenceId = ((saltoFieldInfo.EntityType == SaltoEntityType.User) ? ("NONE" + ((Entity)user).ID.ToString()) : ("NONEEXIST" + ((Entity)user).ID.ToString()));
            }
            // The profile field drives two elements. When it is blank, USER_PERMISSION is 1 and
            // the profile ID is INITIALPROFILE. Otherwise USER_PERMISSION is 0 and the profile
            // value itself is sent.
            string value = Convert.ToString(user.CustomFieldAccessor["profile"]);
            // The reference element's name is built from GetEntityTypeLabel plus "_REFERENCE".
            // With no expiry set, DATE_VALUE is the current local time plus 100 years.
            saltoUserElement.Add(new object[9]
            {
                new XElement($"{GetEntityTypeLabel(saltoFieldInfo.EntityType)}_REFERENCE", referenceId),
                new XElement("BEGIN_DATE", user.FirstName.PadRight(32)),
                new XElement("END_DATE", user.SecondName.PadRight(32)),
                new XElement("STATE", 1),
                new XElement("IS_KEY_DISABLED", 1),
                new XElement("DATE_VALUE", user.ExpiryDateTime.HasValue ? user.ExpiryDateTime.Value.ToString("o") : DateTime.Now.AddYears(100).ToString("o")),
                new XElement("DOOR_RELAY", user.IsWhitelisted ? 1 : 0),
                new XElement("USER_PERMISSION", (string.IsNullOrWhiteSpace(value) ? 1 : 0)),
                new XElement("USER_PERMISSION_PROFILE_ID", (!string.IsNullOrWhiteSpace(value)) ? value : "INITIALPROFILE")
            });
            // Mobile users get ANDROID_UID from the custom field named by
            // deviceData.CurrentMobileCustomFieldKeyName, plus fixed PHONE_TYPE and
            // MOBILE_EXPIRY_TIME values. All other users get CASN_PENDING instead.
            if (saltoFieldInfo.EntityType == SaltoEntityType.MobileUser)
            {
                saltoUserElement.Add(new object[3]
                {
                    new XElement("ANDROID_UID", (user.CustomFieldAccessor[deviceData.CurrentMobileCustomFieldKeyName] as string)),
                    new XElement("PHONE_TYPE", "ANDROID"),
                    new XElement("MOBILE_EXPIRY_TIME", 2)
                });
            }
            else
            {
                saltoUserElement.Add(Array.Empty<object>());
                // Only the first credential is considered. If it is not a Card, card is null.
                var card = userChange.Credentials.FirstOrDefault() as Card;
                string cardSerialNumber = GetUserCardSerialNumber(card);
                // A blank serial still produces an empty CASN_PENDING element rather than omitting
                // it.
                if (string.IsNullOrWhiteSpace(cardSerialNumber))
                {
                    saltoUserElement.Add(new XElement("CASN_PENDING"));
                }
                else
                {
                    saltoUserElement.Add(new XElement("CASN_PENDING", cardSerialNumber));
                }
            }
            // Permission elements are appended last, after the credential elements.
            AddUserPermissionElements(user, saltoUserElement);
        }

        /// <summary>
        /// With a null or zero option, it returns deviceData.UserKeyExpiryDifferentFromUserExpiry
        /// as 1 or 0. UniqueUpdatePeriod returns 1, and any other nonzero option returns 0. The
        /// result is a boxed int.
        /// </summary>
        private object ConvertKeyUpdatePeriod(object defaultValue)
        {
            if (defaultValue == null)
            {
                return (deviceData.UserKeyExpiryDifferentFromUserExpiry ? 1 : 0);
            }
            SaltoKeyUpdatePeriodOption saltoKeyUpdatePeriodOption = (SaltoKeyUpdatePeriodOption)defaultValue;
            int result;
            if (saltoKeyUpdatePeriodOption != 0)
            {
                SaltoKeyUpdatePeriodOption saltoKeyUpdatePeriodOption2 = saltoKeyUpdatePeriodOption;
                result = ((saltoKeyUpdatePeriodOption2 == SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod) ? 1 : 0);

            }
            else
            {
                result = (deviceData.UserKeyExpiryDifferentFromUserExpiry ? 1 : 0);
            }

            return result;
        }

        /// <summary>
        /// With a null or zero option, the device's UserKeyExpiryUpdatePeriodValue replaces
        /// whatever number the user entered. Any other option keeps the user's number.
        /// </summary>
        private object FilterKeyUpdateValue(object value, object defaultValue)
        {

            if (defaultValue == null || ((int)(SaltoKeyUpdatePeriodOption)defaultValue) == 0)
            {
                return
                    deviceData.UserKeyExpiryUpdatePeriodValue;
            }
            else
            {
                return value;
            }

        }

        /// <summary>
        /// With no cached option, or option 0, the device's alarm-connected period is used.
        /// Otherwise the raw dropdown value is looked up in keyUpdatePeriodUnitValues, which throws if the key
        /// is absent.
        /// </summary>
        private object LookupKeyUpdatePeriod(object value, object defaultValue)
        {
            if (defaultValue == null)
            {
                // Both fallback branches return the device unit as an int, so the XML gets a
                // number and not an enum name.
                return (int)(deviceData.UserKeyExpiryUpdatePeriodUnit);
            }
            else if (((int)(SaltoKeyUpdatePeriodOption)defaultValue) == 0)
            {
                return
                    (int)(deviceData.UserKeyExpiryUpdatePeriodUnit);
            }

            // The stored dropdown value is cast to string before the lookup, so it must be a
            // string and not merely convertible to one.
            return keyUpdatePeriodUnitValues[(string)value];
        }
    }
}
