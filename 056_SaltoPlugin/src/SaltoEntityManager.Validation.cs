/*
 * Checks a User's Salto custom fields before conversion and builds the XML item element that
 * carries one entity change. CreateUserDTOException reads each field through the entity's
 * CustomFieldAccessor, logs the first bad value and returns an exception object instead of
 * throwing; null means the user passed every check. The validators for door lists, doors,
 * permission groups and time periods do no checks and always return null. CreateChangeElement
 * wraps a property bag in an item element, with special handling for delete requests, and returns
 * null when DispatchEntityChange reports the data invalid. Both rely on the shared logger, and the
 * user check also relies on keyUpdatePeriodOptionValues.
 */
using System;
using System.Xml.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using DTOConversionException = IXLAVO.Integriti.Integration.IntegritiInterface.DTOConversionException;
using LogLevel = IXLAVO.Logging.LogLevel;
namespace SaltoPlugin
{
    public partial class SaltoEntityManager : CustomFieldManager
    {
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure. Every failure returns the
        /// same message with ErrorType.Custom, so only the log line tells which field was wrong.
        /// </summary>
        private DTOConversionException CreateUserDTOException(User entity)
        {
            CustomValueAccessor cva = entity.CustomFieldAccessor;
            bool disallowChecktoGet = false;
            // Convert.ToBoolean accepts "True" or "False" in any case and turns a null value into
            // false. Other text throws FormatException. The result is kept because it decides
            // whether the check-out field is required.
            try { disallowChecktoGet = Convert.ToBoolean(cva.GetValue(SaltoFields.UserFieldDisallowCheckIn)); }
            catch (Exception)
            {
                logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserFieldDisallowCheckIn}, 'false' expected.");
                return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
            }
            // The check-out field is required only when check-in is not disallowed.
            if (!disallowChecktoGet)
            {
                // This checks only that the value is not blank, not that it parses. A null value
                // becomes an empty string through Convert.ToString and so fails.
                if (string.IsNullOrWhiteSpace(Convert.ToString(cva.GetValue(SaltoFields.UserFieldDisallowCheckOut))))
                {
                    logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserFieldDisallowCheckOut}, 'false' expected.");
                    return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
                }
            }
            string passageTimeExtended;
            try
            {
                passageTimeExtended = Convert.ToString(cva.GetValue(SaltoFields.UserFieldPassageTimeExtended));
            }
            catch (Exception)
            {
                logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserFieldPassageTimeExtended}, 'false' expected.");
                return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
            }
            // A blank passage-time value is allowed and skips both the parse and the range check.
            if (!string.IsNullOrWhiteSpace(passageTimeExtended))
            {
                int timeExtendedAmount;
                try
                {
                    // For example, "12" gives 12. "1.5" or "abc" throws FormatException, and a
                    // number beyond Int32 throws OverflowException. Each of these becomes a
                    // validation failure.
                    timeExtendedAmount = Convert.ToInt32(passageTimeExtended);
                }
                catch (Exception)
                {
                    logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserFieldPassageTimeExtended}, 'false' expected.");
                    return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
                }
                // The accepted range is 0 to 1023 inclusive, so 1023 passes and 1024 or -1 fails.
                if (timeExtendedAmount < 0 || timeExtendedAmount > 1023)
                {
                    logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserFieldPassageTimeExtended}, 'false' expected.");
                    return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
                }
            }
            // The result is discarded, so this checks only that the lockdown value parses as a
            // boolean.
            try { Convert.ToBoolean(cva.GetValue(SaltoFields.UserFieldLockdown)); }
            catch (Exception)
            {
                logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserFieldLockdown}, 'false' expected.");
                return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
            }
            string specificLockdownDoor;
            try
            {
                specificLockdownDoor = Convert.ToString(cva.GetValue(SaltoFields.UserFieldDoorSpecificLockdown));
            }
            catch (Exception)
            {
                logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserFieldDoorSpecificLockdown}, 'false' expected.");
                return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
            }
            // A blank door value skips the whole block, including the period-hours and rounding
            // checks.
            if (!string.IsNullOrWhiteSpace(specificLockdownDoor))
            {
                // The door value must be a key in keyUpdatePeriodOptionValues. Its stored object must be a
                // SaltoKeyUpdatePeriodOption, because the cast below assumes it.
                if (!keyUpdatePeriodOptionValues.TryGetValue(specificLockdownDoor, out object selectedPeriodAsObject))
                {
                    logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.DoorFieldKeyUpdateOption}, was '{specificLockdownDoor}', Allowable options are '{nameof(SaltoKeyUpdatePeriodOption.IntegratedDeviceSettings)}' or '{nameof(SaltoKeyUpdatePeriodOption.MatchesUserExpiry)}' or {nameof(SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod)}' currently.");
                    return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
                }
                SaltoKeyUpdatePeriodOption selectedPeriod = (SaltoKeyUpdatePeriodOption)selectedPeriodAsObject;
                // Only UniqueUpdatePeriod needs the hours and rounding fields. The other options
                // need nothing more.
                if (selectedPeriod == SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod)
                {
                    int periodHoursAmount;
                    try
                    {
                        // Convert.ToInt32 turns a null value into 0, which the positive-value
                        // check below then rejects.
                        periodHoursAmount = Convert.ToInt32(cva.GetValue(SaltoFieldsUser.FieldLockedChannelUniquePeriodHours));
                    }
                    catch (Exception)
                    {
                        logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} expected a valid hours '{SaltoFieldsUser.FieldLockedChannelUniquePeriodHours}', but was not a valid number.");
                        return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
                    }
                    // Zero and negative values fail. For example, 24 passes and 0 fails.
                    if (periodHoursAmount <= 0)
                    {
                        logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} expected a valid hours '{SaltoFieldsUser.FieldLockedChannelUniquePeriodHours}', but was not a valid number. A positive value is required");
                        return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
                    }
                    string periodHoursRounding;
                    try
                    {
                        periodHoursRounding = Convert.ToString(cva.GetValue(SaltoFieldsUser.FieldLockedChannelUniquePeriodRoundToHour));
                    }
                    catch (Exception)
                    {
                        logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} expected a valid hours '{SaltoFieldsUser.FieldLockedChannelUniquePeriodRoundToHour}', but was not a valid number.");
                        return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
                    }
                    // The value is compared in upper case, so "true" is compared as "TRUE".
                    string periodHoursRoundingNormalized = periodHoursRounding.ToUpper();
                    // && binds tighter than ||. A blank value fails, and so does any value that
                    // matches neither ValueTrue nor ValueFalse.
                    if (string.IsNullOrWhiteSpace(periodHoursRoundingNormalized) ||
                        periodHoursRoundingNormalized != SaltoConstants.ValueTrue &&
                        periodHoursRoundingNormalized != SaltoConstants.ValueFalse)
                    {
                        logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} expected a valid hours '{SaltoFieldsUser.FieldLockedChannelUniquePeriodRoundToHour}', but was not a valid impliation of empty or either 'FALSE' or 'TRUE'");
                        return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
                    }
                }
            }
            // Like the lockdown check, this check and the two after it only confirm that the
            // values parse as booleans.
            try { Convert.ToBoolean(cva.GetValue(SaltoFields.UserFallbackOfflineAccess)); }
            catch (Exception)
            {
                logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserFallbackOfflineAccess}, 'false' expected.");
                return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
            }
            try { Convert.ToBoolean(cva.GetValue(SaltoFields.UserFieldOverridePrivacy)); }
            catch (Exception)
            {
                logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for {SaltoFields.UserFieldOverridePrivacy}, 'false' expected.");
                return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
            }
            try { bool fvdeleteCredentialsWhenCheckout = Convert.ToBoolean(cva.GetValue(SaltoFields.UserDeleteCredentialsOnCheckout)); }
            catch (Exception)
            {
                logger.WriteToLog(LogLevel.Error, $"Entity {entity.Name} had an invalid value for checkin {SaltoFields.UserDeleteCredentialsOnCheckout}, 'false' expected.");
                return new DTOConversionException($"CreateUserDTOException", ErrorType.Custom);
            }
            // Reaching this point means every check passed, and null is the success result.
            return null;
        }
        /// <summary>
        /// This validator and the three after it do no checks and always return null, so these
        /// entity types never fail validation here.
        /// </summary>
        private DTOConversionException CreateDoorListDTOException(DoorList entity)
        {
            return null;
        }
        private DTOConversionException CreateDoorDTOException(Door entity)
        {
            return null;
        }
        private DTOConversionException CreatePermissionGroupDTOException(PermissionGroup entity)
        {
            return null;
        }
        private DTOConversionException CreateTimePeriodDTOException(TimePeriod entity)
        {
            return null;
        }
        /// <summary>
        /// For a User delete, the result is a bare item holding only the id. In all other cases,
        /// the result is an item wrapping a property bag filled from custom field data and the
        /// dispatched change. It is null when that change is judged invalid.
        /// </summary>
        private XElement CreateChangeElement(
                                             Entity entity,
                                             FieldEntryInfo fieldEntryInfo,
                                             CustomFieldData entityHistoricCustomFieldData,
                                             SaltoSHIPRequestType requestType,
                                             EntityChange change = null,
                                             bool isUserLinkedToCard = false
                                            )
        {
            // The `as` cast gives null if SDKIdentifier is not a SaltoFieldInfo, and reading
            // EntityType below would then throw NullReferenceException. The identifier must
            // therefore be a SaltoFieldInfo.
            SaltoFieldInfo genericSaltoField = fieldEntryInfo.SDKIdentifier as SaltoFieldInfo;
            if (requestType == SaltoSHIPRequestType.Delete)
            {
                // The id string is read from the original entity, before any clone is made.
                string idStr = GetEntityValue(entity, genericSaltoField.EntityType);
                // For a User field, a delete sends only a bare item with the type-labelled
                // tag and the id string. The property bag is skipped.
                if (genericSaltoField.EntityType == SaltoEntityType.User)
                {
                    var toReturn = new XElement(SaltoSHIPConstants.XmlTagItem,
                        new XElement(
                            $"{SaltoSHIPConstants.ObTagPrefix}{GetEntityTypeLabel(genericSaltoField.EntityType)}",
                            idStr));
                    return toReturn;
                }
                // For a non-user delete that is not linked to a card, later steps get a clone
                // given the original's ID and Name. When the entity is linked to a card, the
                // original entity is used directly.
                if (!isUserLinkedToCard)
                {
                    Entity clonedEntity = SHIPObjectHelper.CloneShipObject(entity, 1);
                    SHIPObjectHelper.SetIdForEntityForXml(clonedEntity, entity.ID);
                    SHIPObjectHelper.SetNameForEntityForXml(clonedEntity, entity.Name);
                    entity = clonedEntity;
                }
            }
            // Non-delete requests and non-user deletes both reach this point.
            XElement itemElement = new XElement(SaltoSHIPConstants.XmlTagItem);
            XElement propertyBagElement = new XElement($"{SaltoSHIPConstants.ObTagPrefix}{GetEntityTypeLabel(genericSaltoField.EntityType)}");
            // Custom field data is written into the bag first, and then DispatchEntityChange adds
            // the change itself to the same bag.
            AddCustomFieldData(entity, propertyBagElement, entityHistoricCustomFieldData);
            bool dataValid = DispatchEntityChange(entity, propertyBagElement, fieldEntryInfo, change);
            // When the data is invalid, the whole item is dropped and the bag is never attached.
            // Null tells the caller to skip this change.
            if (!dataValid) { return null; }
            itemElement.Add(propertyBagElement);
            return itemElement;
        }
    }
}
