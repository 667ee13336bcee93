/*
 * Carries the state of one schematic item: its database object and its entity, alarm,
 * integrated-device, controller, custom-item and geolocation state. GetPropertyDescriptors lists
 * the property paths that a given entity type offers. GetDefaultStatusFormat builds a text
 * template of {path} placeholders over those same paths. The ApplyChanges overloads update the
 * held state from change messages, and AttachPersistenceContexts resolves references of the held
 * objects against a persistence context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using App.Schematics;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement
{
    public class SchematicStateModel
    {
        public SchematicStateModel()
        {
        }

        public SharedTypes.RPCInterfaces.GeoLocationSummary GeoLocationSummary { get; set; }

        public DbObjects.EntityState State { get; set; }

        public SharedTypes.RPCInterfaces.AlarmSummary Alarm { get; set; }

        public DbObjects.IntegratedDeviceState IntegratedStatus { get; set; }

        public DbObjects.CustomItemInstance CustomItem { get; set; }

        public DbObjects.Controllers.ControllerState ControllerStatus { get; set; }

        public Type ObjectType { get; set; }

        [IXLAVO.Util.Translation.IRCategoryAttribute("Type Name")]
        [IXLAVO.Util.Translation.IRDisplayName("Type Name")]
        [IXLAVO.Util.Translation.IRDescription("The Type of the Object such as 'Input', 'Schematic Map', 'Alert', etc.")]
        public string TypeName => EntityInfo.Registry.GetTypeInfo(Object?.GetType())?.DisplayName;


        public DBObject Object { get; set; }


        /// <summary>
        /// The list starts with this class's own properties without a prefix, followed by the
        /// entity type's properties under "Object.". Then it adds one group chosen by the first
        /// matching branch, so a type that is an Entity never also gets the IntegratedDevice group.
        /// For example, an Entity that is also a ControlModule gets "Alarm.", then "State." if it
        /// has a state type, then "ControllerStatus.".
        /// </summary>
        public static List<PropertyDescriptor> GetPropertyDescriptors(Type entityType)
        {

            var ret = new List<PropertyDescriptor>();
            ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(typeof(SchematicStateModel), "", null));
            ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(entityType, "Object.", null));
            if (typeof(DbObjects.Entity).IsAssignableFrom(entityType))
            {
                ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(typeof(SharedTypes.RPCInterfaces.AlarmSummary), "Alarm.", null));
                var entityStateType = DbObjects.EntityManager.ConvertToEntityStateType(entityType);
                // Entity types with no state type get no "State." group.
                if (entityStateType != null)
                {
                    ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(entityStateType, "State.",
                        recurseInto: new[] {
                            typeof(DbObjects.ZoneStates)
                        }));

                }
                if (typeof(DbObjects.ControlModule).IsAssignableFrom(entityType))
                {
                    ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(typeof(DbObjects.Controllers.ControllerState), "ControllerStatus."));
                }
            }
            else
            if (typeof(DbObjects.IntegratedDevice).IsAssignableFrom(entityType))
            {
                ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(typeof(SharedTypes.RPCInterfaces.AlarmSummary), "Alarm."));
                ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(typeof(DbObjects.IntegratedDeviceState), "IntegratedStatus."));
            }
            else
            if (typeof(DbObjects.SchematicMap).IsAssignableFrom(entityType))
            {
                ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(typeof(SharedTypes.RPCInterfaces.AlarmSummary), "Alarm."));
            }
            else
            if (typeof(DbObjects.Alert.Alert).IsAssignableFrom(entityType))
            {
                ret.AddRange(IXLAVO.Util.Misc.CreateDescriptors(typeof(SharedTypes.RPCInterfaces.GeoLocationSummary), "GeoLocationSummary."));
            }
            return ret;
        }

        /// <summary>
        /// Each line is a label followed by a path in braces, and the doubled braces in the strings
        /// emit literal braces. keyName is written directly before the path. With the default empty
        /// keyName, the first line is "Type: {TypeName}". With keyName "Door.", it is "Type:
        /// {Door.TypeName}", which matches the names the multi-item descriptors use.
        /// </summary>
        public static string GetDefaultStatusFormat(Type entityType, string keyName = "")
        {
            // A null type yields an empty template, not even the Type line.
            if (entityType == null) return "";
            var sb = new StringBuilder();
            sb.AppendLine($"Type: {{{keyName}{nameof(TypeName)}}}");
            if (typeof(DbObjects.Entity).IsAssignableFrom(entityType))
            {
                sb.AppendLine($"Name: {{{keyName}{nameof(Object)}.{nameof(DbObjects.Entity.Name)}}}");

                // The Summary and Extended lines are added only when the entity type has state
                // types.
                if (DbObjects.IntegritiObjectStateMap.GetStateTypes(entityType).Any())
                {
                    sb.AppendLine($"Summary: {{{keyName}{nameof(State)}.{nameof(DbObjects.EntityState.Summary)}}}");
                    sb.AppendLine($"Extended: {{{keyName}{nameof(State)}.{nameof(DbObjects.EntityState.ExtendedStatus)}}}");
                }

                sb.AppendLine($"Oustanding Alerts: {{{keyName}{nameof(Alarm)}.{nameof(SharedTypes.RPCInterfaces.AlarmSummary.AlarmCount)}}}");
            } else
            if (typeof(DbObjects.IntegratedDevice).IsAssignableFrom(entityType))
            {
                sb.AppendLine($"Name: {{{keyName}{nameof(Object)}.{nameof(DbObjects.Entity.Name)}}}");
                sb.AppendLine($"State: {{{keyName}{nameof(IntegratedStatus)}.{nameof(DbObjects.IntegratedDeviceState.State)}}}");
                sb.AppendLine($"Summary: {{{keyName}{nameof(IntegratedStatus)}.{nameof(DbObjects.IntegratedDeviceState.Status)}}}");
            }
            else
            if (typeof(DbObjects.CustomItemInstance).IsAssignableFrom(entityType))
            {
                sb.AppendLine($"Name: {{{keyName}{nameof(Object)}.{nameof(DbObjects.Entity.Name)}}}");
                sb.AppendLine($"State: {{{keyName}{nameof(Object)}.{nameof(DbObjects.CustomItemInstance.StateSummary)}}}");
                sb.AppendLine($"Summary: {{{keyName}{nameof(Object)}.{nameof(DbObjects.CustomItemInstance.Description)}}}");
            }
            else
            if (typeof(DbObjects.SchematicMap).IsAssignableFrom(entityType))
            {
                sb.AppendLine($"Name: {{{keyName}{nameof(Object)}.{nameof(DbObjects.Entity.Name)}}}");
                sb.AppendLine($"Oustanding Alerts: {{{keyName}{nameof(Alarm)}.{nameof(SharedTypes.RPCInterfaces.AlarmSummary.AlarmCount)}}}");
            }
            else
            if (typeof(DbObjects.Alert.Alert).IsAssignableFrom(entityType))
            {
                sb.AppendLine($"Summary: {{{keyName}{nameof(GeoLocationSummary)}.{nameof(SharedTypes.RPCInterfaces.GeoLocationSummary.Summary)}}}");
            }
            // A type matching no branch still gets the Type line.
            return sb.ToString();
        }

        /// <summary>
        /// Alarm and GeoLocationSummary are not passed here; only the five other held objects are
        /// resolved.
        /// </summary>
        public void AttachPersistenceContexts(Singletons.RemotePersistenceContext context)
        {
            Singletons.RemotePersistenceContext.ResolveReferences(context, State, false);
            Singletons.RemotePersistenceContext.ResolveReferences(context, IntegratedStatus, false);
            Singletons.RemotePersistenceContext.ResolveReferences(context, CustomItem, false);
            Singletons.RemotePersistenceContext.ResolveReferences(context, ControllerStatus, false);
            Singletons.RemotePersistenceContext.ResolveReferences(context, Object, false);
        }

        /// <summary>
        /// Every state field is replaced from the change, including with null values, and
        /// GeoLocationSummary is left alone. Object is replaced only when a custom item arrives.
        /// Because of the "as" cast, a controller status of another type becomes null.
        /// </summary>
        internal void ApplyChanges(SharedTypes.RPCInterfaces.SchematicsEntityStateChange change)
        {
            State = change.State;
            Alarm = change.Alert;
            IntegratedStatus = change.IntegratedState;
            ControllerStatus = change.ControllerStatus as DbObjects.Controllers.ControllerState;
            CustomItem = change.CustomItem;
            if (CustomItem != null)
            {
                Object = CustomItem;
            }
        }
        /// <summary>
        /// Object becomes the change's subject, replacing whatever was held before.
        /// </summary>
        internal void ApplyChanges(SharedTypes.RPCInterfaces.GeoLocationSummary change)
        {
            GeoLocationSummary = change;
            Object = change.Subject;
        }
    }
}
