#region Using Directives

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Singletons
{
    public partial class VisitorService
    {
        private CommunicationMessageType MapMessageType(CommunicationHandlerType communicationHandlerType)
        {
            switch (communicationHandlerType)
            {
                case CommunicationHandlerType.Smtp:
                    return CommunicationMessageType.Email;
                case CommunicationHandlerType.Twillio:
                    return CommunicationMessageType.SMS;
                case CommunicationHandlerType.MessageMedia:
                    return CommunicationMessageType.MessageMedia;
                case CommunicationHandlerType.Push:
                    return CommunicationMessageType.Push;
                default:
                    return CommunicationMessageType.NotSpecified;

            }
        }

        private void QueueVisitorMessage(VisitorManagerVisit visit)
        {
            CommunicationMessageType messageType = MapMessageType(visit.CommunicationHandler.CommunicationHandlerType);
            CommunicationMessage newMessage = new CommunicationMessageFactory().Build(messageType);
            newMessage.USERInternalObjectIdentity = visit.USERInternalObjectIdentity;
            newMessage.CommunicationHandlerScriptingName = visit.CommunicationHandler.ScriptingName;

            // Get email specifics
            if (newMessage is EmailCommunicationMessage email)
            {
                email.EmailAddress = visit.Visitor.EmailAddress;
                email.UserDisplayName = visit.Visitor.DisplayName;
            }

            // Select the custom field editor types depending on message type
            List<CustomFieldEditorType> editorTypes = new List<CustomFieldEditorType>();
            List<MessageDestination> destinations = new List<MessageDestination>();
            switch (messageType)
            {
                case CommunicationMessageType.SMS:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.PhoneNumber }; // 12 - PhoneNumber
                    break;
                case CommunicationMessageType.Push:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.Message, CustomFieldEditorType.String }; // 13 - Message, 0 - String
                    break;
                case CommunicationMessageType.MessageMedia:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.PhoneNumber, CustomFieldEditorType.String }; // 12 - PhoneNumber, 0 - String
                    break;
                case CommunicationMessageType.Email:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.Message }; // 13 - Message
                    break;
                default:
                    editorTypes = new List<CustomFieldEditorType> { CustomFieldEditorType.PhoneNumber, CustomFieldEditorType.Message, CustomFieldEditorType.String }; // 12 - PhoneNumber, 13 - Message, 0 - String
                    break;
            }


            // Build a destination for each matching custom field
            ISession session = Connection.Open();
            var userCustomFields = session.CreateLinqQuery<CustomFieldDefinition>().Where(d => editorTypes.Contains(d.FieldType));
            foreach (CustomFieldDefinition userCustomField in userCustomFields)
            {
                destinations.Add(new UserMessageDestination
                {
                    Recipient = visit.Visitor,
                    RecipientId = visit.Visitor.Id,
                    IsOperator = false,
                    CustomFieldId = userCustomField.Id
                });
            }
            session.Dispose();


            var scheduledTask = new SendCommunicationMessageTaskAction();
            scheduledTask.Message = newMessage;
            scheduledTask.CustomMessageFields = destinations;
            IServerMessaging messaging = CommonReference.GetIServerMessagingClient(visit.OwnerInternalObjectIdentity, cachedOperator);
            messaging.UpdateNewTaskToSchedule(SerializeHelper.SerializeItem<TaskAction>(scheduledTask));
        }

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
                    case CustomFieldEditorType.String:
                    case CustomFieldEditorType.Text:
                        targetType = typeof(string);
                        break;
                    case CustomFieldEditorType.Integer:
                        targetType = typeof(int);
                        break;
                    case CustomFieldEditorType.Decimal:
                        targetType = typeof(decimal);
                        break;
                    case CustomFieldEditorType.PhoneNumber:
                        targetType = typeof(string);
                        break;
                    case CustomFieldEditorType.Message:
                        targetType = typeof(string);
                        break;
                    case CustomFieldEditorType.Guid:
                        targetType = typeof(Guid);
                        break;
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

        private void RegisterDoorEntry(long doorId, Guid configurationId)
        {
            Dictionary<string, DoorEntry> doorEntries = endVisitSessions;
            string key = doorId.ToString();
            DoorEntry entry = new DoorEntry();
            entry.ConfigurationId = configurationId;
            entry.DoorId = doorId;
            entry.AutoCheckout = true;
            doorEntries[key] = entry;
        }

        private void IsDoorRegistered(long doorId, Guid configurationId)
        {
            bool registered = endVisitSessions.ContainsKey(doorId.ToString());
        }

        public class DoorEntry
        {
            public Guid ConfigurationId { get; set; }

            public long DoorId { get; set; }

            public IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.DoorDirection Direction { get; set; }

            public bool AutoCheckout { get; set; }
        }
    }
}
