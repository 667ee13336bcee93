//------------------------------------------------------------------------------------------------ 
using System; 
using System.Collections.Generic; 
using System.Linq; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq; 
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex;
 
//------------------------------------------------------------------------------------------------  
namespace Singletons {  
//------------------------------------------------------------------------------------------------ 
 
public class NotificationException : Exception {
   /// <summary>
   /// Passes the text to the base Exception, so it is read back through Message; no inner exception
   /// is kept.
   /// </summary>
   public NotificationException(string message) : base(message)
   { }  
}

//------------------------------------------------------------------------------------------------ 
public class MessageEnvelope {
    
    /// <summary>
    /// The parameterless constructor lets Json.NET's ToObject create the envelope and then fill its
    /// settable properties from the JSON keys.
    /// </summary>
    public MessageEnvelope()
    {}
 
    public DateTime Created { get; set; }
    // Define a UInt64 property named DeliveryTag.
    public UInt64 DeliveryTag { get; set; }
    public Guid EventId{get; set;}
    /// <summary>
    /// Nullable, so a message with no expiry deserializes to null rather than DateTime.MinValue.
    /// </summary>
    public DateTime? ExpireDateTime{get; set;}
    public string TypeName{get; set;}
    public string RoutingKey{get; set;}
    /// <summary>
    /// The nested object holding the event details; it stays null when the JSON has no matching
    /// property.
    /// </summary>
    public EventValues Values{get; set;}     
}

//------------------------------------------------------------------------------------------------ 
public class EventValues {
    public EventValues()
    {} 
    public string Action{ get; set; }
    public string AssignedEntityType{ get; set; }
    public string AssignedUid{ get; set; }
    public string EntityType{ get; set; }
    public string UID{ get; set; } 
    public string Version{ get; set; }

    /// <summary>
    /// Nullable like ExpireDateTime, so a missing access time comes through as null.
    /// </summary>
    public DateTime? AccessDateTime {get; set;}
    public string PersonId {get; set;}
    /// <summary>
    /// The raw integer from the JSON; PushEventType reads this same number as an enum.
    /// </summary>
    public int EventType {get; set;}
    public string RegistrationUnitName {get; set;}

