/*
 * Abstract base for alert contexts raised by a specific cause, where each subclass supplies that
 * cause through Context. Its static descriptor list merges the plain alert context fields with
 * those of both subclasses shown.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Alert Context")]
    
    public abstract class AlertTriggeredContext : AlertContext
    {
        /// <summary>
        /// Each subclass returns its own triggering object here, typed only as object.
        /// </summary>
        public abstract object Context { get; }

        public AlertTriggeredContext(Alert.Alert alert, Operator op) : base(alert, op)
        {
        }

        public new static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var descriptors = new List<PropertyDescriptor>();
            descriptors.AddRange(AlertContext.GetPropertyDescriptors());
            // Union keeps first-seen order and drops any descriptor equal to an earlier one, so
            // the result starts with AlertContext's five entries and adds the Review and Custom
            // Item entries; a repeated field appears once only if its descriptors compare equal.
            return descriptors.Union(AlertTriggeredByReviewContext.GetPropertyDescriptors()).Union(AlertTriggeredByCustomItemChangedContext.GetPropertyDescriptors()).ToList();
        }
    }
}
