/*
 * Extends the triggered alert context with the custom item instance whose change raised the alert,
 * and exposes that instance as the context object. Its descriptor list puts the custom item first,
 * followed by the alert, operator, user and time fields, and AlertTriggeredContext merges this
 * list into its combined one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Alert Context")]
    public class AlertTriggeredByCustomItemChangedContext : AlertTriggeredContext
    {
        public CustomItemInstance CustomItem { get; set; }
        /// <summary>
        /// Returns whatever CustomItem holds at the moment, so reassigning CustomItem also changes
        /// Context.
        /// </summary>
        public override object Context => CustomItem;

        /// <summary>
        /// The base constructors set the alert, operator and the alert's user before the custom
        /// item is stored; a null item is not checked.
        /// </summary>
        public AlertTriggeredByCustomItemChangedContext(CustomItemInstance item, Alert.Alert alert, Operator op) : base(alert, op)
        {
            CustomItem = item;
        }

        /// <summary>
        /// Hides the base list rather than overriding it because static members cannot be virtual;
        /// callers get this list only by naming this type.
        /// </summary>
        public new static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var propertyDescriptors = new List<PropertyDescriptor>
            {
                new DynamicPropertyDescriptor(nameof(CustomItem), typeof(CustomItemInstance), new Attribute[] { new IRDisplayNameAttribute("Custom Item") }),
                new DynamicPropertyDescriptor(nameof(Alert), typeof(Alert.Alert), new Attribute[] { new IRDisplayNameAttribute("Alert") }),
                new DynamicPropertyDescriptor(nameof(Operator), typeof(Operator), new Attribute[] { new IRDisplayNameAttribute("Operator") }),
                new DynamicPropertyDescriptor(nameof(User), typeof(User), new Attribute[] { new IRDisplayNameAttribute("User") }),
                new DynamicPropertyDescriptor(nameof(LocalDateTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }),
                new DynamicPropertyDescriptor(nameof(UtcDateTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") })
            };

            return propertyDescriptors;
        }
    }
}
