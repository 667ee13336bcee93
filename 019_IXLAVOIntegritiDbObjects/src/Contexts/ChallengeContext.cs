/*
 * Packages the data of a door challenge (user, door, direction, challenge definition and message)
 * into a context object derived from ContextBase. GetPropertyDescriptors lists these fields by
 * name, type and display label, including the User and timestamp members inherited from the base.
 * The three Extract overrides hand related objects and a playback time back out. Entities are
 * null-filtered, items are not, and the playback time falls back to the base when there is no
 * definition.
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
    [IRDisplayName("Challenge Context")]
    public class ChallengeContext : ContextBase
    {
        /// <summary>
        /// The user goes to the base constructor; the other four arguments are stored as given,
        /// with no null checks.
        /// </summary>
        public ChallengeContext(User user, Door door, ChallengeDefinition definition, string message, ChallengeDefinition.DoorDirection direction) : base(user)
        {
            Door = door;
            Direction = direction;
            Definition = definition;
            Message = message;
        }

        public ChallengeDefinition Definition { get; set; }

        /// <summary>
        /// Builds a fresh list on every call, so callers may modify it. Each descriptor's name
        /// comes from nameof, which keeps it in step with the property it describes.
        /// </summary>
        public static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var l = new List<PropertyDescriptor>()
            {
                new DynamicPropertyDescriptor(nameof(User), typeof(User),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("User")
                    }),
                new DynamicPropertyDescriptor(nameof(Door), typeof(Door),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("Door")
                    }),
                new DynamicPropertyDescriptor(nameof(Direction), typeof(ChallengeDefinition.DoorDirection),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("Direction")
                    }),
                new DynamicPropertyDescriptor(nameof(Definition), typeof(ChallengeDefinition),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("Definition")
                    }),
                new DynamicPropertyDescriptor(nameof(Message), typeof(string),
                    new Attribute[]
                    {
                        new IRDisplayNameAttribute("Message")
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

        public Door Door { get; set; }

        public ChallengeDefinition.DoorDirection Direction { get; set; }

        public override List<AbstractIntegritiObject> ExtractAssociatedEntities()
        {
            var entities = base.ExtractAssociatedEntities();
            // Door is appended even when null, and the Where below removes it along with any null
            // the base supplied.
            entities.Add(Door);

            return entities.Where(c => c != null).ToList();
        }

        public override List<DBObject> ExtractAssociatedItems()
        {
            // No null filter is applied here, so the result always holds three entries in this
            // order, whatever their values.
            return new List<DBObject> { Definition, User, Door };
        }

        public override DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
        {
            if (Definition == null)
            {
                return base.ExtractCCTVPlaybackTime(lastModified);
            }

            // With lastModified true the definition's ModifiedDate is used, otherwise its
            // CreationDate.
            return lastModified ? Definition.ModifiedDate : Definition.CreationDate;
        }
    }
}
