/*
 * Describes an alert raised by an integration event. It adds the event's details to the alert and
 * operator held by AlertTriggeredContext. Context returns all three together as a new
 * IntegrationEventContext. GetPropertyDescriptors builds a list of named, display-labelled
 * properties of this type for code that works through TypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.Util.CompactSerializer;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.Integration.Common.DTO
{
    [IRDisplayName("Integration Alert Context")]
    public class AlertTriggeredByIntegrationEventContext : AlertTriggeredContext
    {
        /// <summary>
        /// Backs EventDetails and is set by the constructor or the public setter, with no null
        /// check in either.
        /// </summary>
        IntegrationEventDetails m_eventDetails;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertTriggeredByIntegrationEventContext" /> class.
        /// </summary>
        public AlertTriggeredByIntegrationEventContext(IntegrationEventDetails eventDetails, Alert alert, Operator op)
            : base(alert, op)
        {
            // A null eventDetails is stored as given and is then passed on unchanged by Context.
            this.EventDetails = eventDetails;
        }

        public IntegrationEventDetails EventDetails
        {
            get { return m_eventDetails; }
            set { m_eventDetails = value; }
        }

        public override object Context
        {
            get
            {
                // A new IntegrationEventContext is built on every read, so it reflects the current
                // EventDetails, Alert and Operator, and two reads return different objects.
                return new IntegrationEventContext(EventDetails, Alert, Operator);
            }
        }
        /// <summary>
        /// Gets the property descriptors.
        /// </summary>
        /// <returns></returns>
        public static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
            // Each descriptor names a property by string and gives its type and display label, so
            // renaming a property means updating the matching string here.
            properties.Add(TypeDescriptor.CreateProperty(typeof(AlertTriggeredByIntegrationEventContext), "EventDetails", typeof(IntegrationEventDetails), new System.Attribute[] { new IRDisplayNameAttribute("Event Details") }));
            properties.Add(TypeDescriptor.CreateProperty(typeof(AlertTriggeredByIntegrationEventContext), "Alert", typeof(Alert), new System.Attribute[] { new IRDisplayNameAttribute("Alert") }));
            properties.Add(TypeDescriptor.CreateProperty(typeof(AlertTriggeredByIntegrationEventContext), "Operator", typeof(Operator), new System.Attribute[] { new IRDisplayNameAttribute("Operator") }));
            properties.Add(TypeDescriptor.CreateProperty(typeof(AlertTriggeredByIntegrationEventContext), "User", typeof(User), new System.Attribute[] { new IRDisplayNameAttribute("User") }));
            // The label differs from the property name here: LastUpdateDate is shown to users as
            // the alert activation time.
            properties.Add(TypeDescriptor.CreateProperty(typeof(AlertTriggeredByIntegrationEventContext), "LastUpdateDate", typeof(DateTimeOffset), new System.Attribute[] { new IRDisplayNameAttribute("Alert Activation Time") }));
            properties.Add(TypeDescriptor.CreateProperty(typeof(AlertTriggeredByIntegrationEventContext), "TimeSinceActivation", typeof(DateTimeOffset), new System.Attribute[] { new IRDisplayNameAttribute("Time Since Alert Activation") }));
            // A new list is built on each call, so a caller can change the returned list without
            // affecting other callers.
            return properties;
        }
    }
}
