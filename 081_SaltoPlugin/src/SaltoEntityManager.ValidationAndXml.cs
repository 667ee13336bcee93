/*
 * Checks door entities before they are sent and turns entities into XML elements for a request.
 * ValidateDoor runs its checks in a fixed order and stops at the first failure, reporting most
 * failures as error events through ReportInvalidDoor; permission groups and time periods always
 * pass. BuildEntityXml wraps a per-type item element, filling it first with mapped custom fields
 * from AddCustomFields and then with type-specific content from AddEntityByType. For delete
 * requests it either emits only the entity key or works from a stripped copy of the entity.
 */
using App.Instances;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// Returns true only when every check passes; each failing check returns false at once, so
        /// later fields are not examined.
        /// </summary>
        private bool ValidateDoor(Door item)
        {
            // Takes the first entity of the door handler that passes IsOptionalField; First throws
            // if there is none.
            var optionalField = HandlersByType[typeof(Door)].Entities.Where(DelegateCache.SharedInstance.IsOptionalField).First();
            // A door whose SelfInstanceHolder113 value is not among that field's entry keys is
            // rejected only while queuedIds holds more items than failureCount.
            if (!optionalField.Entries.Keys.Contains(SelfInstanceHolder113.Invoke(item)) && queuedIds.Count > failureCount)
            {
                // This rejection is logged as a warning rather than raised through
                // ReportInvalidDoor.
                SelfInstanceHolder059.Invoke(hostInterface, LoggingLevel.Warning,
                    string.Format(EmbeddedDataLoader.ReadLengthPrefixedString(7978), (object)EntityNameReader.Invoke(item)));
                return false;
            }

            var customValues = item.CustomValues;
            // Both TimeSpan values read from the door must be non-zero.
            if (SelfInstanceHolder053.Invoke(item) == TimeSpan.Zero)
                return ReportInvalidDoor(item, 8378);
            if (SelfInstanceHolder027.Invoke(item) == TimeSpan.Zero)
                return ReportInvalidDoor(item, 8588);

            string allowedCode;
            try
            {
                // Reading or converting the custom value can throw, so each read is wrapped and
                // any exception becomes its own error message.
                allowedCode = Convert.ToString(customValues[EmbeddedDataLoader.ReadLengthPrefixedString(8802)]);
            }
            catch (Exception)
            {
                return ReportInvalidDoor(item, 8843);
            }
            // A blank code is allowed; a non-blank one must be a key of AllowedCodes.
            if (!string.IsNullOrWhiteSpace(allowedCode) && !AllowedCodes.Keys.Contains(allowedCode))
                return ReportInvalidDoor(item, 9131);

            try
            {
                // The result is discarded; the call only proves the stored value converts to a
                // boolean.
                Convert.ToBoolean(customValues[EmbeddedDataLoader.ReadLengthPrefixedString(9435)]);
            }
            catch (Exception)
            {
                return ReportInvalidDoor(item, 9496);
            }

            string accessCode;
            try
            {
                accessCode = Convert.ToString(customValues[EmbeddedDataLoader.ReadLengthPrefixedString(9782)]);
            }
            catch (Exception)
            {
                return ReportInvalidDoor(item, 9849);
            }
            // Unlike the earlier code, this one is required and must also be a key of AccessCodes.
            if (string.IsNullOrWhiteSpace(accessCode))
                return ReportInvalidDoor(item, 10143);
            if (!AccessCodes.Keys.Contains(accessCode))
                return ReportInvalidDoor(item, 10377);

            string number;
            try
            {
                number = Convert.ToString(customValues[EmbeddedDataLoader.ReadLengthPrefixedString(10699)]);
            }
            catch (Exception)
            {
                return ReportInvalidDoor(item, 10744);
            }
            // A blank value is accepted; otherwise it must be at most 8 characters, all digits, so
            // "12345678" passes while "123456789" and "12a" fail.
            if (!string.IsNullOrWhiteSpace(number))
            {
                if (number.Length > 8)
                    return ReportInvalidDoor(item, 11026);
                if (!number.All(char.IsDigit))
                    return ReportInvalidDoor(item, 11194);
            }

            object value = customValues[EmbeddedDataLoader.ReadLengthPrefixedString(11388)];
            // A null value skips the check; otherwise it must convert to an int in 1 to 1024, so
            // "0" and "1025" fail and "1024" passes.
            if (value != null)
            {
                int firstLimit;
                try
                {
                    firstLimit = Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return ReportInvalidDoor(item, 11451);
                }
                if (firstLimit <= 0 || firstLimit > 1024)
                    return ReportInvalidDoor(item, 11759);
            }

            value = customValues[EmbeddedDataLoader.ReadLengthPrefixedString(12007)];
            // Same null skip and 1 to 1024 range as the previous limit, with its own messages.
            if (value != null)
            {
                int secondLimit;
                try
                {
                    secondLimit = Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return ReportInvalidDoor(item, 12078);
                }
                if (secondLimit <= 0 || secondLimit > 1024)
                    return ReportInvalidDoor(item, 12392);
            }

            return true;
        }

        /// <summary>
        /// Formats the message at messageKey with the door's name, raises it as an error event with
        /// an empty device list, and returns false so callers can return its result directly.
        /// </summary>
        private bool ReportInvalidDoor(Door item, int messageKey)
        {
            SelfInstanceHolder049.Invoke(hostInterface, EventFactory.Create(
                string.Format(EmbeddedDataLoader.ReadLengthPrefixedString(messageKey), (object)EntityNameReader.Invoke(item)),
                new List<DeviceInfo>(), EventCategory.Error));
            return false;
        }

        /// <summary>
        /// No rules are applied; every permission group is accepted.
        /// </summary>
        private bool ValidatePermissionGroup(PermissionGroup item)
        {
            return true;
        }

        private bool ValidateTimePeriod(TimePeriod item)
        {
            return true;
        }

        /// <summary>
        /// Returns the wrapped item element, or null when AddEntityByType rejects the entity.
        /// </summary>
        private XElement BuildEntityXml(Entity entity, CustomFieldDescriptor entityType, EntityCollectionHolder entityMapper, SaltoSHIPRequestType requestType)
        {
            Entity target = entity;
            if (requestType == SaltoSHIPRequestType.Delete)
            {
                string key = FindEntityKeyOfType(entity, EntityTypeResolver.Invoke(entityType));
                // When this cast value is zero, the delete element carries only the key under a
                // per-type name, with no custom fields or type content.
                if ((int)SelfInstanceHolder045.Invoke(entityType) == 0)
                {
                    return new XElement(EmbeddedDataLoader.ReadLengthPrefixedString(12648),
                        new XElement(string.Format(EmbeddedDataLoader.ReadLengthPrefixedString(12661), EntityTypeResolver.Invoke(entityType).ToString()), (object)key));
                }
                // Otherwise a new entity of the same type is built with only the
                // SelfInstanceHolder113 value and the name copied, so the delete request carries
                // none of the original custom values.
                target = EntityFactory.Create(entity.EntityType, 1);
                SelfInstanceHolder132.Invoke(target, SelfInstanceHolder113.Invoke(entity));
                SelfInstanceHolder042.Invoke(target, EntityNameReader.Invoke(entity));
            }

            XElement itemDataSection_Inner = new XElement(EmbeddedDataLoader.ReadLengthPrefixedString(12648));
            // Fetch the inner item data section
            XElement itemDataSection = new XElement(string.Format(EmbeddedDataLoader.ReadLengthPrefixedString(12678), EntityTypeResolver.Invoke(entityType).ToString()));
            // Custom fields are added before the type-specific content, which fixes their order in
            // the element.
            AddCustomFields(target, itemDataSection, entityMapper);
            if (!AddEntityByType(target, itemDataSection, entityType))
                return null;

            itemDataSection_Inner.Add(itemDataSection);
            return itemDataSection_Inner;
        }

        /// <summary>
        /// This function will set the default propertie data for any entity
        /// </summary>
        private void AddCustomFields(Entity item, XElement itemInfoData, EntityCollectionHolder entityMapper)
        {
            var shipCustomFields = item.CustomValues;
            // Only properties passing IsAlternateOptionalField are written; each becomes one child
            // element named by FieldMappedNameReader.
            foreach (var property in entityMapper.Entities.Where(DelegateCache.SharedInstance.IsAlternateOptionalField))
            {
                var val = shipCustomFields[SelfInstanceHolder070.Invoke(property)];
                // Null values are skipped, except the field whose key matches the number key
                // checked in ValidateDoor, which gets a fixed embedded value instead.
                if (val == null)
                {
                    if (SelfInstanceHolder070.Invoke(property) == EmbeddedDataLoader.ReadLengthPrefixedString(10699))
                    {
                        itemInfoData.Add(new XElement(FieldMappedNameReader.Invoke(property), (object)EmbeddedDataLoader.ReadLengthPrefixedString(12699)));
                    }
                    continue;
                }
                else if (SelfInstanceHolder070.Invoke(property) == EmbeddedDataLoader.ReadLengthPrefixedString(2460) && deviceData.SaltoOAEnabled == true)
                {
                    continue;
                }
                switch (SelfInstanceHolder074.Invoke(property))
                {
                    case CustomFieldEditorType.Boolean:
                        // Booleans are written as 1 or 0, so true becomes 1.
                        val = Convert.ToBoolean(val) ? 1 : 0;
                        break;
                    case CustomFieldEditorType.DateTime:
                        // The cast requires the stored value to be a boxed DateTimeOffset; it is
                        // written with an embedded format string.
                        val = ((DateTimeOffset)val).ToString(EmbeddedDataLoader.ReadLengthPrefixedString(12708));
                        break;
                    case CustomFieldEditorType.Reference:
                        {
                            // A reference value is replaced by its mapped attribute; with no
                            // mapping, continue moves on to the next property, so no element is
                            // written for it.
                            if (!property.Attributes.TryGetValue(val.ToString(), out var val_inner))
                                continue;
                            val = val_inner;
                            break;
                        }
                    default: // do nothing for these fields
                        break;
                }
                itemInfoData.Add(new XElement(FieldMappedNameReader.Invoke(property), (object)val)
                    );
            }
        }

        /// <summary>
        /// Only time periods can fail here through their row builder; other supported types always
        /// return true, and any other entity type returns false.
        /// </summary>
        private bool AddEntityByType(Entity item, XElement itemInfoData, CustomFieldDescriptor entityMapper)
        {
            var itemEntityType = item.EntityType;
            switch (itemEntityType)
            {
                case EntityType.User:
                    WriteUserElement((User)item, itemInfoData, entityMapper);
                    break;
                case EntityType.PermissionGroup:
                    AddPermissionGroup((PermissionGroup)item, itemInfoData, entityMapper);
                    break;
                case EntityType.TimePeriod:
                    return AddTimePeriodRows((TimePeriod)item, itemInfoData, entityMapper);
                case EntityType.Door:
                    AddDoorTimings((Door)item, itemInfoData, entityMapper);
                    break;
                case EntityType.DoorList:
                    AddDoorListDetails((DoorList)item, itemInfoData, entityMapper);
                    break;
                default:
                    return false;
            }
            return true;
        }
    }
}
