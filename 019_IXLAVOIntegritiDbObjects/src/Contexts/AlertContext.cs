/*
 * Wraps an alert, the operator involved and an optional client identifier as a context that other
 * code reads values and linked records from. The static descriptor list names the properties shown
 * for display. The overrides of ContextBase supply the objects linked to the alert, the alert as
 * the single associated item, a playback time taken from the alert's timestamps, and the stored
 * client identifier. When no alert is set, each override falls back to ContextBase behaviour or
 * returns an empty list.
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
    [IRDisplayName("Alert Context")]
    
    public partial class AlertContext : ContextBase
    {
        public Alert.Alert Alert { get; set; }
        /// <summary>
        /// Declared here apart from ContextBase.Operator, which it hides; the constructors fill
        /// only this one, so code holding the object as ContextBase reads the base property
        /// instead.
        /// </summary>
        public Operator Operator { get; set; }
        /// <summary>
        /// Stays Guid.Empty unless the three-argument constructor is used; ExtractClientId returns
        /// it unchanged.
        /// </summary>
        public Guid ClientId { get; set; }

        /// <summary>
        /// Runs the two-argument constructor first, so the alert, operator and user are set before
        /// the client identifier.
        /// </summary>
        public AlertContext(Alert.Alert alert, Operator op, Guid clientId) : this(alert, op)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// The context's user is the alert's user.
        /// </summary>
        public AlertContext(Alert.Alert alert, Operator op) : base(alert?.User)
        {
            Alert = alert;
            Operator = op;
        }

        /// <summary>
        /// Static, so callers choose the list by naming the type; it leaves out ContextBase's
        /// Message and the client identifier.
        /// </summary>
        public static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var propertyDescriptors = new List<PropertyDescriptor>
            {
                new DynamicPropertyDescriptor(nameof(Alert), typeof(Alert.Alert), new Attribute[] { new IRDisplayNameAttribute("Alert") }),
                new DynamicPropertyDescriptor(nameof(Operator), typeof(Operator), new Attribute[] { new IRDisplayNameAttribute("Operator") }),
                new DynamicPropertyDescriptor(nameof(User), typeof(User), new Attribute[] { new IRDisplayNameAttribute("User") }),
                new DynamicPropertyDescriptor(nameof(LocalDateTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }),
                new DynamicPropertyDescriptor(nameof(UtcDateTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") })
            };

            return propertyDescriptors;
        }

        /// <summary>
        /// Starts from the base list (the user, if any), appends the thirteen objects linked to the
        /// alert, then drops nulls; for example, an alert with only Door and Area set, plus a user,
        /// gives [User, Door, Area].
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
        /// Does not call the base, so the user is left out here even though
        /// ExtractAssociatedEntities includes it.
        /// </summary>
        public override List<DBObject> ExtractAssociatedItems()
        {
            if (Alert == null)
            {
                return new List<DBObject>();
            }

            return new List<DBObject> { Alert };
        }

        /// <summary>
        /// A true lastModified picks the alert's update time and false picks its creation time;
        /// with no alert the base returns the current local time.
        /// </summary>
        public override DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
        {
            if (Alert == null)
            {
                return base.ExtractCCTVPlaybackTime(lastModified);
            }
            return lastModified ? Alert.DateTimeUpdated : Alert.DateTimeCreated;
        }

        public override Guid ExtractClientId()
        {
            return ClientId;
        }
    }
}
