/*
 * Base for the context objects passed along with events, holding a user, an operator, a message,
 * email attachments and clock readings. Subclasses add entity properties. Reflection over the
 * runtime type finds every public property whose type is a DBObject, and that same set is used to
 * reload those entities from a session, to test whether any is set, and to attach a persistence
 * context. Virtual Extract methods let subclasses supply linked objects, items, a playback time
 * and a client identifier, with defaults built from User, the current time and Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Context")]
    
    public class ContextBase
    {
        public User User { get; set; }
        public Operator Operator { get; set; }
        public List<EmailAttachment> Attachments { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Both clock properties read the clock on every access, so two reads, or a read followed
        /// by a later playback time, can differ.
        /// </summary>
        public DateTimeOffset LocalDateTime => DateTimeOffset.Now;
        public DateTimeOffset UtcDateTime => DateTimeOffset.UtcNow;

        public bool RefreshEntitiesOnUse { get; set; } = false;

        /// <summary>
        /// Names this context instance in messages about it.
        /// </summary>
        public Guid ID { get; } = Guid.NewGuid();

        /// <summary>
        /// What raised the context, where its creator names it.
        /// </summary>
        public object Source { get; set; }

        /// <summary>
        /// Attachments starts as an empty list so callers can add to it without a null check.
        /// </summary>
        public ContextBase()
        {
            Attachments = new List<EmailAttachment>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so Attachments exists before the user is stored;
        /// a null user is accepted.
        /// </summary>
        public ContextBase(User user) : this()
        {
            User = user;
        }

        /// <summary>
        /// Lists only the fields that every context has; subclasses hide this with their own static
        /// lists.
        /// </summary>
        public static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var propertyDescriptors = new List<PropertyDescriptor>
            {
                new DynamicPropertyDescriptor(nameof(Message), typeof(string), new Attribute[] { new IRDisplayNameAttribute("Message") }),
                new DynamicPropertyDescriptor(nameof(LocalDateTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }),
                new DynamicPropertyDescriptor(nameof(UtcDateTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") })
            };

            return propertyDescriptors;
        }

        /// <summary>
        /// Uses the runtime type, so subclass properties such as AlertContext.Alert are included; a
        /// property qualifies when its declared type is DBObject or derives from it, whatever value
        /// it currently holds.
        /// </summary>
        protected IEnumerable<PropertyInfo> GetMyPropertyDescriptors()
        {
            return GetType().GetProperties().Where(c => typeof(DBObject).IsAssignableFrom(c.PropertyType));
        }

        /// <summary>
        /// Replaces each non-null entity property with the object the session returns for the same
        /// runtime type and identity, and leaves null properties alone. Every matching property
        /// needs a public setter, because PropertyInfo.SetValue throws on a property that has none.
        /// </summary>
        public void ReloadEntitiesFromDB(ISession session)
        {
            var propertyDescriptors = GetMyPropertyDescriptors();

            foreach (var propertyDescriptor in propertyDescriptors)
            {
                var item = propertyDescriptor.GetValue(this) as DBObject;
                if (item != null)
                {
                    propertyDescriptor.SetValue(this, session.GetObject(item.GetType(), item.GetIdentity()));
                }
            }
        }

        /// <summary>
        /// True when the context holds at least one entity, which then can be reloaded from the database.
        /// </summary>
        public bool IsAssignedToDatabase()
        {
            return GetMyPropertyDescriptors().Any(p => p.GetValue(this) != null);
        }

        /// <summary>
        /// Walks the same property set as ReloadEntitiesFromDB and gives each non-null entity the
        /// supplied persistence context, skipping nulls.
        /// </summary>
        public void AttachPersistanceContext(IPersistenceContext context)
        {
            var propertyDescriptors = GetMyPropertyDescriptors();

            foreach (var propertyDescriptor in propertyDescriptors)
            {
                if (propertyDescriptor.GetValue(this) is DBObject item)
                {
                    ORMUtilities.SetPersistenceContext(item, context);
                }
            }
        }

        /// <summary>
        /// The default result is just the user, or an empty list when there is none; a new list is
        /// built on each call, and overrides append to it.
        /// </summary>
        public virtual List<AbstractIntegritiObject> ExtractAssociatedEntities()
        {
            if (User == null)
            {
                return new List<AbstractIntegritiObject>();
            }

            return new List<AbstractIntegritiObject> { User };
        }

        public virtual List<DBObject> ExtractAssociatedItems()
        {
            if (User == null)
            {
                return new List<DBObject>();
            }

            return new List<DBObject> { User };
        }

        /// <summary>
        /// The default playback time is the moment of the call, not the time the context was
        /// created.
        /// </summary>
        public virtual DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
        {
            return LocalDateTime;
        }

        /// <summary>
        /// Guid.Empty stands for no client; AlertContext and WidgetContextBase override this.
        /// </summary>
        public virtual Guid ExtractClientId()
        {
            return Guid.Empty;
        }
    }
}
