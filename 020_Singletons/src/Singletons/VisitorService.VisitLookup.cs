/*
 * Finds a user's visits that have neither a check-in nor a check-out time, and builds or fills in
 * a visit from a configuration's default properties. Each lookup opens its own session from
 * Connection, lets the query filter by visitor ID and the empty times, loads the rows into memory
 * with ToList, and applies the time checks there. CreateVisitFromDefaults is static and uses no
 * session: it only changes the visit object it is given or creates.
 */
using System;
using System.Linq;

namespace Singletons
{
    public partial class VisitorService
    {
        /// <summary>
        /// Returns true when at least one such visit has a scheduled arrival at or before since;
        /// with no matching visits, Any gives false.
        /// </summary>
        private bool HasActiveVisit(IXLAVO.Integriti.DbObjects.User user, System.DateTimeOffset since)
        {
            using (var session = Connection.GetSession())
            {
                return session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>().Where(x => x.Visitor.ID == user.ID && x.CheckOutTime == default(System.DateTimeOffset?) && x.CheckInTime == default(System.DateTimeOffset?)).ToList().Any(x => x.ScheduledArrivalTime <= since);
            }
        }

        /// <summary>
        /// Returns the earliest-arriving such visit that has not yet passed its scheduled
        /// departure, or null when none is left.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.VisitorManagerVisit FindLatestVisit(IXLAVO.Integriti.DbObjects.User user)
        {
            using (var session = Connection.GetSession())
            {
                var visits = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>().Where(x => x.Visitor.ID == user.ID && x.CheckOutTime == default(System.DateTimeOffset?) && x.CheckInTime == default(System.DateTimeOffset?)).ToList();
                // This is compared in memory against the local clock, so a visit whose departure
                // time has already passed today is dropped even though it was never checked in.
                visits = visits.Where(x => x.ScheduledDepatureTime >= System.DateTimeOffset.Now).ToList();
                if (!visits.Any())
                {
                    return null;
                }
                // For example, visits arriving at 09:00 and 14:00 that both depart later today
                // give the 09:00 one.
                return visits.OrderBy(x => x.ScheduledArrivalTime).FirstOrDefault();
            }
        }

        /// <summary>
        /// Without a visit, builds one for today with a new visitor user on the configuration's
        /// site; in both cases it applies every default property whose SetOn matches setOn, and
        /// returns the visit.
        /// </summary>
        public static IXLAVO.Integriti.DbObjects.VisitorManagerVisit CreateVisitFromDefaults(IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration configuration, IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties.VisitorDefaultSetOn setOn, IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit = null)
        {
            if (visit == null)
            {
                var newVisit = new IXLAVO.Integriti.DbObjects.VisitorManagerVisit();
                newVisit.AssociatedVisitConfiguration = configuration;
                // DateTime.Today is local midnight, so a default start of 9 hours gives 09:00
                // today at the local offset.
                newVisit.ScheduledArrivalTime = new System.DateTimeOffset(System.DateTime.Today).Add(configuration.DefaultScheduledStartTime);
                newVisit.ScheduledDepatureTime = new System.DateTimeOffset(System.DateTime.Today).Add(configuration.DefaultScheduledEndTime);
                var visitor = new IXLAVO.Integriti.DbObjects.User();
                visitor.Site = configuration.Site;
                visitor.IsVisitor = true;
                newVisit.Visitor = visitor;
                visit = newVisit;
            }

            // All three arrays come from the visitor's runtime type, so each branch matches
            // PropertyName against the visitor's own properties.
            var visitProperties = visit.Visitor.GetType().GetProperties();
            var operatorProperties = visit.Visitor.GetType().GetProperties();
            var userProperties = visit.Visitor?.GetType().GetProperties();

            foreach (var item in configuration.Properties)
            {
                // Properties registered for a different SetOn are skipped, which lets one
                // configuration hold defaults for several moments.
                if (item.SetOn == setOn)
                {
                    switch (item.DefaultType)
                    {
                        case IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties.VisitorDefaultPropertiesType.ConstantValue:
                            {
                                // A default can hit both a real property and a string custom field
                                // of the same name; both get the value.
                                var property = visitProperties.FirstOrDefault(x => x.Name == item.PropertyName);
                                if (property != null)
                                    property.SetValue(visit.Visitor, item.NewValueUI);

                                var customValues = visit.Visitor.CustomFieldAccessor;
                                if (customValues == null)
                                    continue;
                                customValues.SetValue(item.PropertyName, item.NewValueUI, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.String);
                                // This continue moves on to the next configuration property, not
                                // out of the switch.
                                continue;
                            }

                        case IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties.VisitorDefaultPropertiesType.CustomFormatString:
                            {
                                // This branch writes NewValueUI unchanged, exactly as the constant
                                // branch does.
                                var property = operatorProperties.FirstOrDefault(x => x.Name == item.PropertyName);
                                if (property != null)
                                    property.SetValue(visit.Visitor, item.NewValueUI);

                                var customValues = visit.Visitor.CustomFieldAccessor;
                                if (customValues == null)
                                    continue;
                                customValues.SetValue(item.PropertyName, item.NewValueUI, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.String);
                                continue;
                            }

                        case IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties.VisitorDefaultPropertiesType.InheritHost:
                            {
                                var property = userProperties?.FirstOrDefault(x => x.Name == item.PropertyName);
                                // A new visit has no host yet, so there is no value to inherit.
                                if (property != null && visit.HostUser != null)
                                {
                                    // The value is read from the host user and written onto the
                                    // visitor, both users, so the property fits both.
                                    property.SetValue(visit.Visitor, property.GetValue(visit.HostUser));
                                }

                                var customValues = visit.Visitor.CustomFieldAccessor;
                                if (customValues == null)
                                    continue;
                                // A visit without a host user stores a null value.
                                customValues.SetValue(item.PropertyName, visit.HostUser?.CustomFieldAccessor.GetValue(item.PropertyName), IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.String);
                                continue;
                            }
                    }
                }
            }

            // A visit that was passed in is returned as the same, now modified, object.
            return visit;
        }
    }
}
