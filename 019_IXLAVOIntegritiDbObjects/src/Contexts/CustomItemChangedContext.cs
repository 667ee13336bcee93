/*
 * Describes a change to a custom item instance within a scheduled task, extending
 * ScheduledTaskContext with the item. Its descriptor list names the item, the inherited task and
 * the two timestamps. The Extract overrides return the item as the related entity and item and
 * drop nulls. They use the item's dates for playback when an item is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Custom Item Context")]
    public class CustomItemChangedContext : ScheduledTaskContext
    {
        /// <summary>
        /// The task goes to the base, which stores it in Task; the item is kept as given.
        /// </summary>
        public CustomItemChangedContext(CustomItemInstance item, ScheduledTask task) : base(task)
        {
            CustomItem = item;
        }

        public CustomItemInstance CustomItem { get; set; }

        /// <summary>
        /// Hides the base static method with new and builds its own list without calling
        /// ScheduledTaskContext's version, which itself pulls this list in, so the two calls do not
        /// recurse.
        /// </summary>
        public new static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var l = new List<PropertyDescriptor>()
            {
                new DynamicPropertyDescriptor(nameof(CustomItem), typeof(CustomItemInstance),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("Custom Item")
                    }),
                new DynamicPropertyDescriptor(nameof(Task), typeof(ScheduledTask),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("Task")
                    }),
                new DynamicPropertyDescriptor(nameof(LocalDateTime), typeof(DateTimeOffset),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("Local Date Time")
                    }),
                new DynamicPropertyDescriptor(nameof(UtcDateTime), typeof(DateTimeOffset),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("Utc Date Time")
                    })
            };

            return l;
        }


        public override List<AbstractIntegritiObject> ExtractAssociatedEntities()
        {
            var entities = base.ExtractAssociatedEntities();
            entities.Add(CustomItem);

            return entities.Where(c => c != null).ToList();
        }

        public override List<DBObject> ExtractAssociatedItems()
        {
            // A null item yields an empty list rather than a list holding null.
            if (CustomItem == null)
            {
                return new List<DBObject>();
            }

            return new List<DBObject>{ CustomItem };
        }

        public override DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
        {
            if (CustomItem == null)
            {
                return base.ExtractCCTVPlaybackTime(lastModified);
            }

            // With lastModified false the item's CreationDate is returned; with true, its
            // ModifiedDate.
            return lastModified ? CustomItem.ModifiedDate : CustomItem.CreationDate;
        }
    }
}
