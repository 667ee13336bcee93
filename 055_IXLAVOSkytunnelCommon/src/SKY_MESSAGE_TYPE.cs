namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// Sky messages start at 0 and go up.
    /// </summary>
    public enum SKY_MESSAGE_TYPE : ushort
    {
        /// <summary>
        /// Panel sends this to send an alarm to the collector.
        /// </summary>
        SKY_ALARM,

        /// <summary>
        /// Ack sent by Collector.
        /// </summary>
        SKY_ALARM_ACK,

        /// <summary>
        /// Sent by the collector to check if the panel is still alive.
        /// </summary>
        SKY_POLL,

        /// <summary>
        /// Sent by panel as a response to POLL. It just says "I'm here"
        /// </summary>
        SKY_ALIVE,

        /// <summary>
        /// Acknowledgement that the Push Notifiaction was received, so don't retry any more. This may not necessarily mean that the notification was sent - just that the request was received and a token created.
        /// </summary>
        SKY_PUSH_NOTIFY_ACK,

        /// <summary>
        /// This is sent by the panel to request a new TCP connection with a specific service.
        /// </summary>
        SKY_NEW_CONNECTION_REQUEST,

        /// <summary>
        /// Notification from the Collector that it wants to initialise a full Encrypted crypto link.
        /// </summary>
        SKY_CRYPT_START,

        /// <summary>
        /// The panel now identifies itself. This must be encrypted.
        /// </summary>
        SKY_CRYPT_CHALLENGE,

        /// <summary>
        /// Telling the Panel that we're now ready to receive all standard (now encrypted) messages EG alarms/polling
        /// </summary>
        SKY_CRYPT_CONFIRM,

        /// <summary>
        /// Used to identify the service to the InceptionDevice
        /// </summary>
        SKY_ASSOCIATE_INCEPTION,
        /// <summary>
        /// Value directly follows SKY_ASSOCIATE_INCEPTION. Members have no explicit numbers, so
        /// each value is its position in the list counted from zero. Inserting, removing or
        /// reordering any member changes the number of every later member and breaks peers still
        /// built with the old list.
        /// </summary>
        SKY_ASSOCIATE_INCEPTION_RESPONSE,

        /// <summary>
        /// Sent by the panel to request a list of entities matching the submitted filter.
        /// </summary>
        SKY_REQUEST_ENTITIES,

        /// <summary>
        /// Response from the panel, containing all the entities requested in the filter from the previous message.
        /// </summary>
        SKY_REQUEST_ENTITY_RESPONSE,

        /// <summary>
        /// Sent my the panel to request the current state of entities matching the submitted filter.
        /// </summary>
        SKY_REQUEST_ENTITY_STATE,

        /// <summary>
        /// This is where the panel streams a list of entities with their states. This message will be composed by multiple packets (currently, each packet contains 100 entities). The Sky message only states how many packets.
        /// </summary>
        SKY_STREAM_ENTITY_STATE,

        /// <summary>
        /// Sent by the performer to execute a particular action in the panel
        /// </summary>
        SKY_PERFORM_ACTION,

        /// <summary>
        /// This is the result of peforming an action
        /// </summary>
        SKY_PERFORM_ACTION_RESPONSE,
        /// <summary>
        /// From here to SKY_SEND_PUSH_NOTIFICATION_RESPONSE the members are uncommented, but they
        /// still take consecutive numbers. Their order is part of the wire contract.
        /// </summary>
        SKY_UPDATE_SKYTUNNEL_SETTINGS,
        SKY_FILE_INFO_REQUEST,
        SKY_FILE_INFO,
        SKY_REQUEST_FILE,
        SKY_REQUEST_FILE_RESPONSE,
        SKY_CANCEL_FILE_REQUEST,
        /// <summary>
        /// The reply to a failed alias registration is SERVICE_ALIAS_TAKEN, which is defined much
        /// further down the list.
        /// </summary>
        SKY_INCEPTION_REGISTER_ALIAS,
        /// <summary>
        /// The request and response pairs in this list are placed next to each other, so each
        /// response's number is its request's number plus one.
        /// </summary>
        SKY_SEND_EMAIL,
        SKY_SEND_EMAIL_RESPONSE,
        SKY_SEND_PUSH_NOTIFICATION,
        SKY_SEND_PUSH_NOTIFICATION_RESPONSE,

        /// <summary>
        /// Sent from Skytunnel to a Service asking a service to send an SMS message
        /// </summary>
        SKY_SEND_SMS,

        /// <summary>
        /// Sent from Service to Skytunnel in response to SKY_SEND_SMS, describing the result of the attemtped send.
        /// </summary>
        SKY_SMS_RESPONSE,

        /// <summary>
        /// Sent from a service to Skytunnel to report the current modem status.
        /// </summary>
        GSM_MODEM_INFO,

        /// <summary>
        /// This is a Remote controlled message to tell the intended recipient to add a log message to its logger.
        /// </summary>
        SKY_LOG_MESSAGE,
        /// <summary>
        /// New members must be appended after the last one. Adding one here would renumber
        /// everything that follows, including the heartbeat and instance messages.
        /// </summary>
        SKY_MULTIPATH_STATS_UPDATE,
        /// <summary>
        /// UNKNOWN_TYPE is not at the end of the list. It cannot be used as an upper bound when
        /// range-checking incoming type codes, because valid types follow it.
        /// </summary>
        UNKNOWN_TYPE,
        SKY_ASSOCIATE_SKYUSER,
        SKY_ASSOCIATE_SKYUSER_RESPONSE,
        /// <summary>
        /// The underlying type is ushort, so a received code can be any value from 0 to 65535. Only
        /// the listed positions name members, and the cast does not reject unnamed codes.
        /// </summary>
        SKY_MIP_UPDATE_DEVICE,

        /// <summary>
        /// Sent by a Service Provider to Skytunnel to describe its Dimensions (IE size of the stream)
        /// </summary>
        SKY_SYSTEM_DIMENSIONS,

        /// <summary>
        /// Sent by Skytunnel to a ServiceProvider requesting that it send back all of its devices statuses
        /// </summary>
        SKY_BULK_DEVICE_STATUS_REQUEST,

        /// <summary>
        /// Sent by Skytunnel to a ServiceProvider requesting a particular device status.
        /// </summary>
        SKY_DEVICE_STATUS_REQUEST,

        /// <summary>
        /// Sent by a ServiceProvider to Skytunnel describing what services it has available (DVRs etc)
        /// </summary>
        SERVICE_PROVIDER_SPECIFIES_SERVICES,

        /// <summary>
        /// Sent by Skytunnel to a service saying that it couldn't register the alias that was asked for.
        /// </summary>
        SERVICE_ALIAS_TAKEN,

        /// <summary>
        /// Sent by a user, if it has been more than 5 minutes since its last message of any kind.
        /// </summary>
        SKY_HEARTBEAT,
        /// <summary>
        /// Value directly follows SKY_HEARTBEAT.
        /// </summary>
        SKY_HEARTBEAT_RESPONSE,
        /// <summary>
        /// The matching response is the next member, SKY_CURRENT_INSTANCE_INFO_RESPONSE.
        /// </summary>
        SKY_CURRENT_INSTANCE_INFO_REQUEST,

        /// <summary>
        /// Sent in response to INSTANCE_INFO_REQUEST. It will be specfied in this message if this instance exists and contains or doesn't contain the requested device.
        /// </summary>
        SKY_CURRENT_INSTANCE_INFO_RESPONSE,

        /// <summary>
        /// Sent by the user lobby/portal etc to request all instance statuses know to the panel
        /// </summary>
        SKY_ALL_INSTANCES_INFO_REQUEST,

        /// <summary>
        /// Sent in response to SKY_ALL_INSTANCE_INFO_REQUEST
        /// </summary>
        SKY_ALL_INSTANCES_INFO_RESPONSE,

        /// <summary>
        /// Sent by any Session/Device to request a specific device.
        /// </summary>
        SKY_DEVICE_INSTANCE_REQUEST,

        /// <summary>
        /// Sent in response to SKY_DEVICE_INSTANCE_REQUEST specifying the current instance ID for that device.
        /// </summary>
        SKY_DEVICE_INSTANCE_RESPONSE,

        /// <summary>
        /// This is added to the socket if the socket is from media app
        /// </summary>
        SKY_MA_CLIENT_MESSAGE,

        /// <summary>
        /// This is a message that cames from the install file after it is registered with CBS
        /// </summary>
        SKY_MA_MESSAGE,

        /// <summary>
        /// This response sent from CBS to the install file to tell it that your request was recieved
        /// </summary>
        SKY_MA_MESSAGE_RESPONSE,

        /// <summary>
        /// This is a message sent from the OlyUI to tell SkytunnelCBS that is not literaly a panel but instead is a web forwarder. Will be followed up by a SKY_NEW_CONNECTION_RESPONSE or no further reply if the authorisation request fails.
        /// </summary>
        SKY_WEBFORWARDER_CONNECTION_REQUEST,

        /// <summary>
        /// Sent by CBS directly to the OlyUI in response to a SKY_WEBFORWARDER_CONNECTION_REQUEST is said authorisation succeeds, containing all the information needed for it to know its address and how to connect back to CBS via proxy in the OlyUI. After this is sent the web forwarding module will start.
        /// </summary>
        SKY_WEBFORWARDER_CONNECTION_RESPONSE
    }
}
