/*
 * Builds and queues the host-contact message for a visit, validates custom field values against
 * their field type, and records door entries in the shared endVisitSessions dictionary.
 * MapMessageType feeds QueueVisitorMessage, which goes from handler type to message type, then to
 * the custom field editor types to match, then to one visitor destination per matching field
 * definition. It ends in a serialized task action that runs asynchronously with the visit and
 * cachedOperator as context.
 */
#region Using Directives

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Contexts;
#endregion

namespace Singletons
{
    public partial class VisitorService
    {
        /// <summary>
        /// Both text-message handler kinds map to SMS, and any handler not listed gives None, which
        /// QueueVisitorMessage then handles through its default editor set.
        /// </summary>
        private CommunicationMessageType MapMessageType(CommunicationHandlerType communicationHandlerType)
        {
            switch (communicationHandlerType)
            {
                case CommunicationHandlerType.EmailServiceSettings:
                    return CommunicationMessageType.Email;
                case CommunicationHandlerType.TextMessageServiceSettings:
                    return CommunicationMessageType.SMS;
                case CommunicationHandlerType.MessageMediaTextMessageServiceSettings:
                    return CommunicationMessageType.SMS;
                case CommunicationHandlerType.PagerMessageService:
                    return CommunicationMessageType.Pager;
                default:
                    return CommunicationMessageType.None;

            }
        }

        private void QueueVisitorMessage(VisitorManagerVisit visit)
        {
            CommunicationService service = visit.AssociatedVisitConfiguration.ContactHostCommunicationService;
            CommunicationMessageType messageType = MapMessageType(service.HandlerType);
            // The email-only properties below are set only when the instance created for the
            // mapped type is an EmailCommunicationMessage.
            CommunicationMessage newMessage = CommunicationMessage.CreateInstance(messageType);
            newMessage.Content = visit.AssociatedVisitConfiguration.ContactHostMessage;
            newMessage.SenderToUse = service;

            // Get email specifics
            if (newMessage is EmailCommunicationMessage email)
            {
                email.Subject = visit.AssociatedVisitConfiguration.ContactHostSubject;
                email.IsBodyHtml = visit.AssociatedVisitConfiguration.ContactHostHtml;
            }

            // Select the custom field editor types depending on message type
            List<CustomFieldEditorType> editorTypes = new List<CustomFieldEditorType>();
            List<MessageDestination> destinations = new List<MessageDestination>();
            // The editor types decide which user custom fields count as addresses for the visitor.
            // For example, None (an unmapped handler) matches telephone, email and text fields
            // together.
            switch (messageType)
            {
                case CommunicationMessageType.SMS:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.TelephoneNumber }; // 12 - PhoneNumber
                    break;
                case CommunicationMessageType.Pager:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.Notes, CustomFieldEditorType.Text }; // 13 - Message, 0 - String
                    break;
                case CommunicationMessageType.PushNotification:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.TelephoneNumber, CustomFieldEditorType.Text }; // 12 - PhoneNumber, 0 - String
                    break;
                case CommunicationMessageType.Email:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.EmailAddress }; // 13 - Message
                    break;
                default:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.TelephoneNumber, CustomFieldEditorType.EmailAddress, CustomFieldEditorType.Text }; // 12 - PhoneNumber, 13 - Message, 0 - String
                    break;
            }


            // Build a destination for each matching custom field
            ISession session = Connection.GetSession();
            // The query is deferred and runs only when the foreach enumerates it, so the session
            // has to stay open until the loop ends.
            var userCustomFields = session.CreateLinqQuery<CustomFieldDefinition>().Where(d => editorTypes.Contains(d.FieldType));
            foreach (CustomFieldDefinition userCustomField in userCustomFields)
            {
                // Each matching definition yields one destination aimed at the visitor. If nothing
                // matches, the list stays empty and the task is still queued.
                destinations.Add(new UserMessageDestination(visit.Visitor)
                {
                    CustomFieldID = userCustomField.ID
                });
            }
            session.Dispose();


            var scheduledTask = new SendCommunicationMessageTaskAction();
            scheduledTask.Message = newMessage;
            scheduledTask.Destinations = destinations;
            scheduledTask.SenderID = service.ID;
            // The action is serialized as its TaskAction base type and handed off for asynchronous
            // execution, so this method returns without waiting for the send.
            TaskAction.ExecuteSerializedActionAsync(SerializeHelper.SerializeItem<TaskAction>(scheduledTask), new VisitorManagementContext { Visit = visit, Operator = cachedOperator });
        }

        /// <summary>
        /// Returns nothing on success and throws ArgumentException when the value is unusable for
        /// the field. A null value, or one whose text is empty, is rejected before any conversion.
        /// For example, "12a" on an Integer field fails in ChangeType and is rethrown with the
        /// field's name and type.
        /// </summary>
        private void ConvertCustomFieldValue(object value, CustomFieldDefinition definition)
        {
            if (string.IsNullOrEmpty(value?.ToString()))
            {
                throw new ArgumentException(string.Format("Invalid value for custom field {0} of type {1}.", definition.Name, definition.FieldType));
            }

            try
            {
                Type targetType;
                switch (definition.FieldType)
                {
                    case CustomFieldEditorType.Text:
                    case CustomFieldEditorType.IndexedText:
                        targetType = typeof(string);
                        break;
                    case CustomFieldEditorType.Integer:
                        targetType = typeof(int);
                        break;
                    case CustomFieldEditorType.Decimal:
                        targetType = typeof(decimal);
                        break;
                    case CustomFieldEditorType.TelephoneNumber:
                        targetType = typeof(string);
                        break;
                    case CustomFieldEditorType.Notes:
                        targetType = typeof(string);
                        break;
                    case CustomFieldEditorType.UniqueIdentifier:
                        targetType = typeof(Guid);
                        break;
                    // This throw happens inside the try, so the catch below replaces its message
                    // with the generic invalid-value text.
                    default:
                        throw new ArgumentException("Unsupported custom field type.");
                }
                object convertedValue = Convert.ChangeType(value, targetType);
            }
            catch (Exception)
            {
                throw new ArgumentException(string.Format("Invalid value for custom field {0} of type {1}.", definition.Name, definition.FieldType));
            }
        }

        /// <summary>
        /// Assigning through the indexer overwrites any earlier entry for the same door, so each
        /// door keeps a single configuration. Direction stays at its default.
        /// </summary>
        private void RegisterDoorEntry(long doorId, Guid configurationId)
        {
            Dictionary<string, DoorEntry> doorEntries = endVisitSessions;
            // The door id is turned into a string because endVisitSessions is keyed by string.
            string key = doorId.ToString();
            DoorEntry entry = new DoorEntry();
            entry.ConfigurationId = configurationId;
            entry.DoorId = doorId;
            entry.AutoCheckout = true;
            doorEntries[key] = entry;
        }

        private void IsDoorRegistered(long doorId, Guid configurationId)
        {
            // Uses the same string form of the door id as the key written by RegisterDoorEntry.
            bool registered = endVisitSessions.ContainsKey(doorId.ToString());
        }

        /// <summary>
        /// DoorEntry is the value type stored in endVisitSessions, one per registered door.
        /// </summary>
        public class DoorEntry
        {
            public Guid ConfigurationId { get; set; }

            public long DoorId { get; set; }

            public IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.DoorDirection Direction { get; set; }

            public bool AutoCheckout { get; set; }
        }
    }
}
