/*
 * Carries the host name, client id, operator and selected items of a schematic map action. The
 * operator's user, if any, becomes the base user. Item is the first of the items, and both
 * extraction methods read from the same list. The client id is returned directly for client
 * lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Schematic Map Context")]
    public class SchematicMapContext : ContextBase
    {
        /// <summary>
        /// A null operator passes a null user to the base instead of throwing.
        /// </summary>
        public SchematicMapContext(string hostName, Guid clientId, Operator op, List<DBObject> items) : base(op?.User)
        {
            HostName = hostName;
            ClientId = clientId;
            Operator = op;
            Items = items;
        }
        
        public string HostName { get; set; }

        public Guid ClientId { get; set; }
        
        public List<DBObject> Items { get; set; }
        
        /// <summary>
        /// Null when Items is null or empty; otherwise the first element.
        /// </summary>
        public DBObject Item => Items?.FirstOrDefault();

        public static new List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var descriptors = new List<PropertyDescriptor>();
            descriptors.Add(new DynamicPropertyDescriptor(nameof(HostName), typeof(string), new Attribute[] { new IRDisplayNameAttribute("Host Name") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("Operator", typeof(Operator), new Attribute[] { new IRDisplayNameAttribute("Operator") }, false));
            // This line and the next both bind to Item, once typed as IntegritiObject and once as
            // Entity, each with its own display name.
            descriptors.Add(new DynamicPropertyDescriptor(nameof(Item), typeof(IntegritiObject), new Attribute[] { new IRDisplayNameAttribute("Associated Integriti Object") }, false));
            descriptors.Add(new DynamicPropertyDescriptor(nameof(Item), typeof(Entity), new Attribute[] { new IRDisplayNameAttribute("Associated Entity") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("LocalDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("UtcDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("UTC Date Time") }, false));
            return descriptors;
        }

        public override List<AbstractIntegritiObject> ExtractAssociatedEntities()
        {
            // Only items that are AbstractIntegritiObject survive the filter.
            return Items.OfType<AbstractIntegritiObject>().ToList();
        }

        public override List<DBObject> ExtractAssociatedItems()
        {
            // Returns the list stored in Items itself, not a copy, so changes by the caller show
            // up in the context.
            return Items;
        }
        
        public override Guid ExtractClientId()
        {
            return ClientId;
        }
    }
}
