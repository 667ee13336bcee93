using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Registers an HTTP alias for a device serial. It derives from BaseMessage rather than
    /// SkyDeviceMessage, so it carries no device-scoped fields of its own.
    /// </summary>
    public class SkyRegisterSerialAlias : BaseMessage
    {
        /// <summary>
        /// The serial number that will be aliased.  Base64 output of device's SKY sngement decrypted bytes of the first 6 bytes of the device ID.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// The value of the alias that will be applied to the serial number in URLs used with AllowHTTPViaSerial = true
        /// </summary>
        public string HTTPSerialAlias { get; set; }
        /// <summary>
        /// Whether to allow connections to the device via the HTTP serial alias.  Only works for HTTP Customer Device Connections (no WebSockets).
        /// Set to false to disallow alias usage.
        /// </summary>
        public bool AllowHTTPViaSerial { get; set; }

        public SkyRegisterSerialAlias()
        {

        }

        /// <summary>
        /// Each message type returns a fixed SKY_MESSAGE_TYPE. Two classes must never return the
        /// same value, or the receiver cannot tell them apart.
        /// </summary>
        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_INCEPTION_REGISTER_ALIAS;
        }

    }

    /// <summary>
    /// Links a SkyCommand user to a device. The ISkyRequest generic argument ties this request to
    /// AssociateSkyCommandUserResponse as its reply type.
    /// </summary>
    public class AssociateSkyCommandUserMessage : SkyDeviceMessage, ISkyRequest<AssociateSkyCommandUserResponse>
    {
        /// <summary>
        /// The name of the SkyCommand user being associated with the device.
        /// </summary>
        public string SkyCommandUsername { get; set; }

        /// <summary>
        /// The authentication token supplied by Integriti.  To support legacy behaviour, the token supplied is only checking that it is not null or blank but doesn't check the content.
        /// </summary>
        public string Token { get; set; }

        //extremely unlikely to make sense to use username as an auth key, but it's here as a place holder if something comes along in future
        public string UserName { get; set; }

        public AssociateSkyCommandUserMessage()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_ASSOCIATE_SKYUSER;
        }
    }

    public class AssociateSkyCommandUserResponse : SkyDeviceResponse, ISkyResponse
    {
        /// <summary>
        /// Identifier of the linked SkyCommand user, for the caller to keep. SendPushNotification
        /// later uses this kind of ID to address a user.
        /// </summary>
        public Guid SkyCommandUserID { get; set; }

        public AssociateSkyCommandUserResponse()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_ASSOCIATE_SKYUSER_RESPONSE;
        }
    }

    /// <summary>
    /// Describes one file as the reply to RequestFileInfoMessage. Family, FileType and ResourceName
    /// echo the key fields of the request.
    /// </summary>
    public class FileInfoMessage : SkyDeviceResponse
    {
        public ProductFamily Family { get; set; }
        public FileTypes FileType { get; set; }
        public string ResourceName { get; set; }
        /// <summary>
        /// Version goes through a custom converter, so the wire format of FileVersion depends on
        /// NetCoreVersionJsonConverter and not on the default Version serialization.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(NetCoreVersionJsonConverter))]
        public Version FileVersion { get; set; }

        /// <summary>
        /// An int size caps a described file at int.MaxValue bytes, about 2 GB.
        /// </summary>
        public int SizeBytes { get; set; }
        public DateTime LastModifiedUTC { get; set; }

        public FileInfoMessage()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_FILE_INFO;
        }
    }

    public class RequestFileInfoMessage : SkyDeviceMessage
    {
        public ProductFamily Family { get; set; }
        public FileTypes FileType { get; set; }
        public string ResourceName { get; set; }

        public RequestFileInfoMessage()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_FILE_INFO_REQUEST;
        }
    }

    /// <summary>
    /// Starts a chunked file pull. Each chunk comes back as a RequestFileResponse, with at most
    /// ChunkSizeBytes of data per reply.
    /// </summary>
    public class RequestFileMessage : SkyDeviceMessage
    {
        /// <summary>
        /// the product the file is requested to be associated with
        /// </summary>
        public ProductFamily Family { get; set; }
        /// <summary>
        /// the file type being requested
        /// </summary>
        public FileTypes FileType { get; set; }
        /// <summary>
        /// Size of the data to be returned in the reply in bytes
        /// </summary>
        public int ChunkSizeBytes { get; set; }
        /// <summary>
        /// The resource relative URL of the pull field.
        /// </summary>
        public string ResourceName { get; set; }

        public RequestFileMessage()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_REQUEST_FILE;
        }
    }

    /// <summary>
    /// Carries no fields, so the message type alone signals that the device's pending file request
    /// should stop.
    /// </summary>
    public class CancelFleRequestMessage : SkyDeviceMessage
    {
        public CancelFleRequestMessage()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_CANCEL_FILE_REQUEST;
        }
    }

    /// <summary>
    /// One chunk of a file pull. Data holds the chunk, which belongs at OffsetBytes in the whole
    /// file. For example, with TotalBytes 10000 and 4096-byte chunks, the offsets are 0, 4096 and
    /// 8192, and the last chunk holds 1808 bytes.
    /// </summary>
    public class RequestFileResponse : SkyDeviceResponse
    {
        /// <summary>
        /// File contents, for this request
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// Current offset of file data in transmission
        /// </summary>
        public int OffsetBytes { get; set; }
        /// <summary>
        /// Total size of file
        /// </summary>
        public int TotalBytes { get; set; }
        /// <summary>
        /// File reassembled based on data feedback, based on OffsetBytes and TotalBytes
        /// </summary>
        public bool Completed { get; set; }

        public RequestFileResponse()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_REQUEST_FILE_RESPONSE;
        }
    }
}
