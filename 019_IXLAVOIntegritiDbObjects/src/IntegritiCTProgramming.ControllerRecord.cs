// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class IntegritiCTProgramming
    {
        public const string ENCRYPTION_KEY = nameof(InternalModem);

        public const string EMODEM_ENCRYPTION_KEY = nameof(ExternalModem);

        public const string SERVER_ADDRESS_1 = nameof(IPAddress);

        public const string SERVER_PORT_1 = nameof(Port);

        public const string SERVER_ADDRESS_2 = nameof(IPAddressAlt1);

        public const string SERVER_PORT_2 = nameof(PortAlt1);

        public const string SERVER_ADDRESS_3 = nameof(IPAddressAlt2);

        public const string SERVER_PORT_3 = nameof(PortAlt2);

        public const string SERVER_ADDRESS_4 = nameof(IPAddressAlt3);

        public const string SERVER_PORT_4 = nameof(PortAlt3);

        public const string OTHER_PHONE_NUMBER = nameof(TelephoneNumber);

        public const string MODEL_TYPE = nameof(Edition);

        public const string DNS_NAME = nameof(DnsName);

        public const string ENCRYPTION_TYPE = nameof(EncryptionType);

        public const string ONLINE_INPUT = nameof(OnlineInput);

        public const string DIALER_1 = nameof(Path1);

        public const string DIALER_2 = nameof(Path2);

        public const string DIALER_3 = nameof(Path3);

        public const string DIALER_4 = nameof(Path4);

        public const string CHANNEL = nameof(Channel);

        [Column()]
        public bool RequestTaskFromController { get; set; }

        public const string REQUEST_TASK_FROM_CONTROLLER = nameof(RequestTaskFromController);

        [Column()]
        public bool EndUserConfirmation { get; set; }

        public const string END_USER_CONFIRMATION = nameof(EndUserConfirmation);

        [Column()]
        public string IPAddress1 { get; set; }

        public const string IP_ADDRESS1 = nameof(IPAddress1);

        [Column()]
        public string IPAddress2 { get; set; }

        public const string IP_ADDRESS2 = nameof(IPAddress2);

        [Column()]
        public string IPAddress3 { get; set; }

        public const string IP_ADDRESS3 = nameof(IPAddress3);

        [Column()]
        public string DefaultGateway { get; set; }

        public const string DEFAULT_GATEWAY = nameof(DefaultGateway);

        [Column()]
        public string SiaOsca { get; set; }

        public const string SIA_OSCA = nameof(SiaOsca);

        [Column()]
        public uint SiaOscaNumber { get; set; }

        public const string SIA_OSCA_NUMBER = nameof(SiaOscaNumber);

        [Column()]
        public ushort ReturnToPathPollRateValue { get; set; }

        public const string RETURN_2_PATH_POLL_RATE = nameof(ReturnToPathPollRateValue);

        [Column()]
        public ushort ReturnToPathUpTimeValue { get; set; }

        public const string RETURN_2_PATH_UPTIME = nameof(ReturnToPathUpTimeValue);
    }
}
