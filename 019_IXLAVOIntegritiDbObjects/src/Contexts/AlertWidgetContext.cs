/*
 * Widget-side counterpart of AlertContext that holds an alert and an operator alongside the host
 * name and client identifier kept by WidgetContextBase. It reports the same linked objects,
 * associated item and playback time as AlertContext. It adds equality by alert ID, so two widget
 * contexts for the same alert count as one in hash sets or dictionaries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    public partial class AlertWidgetContext : WidgetContextBase
    {
        public Alert.Alert Alert { get; set; }
        /// <summary>
        /// Hides ContextBase.Operator just as AlertContext does; only this property is set by the
        /// constructor.
        /// </summary>
        public Operator Operator { get; set; }

        /// <summary>
        /// The context's user is the alert's user.
        /// </summary>
        public AlertWidgetContext(string hostName, Guid clientId, Alert.Alert alert, Operator op) : base(hostName, clientId, alert?.User)
        {
            Alert = alert;
            Operator = op;
        }

        /// <summary>
        /// Unlike AlertContext's list, this one includes HostName, and its UTC label is written in
        /// capitals.
        /// </summary>
        public static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var propertyDescriptors = new List<PropertyDescriptor>
            {
                new DynamicPropertyDescriptor(nameof(Alert), typeof(Alert.Alert), new Attribute[] { new IRDisplayNameAttribute("Alert") }),
                new DynamicPropertyDescriptor(nameof(Operator), typeof(Operator), new Attribute[] { new IRDisplayNameAttribute("Operator") }),
                new DynamicPropertyDescriptor(nameof(User), typeof(User), new Attribute[] { new IRDisplayNameAttribute("User") }),
                new DynamicPropertyDescriptor(nameof(HostName), typeof(string), new Attribute[] { new IRDisplayNameAttribute("Host Name") }),
                new DynamicPropertyDescriptor(nameof(LocalDateTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }),
                new DynamicPropertyDescriptor(nameof(UtcDateTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("UTC Date Time") })
            };

            return propertyDescriptors;
        }

        /// <summary>
        /// Follows the same order as AlertContext: the user from the base list, the thirteen
        /// alert-linked objects, then removal of nulls; a null alert leaves just the user, or an
        /// empty list when there is no user either.
        /// </summary>
        public override List<AbstractIntegritiObject> ExtractAssociatedEntities()
        {
            var entities = base.ExtractAssociatedEntities();

            if (Alert != null)
            {
                entities.Add(Alert.Door);
                entities.Add(Alert.LiftCar);
                entities.Add(Alert.LiftFloor);
                entities.Add(Alert.Location);
                entities.Add(Alert.Area);
                entities.Add(Alert.Input);
                entities.Add(Alert.Auxiliary);
                entities.Add(Alert.LANModule);
                entities.Add(Alert.TimePeriod);
                entities.Add(Alert.ProcessGroup);
                entities.Add(Alert.RTLSAsset);
                entities.Add(Alert.IntegratedDevice);
                entities.Add(Alert.CustomItem);
            }

            return entities.Where(c => c != null).ToList();
        }

        /// <summary>
        /// Returns only the alert, never the user, and an empty list when no alert is set.
        /// </summary>
        public override List<DBObject> ExtractAssociatedItems()
        {
            if(Alert == null)
            {
                return new List<DBObject>();
            }

            return new List<DBObject>() { Alert };
        }

        /// <summary>
        /// With no alert this falls back to ContextBase, which returns the current local time at
        /// the moment of the call.
        /// </summary>
        public override DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
        {
            if (Alert == null)
            {
                return base.ExtractCCTVPlaybackTime(lastModified);
            }
            return lastModified ? this.Alert.DateTimeUpdated : this.Alert.DateTimeCreated;
        }

        /// <summary>
        /// Compares alert IDs only and ignores host, client, operator and user, so contexts for
        /// alert ID 7 from two hosts are equal, as are two contexts with no alert; an instance of
        /// any subclass passes the type test.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is AlertWidgetContext awc))
            {
                return false;
            }

            return object.Equals(Alert?.ID, awc.Alert?.ID);
        }

        /// <summary>
        /// Agrees with Equals: equal alert IDs give equal hashes, and a missing alert hashes to 0.
        /// Reassigning Alert changes the hash, so do not change it while the context sits in a
        /// hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return Alert?.ID.GetHashCode() ?? 0;
        }
    }
}
