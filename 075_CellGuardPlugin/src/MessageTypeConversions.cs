using System;
using System.Collections.Generic;
using System.Linq;

namespace CellGuardPlugin
{
    public static class MessageTypeConversions
    {
        private static Dictionary<MessageType, String> _messageDictionary = new Dictionary<MessageType, String>();
        private static Dictionary<String, MessageType> _reverseMessageDictionary = new Dictionary<string, MessageType>();

        /// <summary>
        /// Builds both lookup directions once. A member without the attribute maps to "", so only
        /// one such member is possible before the uniqueness check throws and stops the type from
        /// loading.
        /// </summary>
        static MessageTypeConversions()
        {
            foreach (var messageType in Enum.GetValues(typeof(MessageType)).Cast<MessageType>())
            {
                var messageString = ((MessageStringAttribute)typeof(MessageType)
                                                .GetMember(messageType.ToString())[0]
                                                .GetCustomAttributes(typeof(MessageStringAttribute), false)
                                                .FirstOrDefault())?.MessageString ?? "";

                if(_messageDictionary.ContainsKey(messageType) || _reverseMessageDictionary.ContainsKey(messageString))
                {
                    throw new Exception("Duplicated message attributes. Each message attribute string must be unique.");
                }

                _messageDictionary[messageType] = messageString;
                _reverseMessageDictionary[messageString] = messageType;
            }
        }

        public static string MessageTypeToString(MessageType messageType)
        {
            if(_messageDictionary.TryGetValue(messageType, out var messageString))
            {
                return messageString;
            }

            return "";
        }

        /// <summary>
        /// Any string not in the table, including a mistyped or differently cased one, becomes
        /// Unknown instead of causing an error.
        /// </summary>
        public static MessageType StringToMessageType(string messageString)
        {
            if(_reverseMessageDictionary.TryGetValue(messageString, out var messageType))
            {
                return messageType;
            }

            return MessageType.Unknown;
        }
    }
}
