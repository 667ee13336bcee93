/*
 * Builds the XML description of a time period as either a Salto timezone table or a timed period
 * table. AddTimePeriodRows picks the builder from the field's entity type. Each builder first
 * looks for the period's stored Salto id through FindEntityKeyOfType, and if none is stored it
 * allocates the lowest free id with AllocateEntityId. If no id results, it reports a management
 * failure to the host; otherwise it appends a reference element, the display name and up to eight
 * schedule rows. Id lookups go through HandlersByType, whose per-type entity tables hold entries
 * keyed by SiId.
 */
namespace SaltoPlugin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using App.Instances;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Integration.Interface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

    public partial class SaltoEntityManager
    {
        #region Preset Helpers

        /// <summary>
        /// Returns false for any entity type other than the two tables, leaving description
        /// unchanged.
        /// </summary>
        private bool AddTimePeriodRows(TimePeriod whInstance, XElement description, CustomFieldDescriptor field)
        {
            switch (field.SaltoEntityType)
            {
                case SaltoEntityType.TimezoneTable:
                    return AddTimezoneTable(whInstance, description);
                case SaltoEntityType.TimedPeriodTable:
                    return AddTimedPeriodTable(whInstance, description);
                default:
                    return false;
            }
        }

        private bool AddTimezoneTable(TimePeriod whInstance, XElement description)
        {
            var timeSchedulesAndElements = whInstance.Elements;

            // Reusing the stored id keeps an existing timezone mapped to the same period; a new id
            // is allocated only when none is stored.
            var timeZoneRef = FindEntityKeyOfType(whInstance, SaltoEntityType.TimezoneTable);

            if (string.IsNullOrWhiteSpace(timeZoneRef))
            {
                timeZoneRef = AllocateEntityId(SaltoEntityType.TimezoneTable);
            }

            // Checked again because AllocateEntityId returns null when no TimePeriod handler is
            // registered.
            if (string.IsNullOrWhiteSpace(timeZoneRef))
            {
                this.hostInterface.Fail(string.Format(Resources.TimePeriodNeedsASaltoTimezone, whInstance.DisplayName), new List<DeviceInfo>(),
                                EventCategory.Management);

                return false;
            }

            var entityReference =
                    new XElement((XName)Resources.EntityReference, timeZoneRef);

            var definitionConfig =
                new XElement((XName)Resources.Identifier, whInstance.DisplayName);

            // The reference and identifier are added before the table element, so they come first
            // among description's children.
            description.Add(new[] { entityReference, definitionConfig });

            var rootElement =
                new XElement((XName)Resources.Timezones);

            // weeks serves both as the row counter and as the 1-based identification number
            // written into each row.
            var weeks = 0;

            foreach (var timeScheduleAndElement in timeSchedulesAndElements)
            {
                ++weeks;
                // At most eight rows are written; with ten elements, rows 1 to 8 are emitted and
                // the last two are skipped.
                if (weeks > 8)
                {
                    break;
                }

                // Month and Week are read through Value, so each element needs both set; each day
                // flag and the holiday flag are written as 1 when set and 0 otherwise.
                var timeZoneElement =
                        new XElement((XName)Resources.Timezone,
                                     new XElement((XName)Resources.IdentificationNumber, weeks),
                                     new XElement((XName)Resources.W_Month_Id, timeScheduleAndElement.Month.Value.ToString()),
                                     new XElement((XName)Resources.W_Week_Id, timeScheduleAndElement.Week.Value.ToString()),
                                     new XElement((XName)Resources.W_Week_Day, timeScheduleAndElement.Monday ? 1 : 0),
                                     new XElement((XName)Resources.W_Tue_Day, timeScheduleAndElement.Tuesday ? 1 : 0),
                                     new XElement((XName)Resources.W_Wed_Day, timeScheduleAndElement.Wednesday ? 1 : 0),
                                     new XElement((XName)Resources.W_Thu_Day, timeScheduleAndElement.Thursday ? 1 : 0),
                                     new XElement((XName)Resources.W_Fri_Day, timeScheduleAndElement.Friday ? 1 : 0),
                                     new XElement((XName)Resources.W_Sat_Day, timeScheduleAndElement.Saturday ? 1 : 0),
                                     new XElement((XName)Resources.W_Sun_Day, timeScheduleAndElement.Sunday ? 1 : 0),
                                     new XElement((XName)Resources.W_Hol_Day, timeScheduleAndElement.Holiday ? 1 : 0));

                rootElement.Add(timeZoneElement);
            }

            // The table element is appended even when the period has no elements, giving an empty
            // Timezones element.
            description.Add(rootElement);

            return true;
        }

        /// <summary>
        /// Follows the same steps as AddTimezoneTable, but writes the id into an
        /// AttributeBankOrUserGroup element and uses the TimedPeriod element names, including its
        /// own identification-number element.
        /// </summary>
        private bool AddTimedPeriodTable(TimePeriod whInstance, XElement description)
        {
            var timeSchedules = whInstance.Elements;

            var timeGroupRef = FindEntityKeyOfType(whInstance, SaltoEntityType.TimedPeriodTable);

            if (string.IsNullOrWhiteSpace(timeGroupRef))
            {
                timeGroupRef = AllocateEntityId(SaltoEntityType.TimedPeriodTable);
            }

            if (string.IsNullOrWhiteSpace(timeGroupRef))
            {
                this.hostInterface.Fail(string.Format(Resources.TimePeriodNeedsASaltoTimeGroup, whInstance.DisplayName), new List<DeviceInfo>(),
                                EventCategory.Management);
                return false;
            }

            var entityReference =
                    new XElement((XName)Resources.AttributeBankOrUserGroup, timeGroupRef);

            var definitionConfig =
                new XElement((XName)Resources.Identifier, whInstance.DisplayName);

            description.Add(new[] { entityReference, definitionConfig });

            var rootElement =
                new XElement((XName)Resources.TimedPeriods);

            var weeks = 0;

            foreach (var timeSchedule in timeSchedules)
            {
                ++weeks;
                // Applies the same eight-row cap as the timezone table.
                if (weeks > 8)
                {
                    break;
                }

                var timeZoneElement =
                        new XElement((XName)Resources.TimedPeriod,
                                     new XElement((XName)Resources.TimedPeriodIdentificationNumber, weeks),
                                     new XElement((XName)Resources.W_Month_Id, timeSchedule.Month.Value.ToString()),
                                     new XElement((XName)Resources.W_Week_Id, timeSchedule.Week.Value.ToString()),
                                     new XElement((XName)Resources.W_Week_Day, timeSchedule.Monday ? 1 : 0),
                                     new XElement((XName)Resources.W_Tue_Day, timeSchedule.Tuesday ? 1 : 0),
                                     new XElement((XName)Resources.W_Wed_Day, timeSchedule.Wednesday ? 1 : 0),
                                     new XElement((XName)Resources.W_Thu_Day, timeSchedule.Thursday ? 1 : 0),
                                     new XElement((XName)Resources.W_Fri_Day, timeSchedule.Friday ? 1 : 0),
                                     new XElement((XName)Resources.W_Sat_Day, timeSchedule.Saturday ? 1 : 0),
                                     new XElement((XName)Resources.W_Sun_Day, timeSchedule.Sunday ? 1 : 0),
                                     new XElement((XName)Resources.W_Hol_Day, timeSchedule.Holiday ? 1 : 0));

                rootElement.Add(timeZoneElement);
            }

            description.Add(rootElement);
            return true;
        }


        /// <summary>
        /// Reads the TimePeriod handler's table for the given entity type and returns, as a string,
        /// the lowest number from 1 to 1024 not already used as an id; with ids 1, 2 and 4 in use,
        /// it returns "3". Stored ids are parsed as integers for the comparison. If every number in
        /// range is taken, FirstOrDefault yields 0 and "0" is returned.
        /// </summary>
        private string AllocateEntityId(SaltoEntityType saltoEntityType)
        {
            if (!this.HandlersByType.TryGetValue(typeof(TimePeriod), out var saltoDict))
            {
                return null;
            }

            var entities = saltoDict.Entities.Where(
                    p => p.SaltoEntityType == saltoEntityType).FirstOrDefault().Entries;

            return Enumerable.Range(1, 1024).Except(entities.Values.Select(p => int.Parse(p.EntityId))).FirstOrDefault().ToString();
        }

        /// <summary>
        /// Searches both the timezone and the timed period tables for the instance's own type and
        /// returns the id of the first entry keyed by its SiId. Returns null when the instance, the
        /// handler or the entry is missing.
        /// </summary>
        private string FindEntityKey(Entity whInstance)
        {
            if (whInstance == null)
            {
                return null;
            }

            if (!this.HandlersByType.TryGetValue(whInstance.GetType(), out var saltoDict))
            {
                return null;
            }

            foreach (var primaryEntity in saltoDict.Entities.Where(
                p => p.SaltoEntityType == SaltoEntityType.TimezoneTable
                  || p.SaltoEntityType == SaltoEntityType.TimedPeriodTable))
            {
                if (primaryEntity.Entries.TryGetValue(whInstance.SiId, out var entry))
                {
                    return entry.EntityId;
                }
            }

            return null;
        }

        /// <summary>
        /// Works like FindEntityKey but searches only tables of the given type, so an id stored
        /// under the other table type is not returned.
        /// </summary>
        private string FindEntityKeyOfType(Entity whInstance, SaltoEntityType entityType)
        {
            if (whInstance == null)
            {
                return null;
            }

            if (!this.HandlersByType.TryGetValue(whInstance.GetType(), out var saltoDict))
            {
                return null;
            }

            foreach (var primaryEntity in saltoDict.Entities.Where(p => p.SaltoEntityType == entityType))
            {
                if (primaryEntity.Entries.TryGetValue(whInstance.SiId, out var entry))
                {
                    return entry.EntityId;
                }
            }

            return null;
        }
        #endregion
    }
}
