/*
 * Extends the triggered alert context with the review record that raised the alert, and returns
 * that review as the context object. Its static descriptor list leads with the review and then
 * repeats the alert, operator, user and time fields shared with AlertContext.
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
    
    public class AlertTriggeredByReviewContext : AlertTriggeredContext
    {
        public ReviewJoinEntities Review { get; set; }

        /// <summary>
        /// Reads Review on each access, so replacing Review also replaces what Context returns.
        /// </summary>
        public override object Context => Review;

        /// <summary>
        /// Review is stored without a null check, and the ExtractAssociatedEntities and
        /// ExtractAssociatedItems methods inherited from AlertContext do not include it.
        /// </summary>
        public AlertTriggeredByReviewContext(ReviewJoinEntities review, Alert.Alert alert, Operator op) : base(alert, op)
        {
            Review = review;
        }

        /// <summary>
        /// Kept apart from AlertContext's list; AlertTriggeredContext.GetPropertyDescriptors joins
        /// the two.
        /// </summary>
        public new static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var propertyDescriptors = new List<PropertyDescriptor>
            {
                new DynamicPropertyDescriptor(nameof(Review), typeof(ReviewJoinEntities), new Attribute[] { new IRDisplayNameAttribute("Review") }),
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
