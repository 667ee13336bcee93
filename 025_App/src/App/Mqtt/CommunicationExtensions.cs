/*
 * Picks the destination-retriever and message-builder types for a communication service by reading
 * a MessageHandlerAttribute from the settings class that matches the service's handler type. When
 * no attribute applies, it falls back to MessageDestinationRetriever and
 * FormatStringMessageBuilder. The default retriever checks constant, filter and user destinations
 * for the IDs or text they need. For each user, it builds a function that looks up the custom
 * field the destination names and wraps that field's value as the address. The file also declares
 * small permission, audit and state types used elsewhere.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;
using System.Linq;

namespace App.Mqtt
{
    /// <summary>
    /// Only one instance is allowed per class, so a settings class names a single retriever and
    /// builder pair.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
    public class MessageHandlerAttribute : Attribute
    {
        private Type _destinationRetrieverType;
        private Type _messageContentBuilderType;

        /// <summary>
        /// Defaults let a bare [MessageHandler] on a settings class keep the standard retriever and
        /// format-string builder.
        /// </summary>
        public MessageHandlerAttribute()
        {
            this._destinationRetrieverType = typeof(MessageDestinationRetriever);
            this._messageContentBuilderType = typeof(FormatStringMessageBuilder);
        }

        public Type DestinationFieldRetrieverType
        {
            get => 
                this._destinationRetrieverType;
            set
            {
                // IsAssignableFrom is false for a null value, so null is rejected here too; the
                // abstract DestinationRetriever itself passes this check.
                if (!typeof(DestinationRetriever).IsAssignableFrom(value))
                {
                    throw new ArgumentException(string.Format("{0}. Not '{1}'", "DestinationFieldRetrieverType must derive from DestinationRetriever", value));
                }
                this._destinationRetrieverType = value;
            }
        }

        public Type MessageBuilderType
        {
            get => 
                this._messageContentBuilderType;
            set
            {
                // Same guard as the retriever setter: any type not assignable to
                // MessageContentBuilder, or null, throws before the field changes.
                if (!typeof(MessageContentBuilder).IsAssignableFrom(value))
                {
                    throw new ArgumentException(string.Format("{0}. Not '{1}'", "MessageBuilderType must derive from MessageContentBuilder", value));
                }
                this._messageContentBuilderType = value;
            }
        }
    }

    public static class CommunicationServiceExtensions
    {
        /// <summary>
        /// Only the six handler types listed map to a settings class; any other value gets a fresh
        /// default attribute. A mapped class without the attribute also gets defaults through the
        /// ?? fallback, so callers never receive null.
        /// </summary>
        public static MessageHandlerAttribute GetHandlerAttribute(this CommunicationService service)
        {
            Type settingsType;
            switch (service.HandlerType)
            {
                case CommunicationHandlerType.EmailServiceSettings:
                    settingsType = typeof(EmailServiceSettings);
                    break;
                case CommunicationHandlerType.TextMessageServiceSettings:
                    settingsType = typeof(TextMessageServiceSettings);
                    break;
                case CommunicationHandlerType.MessageMediaTextMessageServiceSettings:
                    settingsType = typeof(MessageMediaTextMessageServiceSettings);
                    break;
                case CommunicationHandlerType.PagerMessageService:
                    settingsType = typeof(PagerServiceSettings);
                    break;
                case CommunicationHandlerType.SkyCommandshipApiService:
                    settingsType = typeof(SkycommandshipServiceSettings);
                    break;
                case CommunicationHandlerType.SchindlerPORTIntegrationServiceSettings:
                    settingsType = typeof(SchindlerPORTIntegrationServiceSettings);
                    break;
                default:
                    return new MessageHandlerAttribute();
            }
            return AttributeHelper.GetFirstCustomAttribute<MessageHandlerAttribute>(settingsType, false) ?? new MessageHandlerAttribute();
        }
    }

    public abstract class DestinationRetriever
    {
        public abstract bool HasValidDestination(MessageDestination inputDest);

        public abstract Func<User, MessageDestinationDetails> CreateDetailsFunc(MessageDestination inputDest);

        public abstract Type[] SupportedDestinationTypes { get; }
    }

    public sealed class MessageDestinationRetriever : DestinationRetriever
    {
        /// <summary>
        /// A new array is built on each read, so callers can change the result without affecting
        /// later reads.
        /// </summary>
        public override Type[] SupportedDestinationTypes =>
            new Type[] { typeof(ConstantMessageDestination), typeof(FilterMessageDestination), typeof(UserMessageDestination) };

        /// <summary>
        /// Returns a delegate that captures inputDest; the lookup runs only when the delegate is
        /// invoked for each user. It returns null on failure instead of throwing.
        /// </summary>
        public override Func<User, MessageDestinationDetails> CreateDetailsFunc(MessageDestination inputDest) => 
            delegate (User user) {
                if ((user == null) || (user.CustomFieldValues == null))
                {
                    Log.Write(LogLevel.ERROR, "User was null or custom fields was null while searching for destination address", new object[0]);
                    return null;
                }
                // Takes the first custom field value whose definition ID equals the destination's
                // CustomFieldID; duplicates after it are ignored.
                CustomFieldValue value = user.CustomFieldValues.Where<CustomFieldValue>(delegate (CustomFieldValue cfv) {
                    return cfv.FieldDefinitionID == inputDest.CustomFieldID;
                }).FirstOrDefault<CustomFieldValue>();
                if (value == null)
                {
                    Log.Write(LogLevel.ERROR, string.Format("Custom field with ref {0} not found for {1} ", user.ID, inputDest.CustomFieldID), new object[0]);
                    return null;
                }
                // A non-string field value becomes a null destination through the "as" cast, not
                // an exception.
                return new MessageDestinationDetails(value.Value as string, user, inputDest);
            };

        /// <summary>
        /// The destination is valid when it has what its type requires. A constant destination
        /// needs non-whitespace text; filter and user destinations need both their ID and
        /// CustomFieldID to be non-zero. For example, FilterID 5 with CustomFieldID 0 gives false.
        /// Null or any other destination type also gives false.
        /// </summary>
        public override bool HasValidDestination(MessageDestination inputDest)
        {
            ConstantMessageDestination constantDestination = inputDest as ConstantMessageDestination;
            if (constantDestination != null)
            {
                return !string.IsNullOrWhiteSpace(constantDestination.Destination);
            }
            FilterMessageDestination filterDestination = inputDest as FilterMessageDestination;
            if (filterDestination != null)
            {
                return ((filterDestination.FilterID != 0L) && (filterDestination.CustomFieldID != 0));
            }
            UserMessageDestination userDestination = inputDest as UserMessageDestination;
            if (userDestination == null)
            {
                return false;
            }
            return ((userDestination.UserID != 0L) && (userDestination.CustomFieldID != 0));
        }
    }

    public interface ICrudPermissions
    {
        bool View { get; }

        bool Edit { get; }

        bool Create { get; }

        bool Delete { get; }
    }

    public interface IUserLinkAudit
    {
        DateTime UserLinkAuditTimeStamp { get; set; }

        long UserLinkAuditID { get; set; }
    }

    /// <summary>
    /// Pending is 0, so a default-initialised value reads as Pending.
    /// </summary>
    public enum ConnectionState
    {
        Pending = 0,
        Connected = 1,
        Disconnected = 2
    }

    public enum SwitchState
    {
        Disabled = 0,
        Enabled = 1
    }
}
