/*
 * Builds a Modbus address map from integer custom fields on doors, areas, auxiliaries and inputs.
 * ExportEntities opens one session and passes it to GetAddressFields, which resolves each access
 * function's configured field key to an integer custom field definition. It then loads every
 * entity of each of the four types that has any of those fields set, and wraps each one in an
 * EntityGroup whose assignments come from GetEntityModbusAddresses. The resolved field dictionary
 * is the only state passed between the methods, and invalid addresses are logged and left out.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public static class ModbusFieldMapper
    {

        #region BUILD REGISTERS
        /// <summary>
        /// Maps thirteen access functions to their custom field definitions by asking the settings
        /// for each one's field key.
        /// </summary>
        static Dictionary<AccessFunction, CustomFieldDefinition> GetAddressFields(ModbusTcpSlaveServiceSettings settings, ISession dbSession)
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each access function
            // may appear only once in this list.
            Dictionary<AccessFunction, string> result = new Dictionary<AccessFunction, string>();

            result.Add(AccessFunction.DoorLock, settings.GetCustomFieldId(AccessFunction.DoorLock));
            result.Add(AccessFunction.DoorOpen, settings.GetCustomFieldId(AccessFunction.DoorOpen));
            result.Add(AccessFunction.DoorForced, settings.GetCustomFieldId(AccessFunction.DoorForced));
            result.Add(AccessFunction.DoorDotl, settings.GetCustomFieldId(AccessFunction.DoorDotl));
            result.Add(AccessFunction.ControlDoorUnlock, settings.GetCustomFieldId(AccessFunction.ControlDoorUnlock));
            result.Add(AccessFunction.ControlDoorGrantAccess, settings.GetCustomFieldId(AccessFunction.ControlDoorGrantAccess));

            result.Add(AccessFunction.AreaArmed, settings.GetCustomFieldId(AccessFunction.AreaArmed));
            result.Add(AccessFunction.ControlAreaArm, settings.GetCustomFieldId(AccessFunction.ControlAreaArm));

            result.Add(AccessFunction.AuxState, settings.GetCustomFieldId(AccessFunction.AuxState));
            result.Add(AccessFunction.ControlAuxTurnOn, settings.GetCustomFieldId(AccessFunction.ControlAuxTurnOn));

            result.Add(AccessFunction.InputAlarm, settings.GetCustomFieldId(AccessFunction.InputAlarm));
            result.Add(AccessFunction.InputIsolate, settings.GetCustomFieldId(AccessFunction.InputIsolate));
            result.Add(AccessFunction.ControlInputIsolate, settings.GetCustomFieldId(AccessFunction.ControlInputIsolate));

            Dictionary<AccessFunction, CustomFieldDefinition> allCustomFields = new Dictionary<AccessFunction, CustomFieldDefinition>();

            foreach (var item in result)
            {
                var modbusAccessType = item.Key;
                var fieldName = item.Value;

                // Runs one query per access function and matches only Integer-type definitions. A
                // function whose key has no integer field is dropped from the result rather than
                // failing, and if several definitions match, the first one is used.
                var select = dbSession.CreateLinqQuery<CustomFieldDefinition>().FirstOrDefault(x => x.KeyIdentifier == fieldName && x.FieldType == IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.Integer);

                if (select != null)
                {
                    allCustomFields.Add(item.Key, select);
                }
            }

            return allCustomFields;
        }

        public static List<EntityGroup> ExportEntities(DatabaseManager database, ModbusTcpSlaveServiceSettings settings)
        {
            using (ISession session = database.GetSession())
            {
                // Despite its name, this list holds the loaded entity objects, not their IDs.
                var entityIds = new List<Entity>();

                var cfFields = GetAddressFields(settings, session);

                // Builds one IsNotNull condition per door field and ORs them together, so a door
                // with at least one address set is loaded. The Any check skips the query when no
                // door field is configured. The same pattern repeats below for areas, auxiliaries
                // and inputs.
                var tryFindDoorObj = cfFields.Values.Where(x => x.EntityType == typeof(Door)).Select(x => new PropertyExpression(x.KeyIdentifier, OperatorType.IsNotNull));
                if (tryFindDoorObj.Any())
                {
                    entityIds.AddRange(session.CreateQuery<Door>().Where(Filter.Or(tryFindDoorObj.ToArray())).ToList());
                }

                var tryFindAreaObj = cfFields.Values.Where(x => x.EntityType == typeof(Area)).Select(x => new PropertyExpression(x.KeyIdentifier, OperatorType.IsNotNull));
                if (tryFindAreaObj.Any())
                {
                    entityIds.AddRange(session.CreateQuery<Area>().Where(Filter.Or(tryFindAreaObj.ToArray())).ToList());
                }

                var tryFindAuxObj = cfFields.Values.Where(x => x.EntityType == typeof(Auxiliary)).Select(x => new PropertyExpression(x.KeyIdentifier, OperatorType.IsNotNull));
                if (tryFindAuxObj.Any())
                {
                    entityIds.AddRange(session.CreateQuery<Auxiliary>().Where(Filter.Or(tryFindAuxObj.ToArray())).ToList());
                }

                var tryFindInputObj = cfFields.Values.Where(x => x.EntityType == typeof(Input)).Select(x => new PropertyExpression(x.KeyIdentifier, OperatorType.IsNotNull));
                if (tryFindInputObj.Any())
                {
                    entityIds.AddRange(session.CreateQuery<Input>().Where(Filter.Or(tryFindInputObj.ToArray())).ToList());
                }


                // ToList runs this projection before the session is disposed. An entity whose
                // addresses are all invalid still yields a group, with an empty Assignments list.
                return entityIds.Select(cja =>
                {
                    return new EntityGroup()
                    {
                        Type = cja.Type,
                        EntityID = cja.ID,
                        InitialState = cja.State,
                        Assignments = GetEntityModbusAddresses(cja, cfFields)
                    };
                }).ToList();
            }
        }

        /// <summary>
        /// Produces one AddressedAction for each field of the entity's exact runtime type that
        /// holds a valid address. Definitions for other types are skipped.
        /// </summary>
        static List<AddressedAction> GetEntityModbusAddresses(Entity ent, Dictionary<AccessFunction, CustomFieldDefinition> cf)
        {
            var addresses = new List<AddressedAction>();

            foreach (var item in cf)
            {
                var accessType = item.Key;
                var fieldDef = item.Value;
                if (fieldDef.EntityType == ent.GetType())
                {
                    // A null value means the address is not set, and it is skipped without
                    // logging.
                    var value = ent.CustomFieldAccessor.GetValue(fieldDef.KeyIdentifier);

                    if (value != null)
                    {

                        // Convert.ToInt32 throws on a non-numeric string or an out-of-range value;
                        // such a value is treated as 0 so that it is logged and skipped below.
                        int modbusAddress;
                        try
                        {
                            modbusAddress = Convert.ToInt32(value);
                        }
                        catch (FormatException)
                        {
                            modbusAddress = 0;
                        }
                        catch (OverflowException)
                        {
                            modbusAddress = 0;
                        }
                        catch (InvalidCastException)
                        {
                            modbusAddress = 0;
                        }

                        // Only values from 1 to 65535 fit a ushort register address. For example,
                        // 40001 is kept as address 40001, while 0, -5 or 70000 go to the warning.
                        // Conversion failures set to 0 above also end up at the warning.
                        if (modbusAddress > 0 && modbusAddress <= 65535)
                        {
                            addresses.Add(new AddressedAction()
                            {
                                Type = accessType,
                                Address = (ushort)modbusAddress,
                                EntityID = ent.ID
                            });
                        }
                        else
                        {
                            // The warning records the entity name, the field key and the raw
                            // value, so a bad address can be traced back to its source.
                            Util.LogNow(LogLevel.WARN, OEMHelpers.c_modbus_tcp_slave___0__bad_modbus_id__1_, ent.Name, fieldDef.KeyIdentifier, value);
                        }
                    }
                }
            }

            return addresses;
        }


        #endregion

    }
}