    /// <summary>
    /// Left out of serialization because it is computed from EventType. The cast does no range
    /// check, so a number with no named member still yields an enum value.
    /// </summary>
    [JsonIgnore]
    public EPushEventType PushEventType => (EPushEventType) EventType;
}

//------------------------------------------------------------------------------------------------  
public static class EventValuesExtensions {
    /// <summary>
    /// Gets whether the notification is an access granted event.
    /// </summary> 
    public static bool IsAccessGranted(this EventValues mqNotification) {
        // A null Action counts as no match instead of letting Equals be called on null.
        if (mqNotification.Action == null)
        {
            return false;
        }
        // Compares against a resource string chosen by number, ignoring case under the invariant
        // culture, so differences in casing within the message still match.
        return mqNotification.Action.Equals(ResourceStrings.FromMilliseconds(173183), System.StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Gets whether the notification is an access denied event.
    /// </summary> 
    public static bool IsAccessDenied(this EventValues mqNotification) {
        if (mqNotification.Action == null)
        {
            return false;
        }
        return mqNotification.Action.Equals(ResourceStrings.FromMilliseconds(173196), System.StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Gets whether the notification is an alarm, door or zone event.
    /// </summary> 
    public static bool IsAccessEvent(this EventValues mqNotification) {
        // Combines only the alarm, door and zone checks, not card or granted/denied. Each of those
        // checks handles a null Action itself, so this returns false when Action is null.
        return mqNotification.IsAlarmEvent() || mqNotification.IsDoorEvent() || mqNotification.IsZoneEvent();
    }

    /// <summary>
    /// Gets whether the notification is a card event.
    /// </summary> 
    public static bool IsCardEvent(this EventValues mqNotification) {
        if (mqNotification.Action == null)
        {
            return false;
        }

        // Either of two different action strings counts as a card event.
        return (mqNotification.Action.Equals(ResourceStrings.FromMilliseconds(170155), System.StringComparison.InvariantCultureIgnoreCase)
            || mqNotification.Action.Equals(ResourceStrings.FromMilliseconds(170128), System.StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Gets whether the notification is a door event.
    /// </summary> 
    public static bool IsDoorEvent(this EventValues mqNotification) {
        if (mqNotification.Action == null)
        {
            return false;
        }

        // Same null guard and case-insensitive comparison as the other checks, with a different
        // resource string.
        return (mqNotification.Action.Equals(ResourceStrings.FromMilliseconds(173207), System.StringComparison.InvariantCultureIgnoreCase));
    }
  
    /// <summary>
    /// Gets whether the notification is a zone event.
    /// </summary> 
    public static bool IsZoneEvent(this EventValues mqNotification) {
        if (mqNotification.Action == null)
        {
            return false;
        }
        return mqNotification.Action.Equals(ResourceStrings.FromMilliseconds(173220), System.StringComparison.InvariantCultureIgnoreCase);
    }
   
    /// <summary>
    /// Gets whether the notification is an alarm event.
    /// </summary> 
    public static bool IsAlarmEvent(this EventValues mqNotification) {
        if (mqNotification.Action == null)
        {
            return false;
        }

        return (mqNotification.Action.Equals(ResourceStrings.FromMilliseconds(173233), System.StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Gets whether the notification holds one of the known event actions.
    /// </summary> 
    public static bool IsKnownEvent(this EventValues mqNotification) {
        // Holds the same seven action strings the checks above use, with the same case-insensitive
        // comparer. Any action that passes one of those checks is therefore known. The set is
        // built anew on every call.
        var knownActions = new HashSet<string>(new string[] {
            ResourceStrings.FromMilliseconds(173183),
            ResourceStrings.FromMilliseconds(173196),
            ResourceStrings.FromMilliseconds(170155),
            ResourceStrings.FromMilliseconds(170128),
            ResourceStrings.FromMilliseconds(173207),
            ResourceStrings.FromMilliseconds(173220),
            ResourceStrings.FromMilliseconds(173233)
        }, StringComparer.InvariantCultureIgnoreCase);

        return knownActions.Contains(mqNotification.Action);
    }
}

//------------------------------------------------------------------------------------------------  
public class ExceptionEventArgs : EventArgs {
    /// <summary>
    /// Set once by the constructor and read-only afterwards, so a handler cannot replace the
    /// exception carried by the args.
    /// </summary>
    private readonly Exception exception;

    public ExceptionEventArgs(Exception ex) {
        exception = ex;
    }

    public Exception Exception {
        get { return exception; }
    }
} 

//------------------------------------------------------------------------------------------------  
public class MessageEventArgs : EventArgs {
    /// <summary>
    /// Like ExceptionEventArgs, the message is fixed at construction and only exposed through a
    /// getter.
    /// </summary>
    private readonly PushMessage message;

    public MessageEventArgs(PushMessage messageIn) {
        message = messageIn;
    }

    public PushMessage Message {
        get { return message; }
    }
}
 

//------------------------------------------------------------------------------------------------  
/// <summary>
/// Represents all the possible information from a received message.
/// </summary> 
public class PushMessage {
    /// <summary>
    /// The message receieved was a pure string type message.
    /// </summary>
    public bool IsStringOnly { get; set; }
    /// <summary>
    /// The raw string message.
    /// </summary> 
    public string RawMessage { get; set; }
    
    /// <summary>
    /// The expected change notification for integriti.
    /// </summary> 
    public MessageEnvelope ChangeNotification { get; set; }

    /// <summary>
    /// Keeps the JSON text for every token, but builds a change notification only when the token is
    /// an object.
    /// </summary>
    public PushMessage(Newtonsoft.Json.Linq.JToken thisMsg) { 
        // Serializing before the type check means RawMessage is filled for any token. For example,
        // a JSON string token hello is stored as "hello", with its quotes.
        RawMessage = JsonConvert.SerializeObject(thisMsg); 
        // Strings, numbers, arrays and other tokens that are not objects cannot map onto an
        // envelope. They are flagged, and ChangeNotification stays null.
        if (thisMsg.Type != JTokenType.Object)
        {
            this.IsStringOnly = true; 
            return;
        }

        // Json.NET matches object keys to MessageEnvelope property names, ignoring case by
        // default. Keys with no matching property are skipped.
        ChangeNotification = thisMsg.ToObject<MessageEnvelope>();   
    }
}

//------------------------------------------------------------------------------------------------  
} 
//------------------------------------------------------------------------------------------------
