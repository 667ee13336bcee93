using System;
using System.Linq;

namespace Singletons
{
    public partial class VisitorService
    {
        private bool HasActiveVisit(IXLAVO.Integriti.DbObjects.User user, System.DateTimeOffset since)
        {
            using (var session = Connection.GetSession())
            {
                // Filtering on StartTime happens in memory after ToList, so every unchecked visit
                // for the user is loaded first.
                return session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>().Where(x => x.Visitor.ID == user.ID && x.CheckOutTime == default(System.DateTimeOffset?) && x.CheckInTime == default(System.DateTimeOffset?)).ToList().Any(x => x.StartTime <= since);
            }
        }

        private IXLAVO.Integriti.DbObjects.VisitorManagerVisit FindLatestVisit(IXLAVO.Integriti.DbObjects.User user)
        {
            using (var session = Connection.GetSession())
            {
                var visits = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>().Where(x => x.Visitor.ID == user.ID && x.CheckOutTime == default(System.DateTimeOffset?) && x.CheckInTime == default(System.DateTimeOffset?)).ToList();
                // Visits already ended are dropped in memory; the earliest-starting remaining
                // visit is returned, or null when none remain.
                visits = visits.Where(x => x.EndTime >= System.DateTimeOffset.Now).ToList();
                if (!visits.Any())
                {
                    return null;
                }
                return visits.OrderBy(x => x.StartTime).FirstOrDefault();
            }
        }

        public static IXLAVO.Integriti.DbObjects.VisitorManagerVisit CreateVisitFromDefaults(IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration configuration, IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties.VisitorDefaultSetOn setOn, IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit = null)
        {
            if (visit == null)
            {
                var newVisit = new IXLAVO.Integriti.DbObjects.VisitorManagerVisit();
                newVisit.Configuration = configuration;
                // Both times read the clock separately, so start and end can differ by a few
                // ticks; EndTime is measured from now, not from StartTime, so a positive start
                // offset shortens the visit.
                newVisit.StartTime = new System.DateTimeOffset(System.DateTime.Now).Add(configuration.DefaultStartOffset);
                newVisit.EndTime = new System.DateTimeOffset(System.DateTime.Now).Add(configuration.DefaultDuration);
                var visitor = new IXLAVO.Integriti.DbObjects.User();
                visitor.Partition = configuration.VisitorPartition;
                visitor.IsVisitor = true;
                newVisit.Visitor = visitor;
                visit = newVisit;
            }

            var visitProperties = visit.Details.GetType().GetProperties();
            var operatorProperties = visit.ForOperator(cachedOperator).Visit.Details.GetType().GetProperties();
            // Null when the visit has no visitor, which skips user property copies.
            var userProperties = visit.Visitor?.GetType().GetProperties();

            // Only defaults whose SetOn matches the caller's stage are applied, in configuration
            // order, so a later entry for the same property overwrites an earlier one.
            foreach (var item in configuration.DefaultProperties)
            {
                if (item.SetOn == setOn)
                {
                    switch (item.PropertyType)
                    {
                        case IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties.VisitorDefaultPropertiesType.VisitorManagerVisit:
                            {
                                var property = visitProperties.FirstOrDefault(x => x.Name == item.PropertyName);
                                if (property != null)
                                    property.SetValue(visit.Details, item.Value);

                                var customValues = visit.Details.CustomValues;
                                // Without custom values the plain property is still set; only the
                                // custom field write is skipped.
                                if (customValues == null)
                                    continue;
                                customValues.SetValue(item.CustomFieldName, item.Value, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.FreeText);
                                continue;
                            }

                        case IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties.VisitorDefaultPropertiesType.Operator:
                            {
                                var property = operatorProperties.FirstOrDefault(x => x.Name == item.PropertyName);
                                // Properties are looked up on the operator's details type but
                                // written to visit.Details, so the names must match a property
                                // there as well.
                                if (property != null)
                                    property.SetValue(visit.Details, item.Value);

                                var customValues = visit.Details.CustomValues;
                                if (customValues == null)
                                    continue;
                                customValues.SetValue(item.CustomFieldName, item.Value, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.FreeText);
                                continue;
                            }

                        case IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties.VisitorDefaultPropertiesType.User:
                            {
                                var property = userProperties?.FirstOrDefault(x => x.Name == item.PropertyName);
                                if (property != null)
                                {
                                    // The value is read from the visitor but written onto
                                    // visit.Details, so the user property must also exist with a
                                    // compatible type on the details object or SetValue throws.
                                    property.SetValue(visit.Details, property.GetValue(visit.Visitor));
                                }

                                var customValues = visit.Details.CustomValues;
                                if (customValues == null)
                                    continue;
                                // A visitor with null CustomValues throws here; only a null
                                // Visitor yields a null value.
                                customValues.SetValue(item.CustomFieldName, visit.Visitor?.CustomValues.GetValue(item.CustomFieldName), IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.FreeText);
                                continue;
                            }
                    }
                }
            }

            return visit;
        }
    }
}
