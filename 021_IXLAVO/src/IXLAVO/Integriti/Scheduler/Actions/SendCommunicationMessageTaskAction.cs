/*
 * Sends a configured communication message to a set of destinations as one scheduled task step,
 * using a single database session and transaction. Execute loads the sending communication
 * service, creates the destination retriever and content builder named by that service's handler
 * attribute, and can add the context's user as an extra destination. It then expands each
 * destination into concrete delivery details. SendMessage filters each detail, builds and saves
 * the message, and records an alert response when the run comes from an alert. Either every save
 * in the run is committed or, on any exception, all are rolled back and the step reports failure.
 */
namespace IXLAVO.Integriti.Scheduler.Actions
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    using IXLAVO.Integriti.Common.Qualification;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.Integriti.Scheduler;
    using IXLAVO.Integriti.Scheduler.Actions;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using IXLAVO.UI;
    using IXLAVO.Util;
    using System.Linq;
    using Scheduling;
    using App.Mqtt;

    /// <summary>
    /// The IXLAVO.Integriti.Scheduler.Actions.SendCommunicationMessageTaskAction class represents the Communication
    /// Message Task
    /// Communication message action used to send communication message to a destination.
    /// \ingroup schedulerTasks
    /// </summary>
    /// <remarks>
    /// <para>
    /// <para>Communication message types: <see cref="IXLAVO.Integriti.DbObjects.CommunicationMessageType"/> enumeration.
    /// Communication Message destinations are defined within the object's Destinations property.</para>
    /// </para>
    /// </remarks>
    public class SendCommunicationMessageTaskAction : TaskAction
    {
        /// <summary>
        /// Stored sender id; Execute always loads the sender from this field, even when Message
        /// already carries a sender.
        /// </summary>
        private System.Guid m_senderId;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SendCommunicationMessageTaskAction()
        {
            this.Destinations = new System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.MessageDestination>();
        }
        /// <summary>
        /// List of destinations which will receive the communication message
        /// </summary>
        public System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.MessageDestination> Destinations { get; set; }

        /// <summary>
        /// The communication message to send
        /// </summary>
        public IXLAVO.Integriti.DbObjects.CommunicationMessage Message { get; set; }

        /// <summary>
        /// When true and the run's context has a user, that user becomes an extra destination for
        /// this run.
        /// </summary>
        public bool UseContextUser { get; set; }

        /// <summary>
        /// Custom field id set on the user destination added through UseContextUser.
        /// </summary>
        public int ContextCustomFieldID { get; set; }

        /// <summary>
        /// The id of the communication service which the message is being sent from
        /// </summary>
        [ReferenceProperty(ReferenceType.CommunicationService)]
        public System.Guid SenderID
        {
            get
            {
                // The getter prefers the sender already attached to Message, so if the setter
                // stores A while Message.SenderToUse has id B, the getter returns B, yet Execute
                // still loads by A.
                if (this.Message != null && this.Message.SenderToUse != null)
                    return this.Message.SenderToUse.ID;
                return this.m_senderId;
            }
            set
            {
                this.m_senderId = value;
            }
        }

        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.SendCommunicationMessage;
            }
        }

        public override bool Execute(IXLAVO.Integriti.DbObjects.Contexts.ContextBase context)
        {
            using (var session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
            {
                using (var t = session.BeginTransaction())
                {
                    try
                    {
                        this.Message.SenderToUse = session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(this.m_senderId);
                        // The sender's handler attribute supplies both types, and each is created
                        // through its parameterless constructor; a failed creation or cast is
                        // caught below, which rolls back and returns false.
                        MessageHandlerAttribute target = this.Message.SenderToUse.GetHandlerAttribute();
                        var destinationRetriever = (DestinationRetriever)System.Activator.CreateInstance(target.DestinationFieldRetrieverType);
                        var msgBuilder = (MessageContentBuilder)System.Activator.CreateInstance(target.MessageBuilderType);
                        var destinations = this.Destinations.ToList();
                        if (this.UseContextUser)
                        {
                            if (context != null)
                            {
                                if (context.User != null)
                                {
                                    var userDestination = new IXLAVO.Integriti.DbObjects.UserMessageDestination(context.User);
                                    userDestination.CustomFieldID = this.ContextCustomFieldID;
                                    // The user destination is added for this run only; the
                                    // configured Destinations stay as they are.
                                    destinations.Add(userDestination);
                                }
                            }
                        }
                        // Read once from the database clock, so every destination is checked
                        // against the same instant.
                        var dbUtcTime = session.GetDatabaseUTCNow();
                        // Each destination may expand to zero or more delivery details; the
                        // retriever builds the lookup function for that destination, and the
                        // function runs against this session.
                        foreach (var destination in destinations.SelectMany(d => d.GetDestinationDetails(destinationRetriever.CreateDetailsFunc(d))(session)))
                        {
                            this.SendMessage(session, destination, dbUtcTime, context, msgBuilder);
                        }
                        // Committed only after every destination is handled, so an exception in
                        // any send discards all messages and alert responses saved earlier in the
                        // run.
                        t.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Error, ex, StringResourceReader.ReadString(10733));
                        t.Rollback();
                        return false;
                    }
                }
            }
        }

        private void SendMessage(ISession session, IXLAVO.Integriti.DbObjects.MessageDestinationDetails destination, System.DateTime dbUtcTime, IXLAVO.Integriti.DbObjects.Contexts.ContextBase context, MessageContentBuilder msgBuilder)
        {
            // Details with no address are skipped without error.
            if (string.IsNullOrEmpty(destination.Destination))
                return;
            // The message goes out only when IsInactiveAt returns true for the destination's When
            // setting at database time, with InvertQualifier passed through.
            if (!IXLAVO.Integriti.Common.Qualification.EntityQualifier.IsInactiveAt(destination.Configuration.When, dbUtcTime, destination.Configuration.InvertQualifier))
                return;
            if (!msgBuilder.CanBuild(this.Message, context))
                return;
            var message = msgBuilder.Build(destination, this.Message, context);
            // Saved to the session only; it persists when Execute commits.
            session.Save(message);
            var context_alert = context as IXLAVO.Integriti.DbObjects.Contexts.AlertContext;
            if (context_alert != null)
            {
                // The reason names the message type and the associated user's name, or the raw
                // destination when no user is associated.
                var reason = string.Format(StringResourceReader.ReadString(10824), new object[] { this.Message.MessageType, destination.AssociatedUser?.Name ?? destination.Destination });
                this.AddAlertResponse(session, context_alert.Alert.ID, reason, IXLAVO.Integriti.DbObjects.Alert.AlertResponse.ResponseType.MessageSent);
            }
        }

        public override string ActionTypeName()
        {
            return ActionTypeNameFormatter.Format(StringResourceReader.ReadString(10871));
        }

        public override string ToString()
        {
            var baseStr = StringResourceReader.ReadString(10871);
            // The type suffix is added only when a message exists and its type is not the zero
            // value.
            var messageStr = (this.Message != null && this.Message.MessageType != 0 ? string.Concat(StringResourceReader.ReadString(10924), this.Message.MessageType.ToString()) : "");
            return string.Concat(baseStr, messageStr);
        }
    }
}
