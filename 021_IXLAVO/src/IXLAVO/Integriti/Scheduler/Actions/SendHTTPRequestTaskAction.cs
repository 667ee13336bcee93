using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;
using Scheduling;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using static App.Mqtt.RestClient;
using App.Mqtt;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Represents a task action that sends an HTTP request.
    /// </summary>
    public class SendHTTPRequestTaskAction : TaskAction, IRestClientSettings, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SendHTTPRequestTaskAction"/> class.
        /// </summary>
        public SendHTTPRequestTaskAction() : base()
        {
            // useHttps is still false while the constructor runs, so a new action always starts on
            // port 80 with plain HTTP.
            Port = UseHttps ? 443 : 80;
            RequestTimeout = new TimeSpan(0, 0, 30);
        }

        /// <summary>
        /// Gets the type of the task action.
        /// </summary>
        public override TaskActionType ActionType => TaskActionType.SendHTTPRequest;

        /// <summary>
        /// Determines if the given connection is Secure
        /// </summary>
        [IRDescription("Set to true to use HTTPS rather than HTTP for connections.\r\nDefault for HTTPS is port 443 and 80 for HTTP.")]
        [IRCategory("Connection")]
        [IRDisplayName("Use HTTPS")]
        public bool UseHttps
        {
            get
            {
                return useHttps;
            }
            // Only the default HTTP port is moved to 443 when HTTPS is switched on. A custom port
            // is left as it is. Switching HTTPS off never puts 443 back to 80.
            set
            {
                if (value)
                {
                    if (Port == 80)
                        Port = 443;
                }
                useHttps = value;
            }
        }

        [IRDescription("Select Default if you setup the Server or Devices's certificates onto the Server.\r\nDefault will require the PC to have the certificate installed to connect successfully. Accept all will pass all certificates acting as if all certificates are valid. Specify Thumbprint will require a matching thumbprint to verify the invalid certificate.")]
        [IRCategory("Connection")]
        [IRDisplayName("Certificate Validation Mode")]
        public CertificateValidationMode CertificateValidationMode { get; set; }

        [IRDescription("This field can be collected from the Https certificate.\r\nThe value will be not used unless the server has an invalid certificate.\r\nThis only affects when the Certificate Validation mode is set to Specify thumbprint.")]
        [IRCategory("Connection")]
        [IRDisplayName("Certificate Thumbprint")]
        public string CertificateThumbprint { get; set; }

        /// <summary>
        /// The IP Address or the Domain name of where the request will be sent to.
        /// </summary>
        [IRDescription("The IP Address or the Domain name of the server or device to connect to. Eg 192.168.0.2 or example.com")]
        [IRCategory("Connection")]
        [IRDisplayName("Address")]
        public string Address { get; set; }

        /// <summary>
        /// Set to a Port that will be used when sending the request.
        /// </summary>
        [IRDescription("The Port used to connect to the HTTP Server. This is 80 by default. Use 443 if using HTTPS.\r\nThis port should be configured in the Integriti Client Machine's firewalls to allow it to be used.")]
        [IRCategory("Connection")]
        [IRDisplayName("Port")]
        public int Port { get; set; }

        /// <summary>
        /// Prefix to be set at the beginning of the address.
        /// </summary>
        [IRDescription("The Prefix is a value entered before the Path, allowing directories within the Address for the request to be entered under this value. Eg http://192.168.0.2:80/Prefix/SendAction?param=requestMethod")]
        [IRCategory("Connection")]
        [IRDisplayName("Address Prefix")]
        public string Prefix { get; set; }

        [IRDescription("The content and parameters used to send the request. Eg Path = SendAction?param=requestMethod, Full Url = http://192.168.0.2:80/Prefix/SendAction?param=requestMethod")]
        [IRCategory("Connection")]
        [IRDisplayName("Path")]
        [FormatString]
        public string Path { get; set; }

        private bool useHttps { get; set; }

        /// <summary>
        /// Set to the type of Request to be sent.
        /// </summary>
        [IRDescription("The different types of requests to be sent to the server or device.\r\nGet will not send any content and return a value.\r\nPost will send a content and receive a response to that content.\r\nPut will replace content at the address.\r\nDelete will remove content at the address.")]
        [IRCategory("Content")]
        [IRDisplayName("Request Type")]
        public RequestType RequestType { get; set; }

        /// <summary>
        /// Set to the type of media Type of the Body being sent.
        /// </summary>
        [IRDescription("This value indicates the type of file being sent in the ‘Body’ value.")]
        [IRCategory("Content")]
        [IRDisplayName("Media Type")]
        public MediaType MediaType { get; set; }

        /// <summary>
        /// Set to a Content type that will be used when sending the request and deserializing the result if the Configurable Header Keys are empty.
        /// </summary>
        [IRDescription("The Format in which the content for a HTTP Request will be sent as.\r\nIf Configurable Header has a value this value will be overridden by the Configurable Header.")]
        [IRCategory("Content")]
        [IRDisplayName("Data Format")]
        public DataFormat DataFormat { get; set; }

        /// <summary>
        /// If required:
        /// Set to a Configurable Header key to set the Content Type value of the Json Client.
        /// The index of each Configurable Header Key value should match up with the Configurable Header Value value.
        /// If the value set, DataFormat is not used.
        /// </summary>
        [IRDescription("If required, the Default header for the HTTP Request can be modified with these Keys and the associated Values.\r\nSeparate each Key with ':' and order the keys in the same order as the Configurable Header Values.")]
        [IRCategory("Content")]
        [IRDisplayName("Configurable Header Keys")]
        [FormatString]
        public string ConfigurableHeaderKeys { get; set; }

        /// <summary>
        /// If required:
        /// Set to a Configurable Header value to set the Content Type value of the Json Client.
        /// The index of each Configurable Header Value value should match up with the Configurable Header Key value.
        /// If the value set, DataFormat is not used.
        /// </summary>
        [IRDescription("If required, the Default header for the HTTP Request can be modified with these Values and the associated Keys.\r\nSeparate each Value with ':' and order the values in the same order as the Configurable Header Keys.")]
        [IRCategory("Content")]
        [IRDisplayName("Configurable Header Values")]
        [FormatString]
        public string ConfigurableHeaderValues { get; set; }

        /// <summary>
        /// Set to the Content that the Request will send with the DataFormat selected.
        /// Json Format: Double the `{` `}` the correct parenthesis will be displayed with single `.
        /// Form Url Encoded: Enter a series of key=value pairs separated by &
        /// If RequestType is GET no content is sent with the request.
        /// </summary>
        [IRDescription("The Content to be sent in the HTTP Request, to provide the server or device with additional information if using POST or PUT 'Request Types'.\r\n" +
            "If using 'Data Format' of type 'Form Url Encoded' enter the values in the format 'key=value&key2=value2&key3=value3'.\r\n" +
            "If using 'Data Format' of type 'Json' enter double curly braces for opening and closing of all Json objects. eg '{{\"move\":True,\"position\":{{\"x\": 1,\"y\":1,\"z\":7}}}}'")]
        [FormatString]
        [IRCategory("Content")]
        [IRDisplayName("Body")]
        public string Body { get; set; }

        /// <summary>
        /// Set to the time before the reuest times out in seconds.
        /// </summary>
        [IRDescription("If the request takes too long to return a response based on this value in seconds, it will fail the Task Action.")]
        [IRCategory("Content")]
        [IRDisplayName("Request Timeout (s)")]
        [TimeEditorAttribute(EditMask = "hh 'hrs' mm 'mins' ss 'secs'")]
        [XmlIgnore]
        public TimeSpan RequestTimeout
        {
            get
            {
                return TimeSpan.FromTicks(this.TimeoutTimeTicks);
            }
            set
            {
                this.TimeoutTimeTicks = value.Ticks;
            }
        }
        /// <summary>
        /// RequestTimeout is marked XmlIgnore, so this tick count is the value that gets
        /// serialized. For example, the default 30 seconds is stored as 300,000,000 ticks
        /// (10,000,000 per second).
        /// </summary>
        public long TimeoutTimeTicks { get; set; }
        /// <summary>
        /// This explicit interface member has its own storage, separate from the public
        /// AuthenticationType below. GetRequestManager copies only the public property into the
        /// configuration.
        /// </summary>
        [IRDescription("")]
        [IRCategory("Configuration")]
        [IRDisplayName("Authentication Type 2")]
        AuthenticationType IRestClientSettings.AuthenticationType { get; set; }

        /// <summary>
        /// The method of Authenticating the User required to connect to the server or device with. This will be used in combination witht the Name and Password values.
        /// </summary>
        [IRDescription("The method of Authenticating the User required to connect to the server or device with.\r\nSelecting 'Basic' or 'Digest' will depend on the server that is being connected to.")]
        [IRCategory("Authentication")]
        [IRDisplayName("Authentication Type")]
        public AuthenticationType AuthenticationType { get; set; }

        //Http Username credentials to attempt to authenticate using
        /// <summary>
        /// The Username of the User to connect to the server or device with. This is to be used in combination with the Password value.
        /// The value Authentication Type needs to be set to 'Basic' or 'Digest' for the Username and Password to be used.
        /// </summary>
        [IRDescription("The Username of the User to connect to the server or device with.\r\nThis value will be set on the server that is to be connected to.\r\nLeave blank to not use a Login Name.")]
        [IRCategory("Authentication")]
        [IRDisplayName("Login Name")]
        public string Name { get; set; }

        //Password for authenticating Username
        /// <summary>
        /// The Password of the User to connect to the server or device with. This is to be used in combination with the Username value.
        /// The value Authentication Type needs to be set to 'Basic' or 'Digest' for the Username and Password to be used.
        /// </summary>
        [IRDescription("The Password of the User to connect to the server or device with.\r\nThis value will be set on the server that is to be connected to.\r\nLeave blank to not use a Login Password.")]
        [IRCategory("Authentication")]
        [IRDisplayName("Login Password")]
        [PasswordPropertyText(true)]
        public string Password { get; set; }


        /// <summary>
        /// The RequestType to be sent.
        /// </summary>
        [IRDisplayName("Request Type 2")]
        [IRDescription("")]
        [IRCategory("Configuration")]
        RequestType IRestClientSettings.RequestType { get; set; }

        private RestClient m_requestManager;
      
        /// <summary>
        /// Returns the result reported by the request manager. Any exception is logged at Error
        /// level and turned into false, so a failing request fails the task action without
        /// throwing.
        /// </summary>
        public override bool Execute(ContextBase context)
        {
            // The format strings as entered, put back after the request so that the next run
            // resolves them again.
            var formatStrings = (this.Body, this.ConfigurableHeaderKeys, this.ConfigurableHeaderValues, this.Prefix, this.Path, this.Address);
            try
            {
                // Format strings must be resolved before the configuration is built, because
                // GetRequestManager copies the resolved Address, Prefix, header keys and values as
                // they stand at that moment.
                this.SetFormatStrings(context);
                this.m_requestManager = GetRequestManager();
                (NameValueCollection requestConfigurationValues, string fullUrl) = this.m_requestManager.SplitQueryString(Path);
                // The resolved Body is passed as formBy. IsPropertyVisible shows it only for Post
                // and Put, but here it is passed for every request type.
                bool request = this.m_requestManager.TryRequest<string>(fullUrl, requestConfigurationValues, out var body, out var header, body: Body);

                // The response header and body are written to the log at Debug level only.
                global::IXLAVO.Logging.Log.Write(LogLevel.Debug, $"{nameof(SendHTTPRequestTaskAction)}.{nameof(this.Execute)} request made to {this.ToString()}. Response Header: {header}. Response Body: {body}");
                this.m_requestManager.Dispose();
                return request;
            }
            catch (Exception e)
            {
                global::IXLAVO.Logging.Log.WriteException(LogLevel.Error, e, $"{nameof(SendHTTPRequestTaskAction)}.{nameof(this.Execute)}");
                return false;
            }
            finally
            {
                (this.Body, this.ConfigurableHeaderKeys, this.ConfigurableHeaderValues, this.Prefix, this.Path, this.Address) = formatStrings;
            }
        }      

        /// <summary>
        /// This builds a new configuration from the current property values each time it is called.
        /// Changes made to the properties after this call do not reach the manager.
        /// </summary>
        private RestClient GetRequestManager()
        {
            ConnectionSettings configuration = new ConnectionSettings();

            configuration.Address = this.Address;
            configuration.Name = this.Name;
            configuration.Password = this.Password;
            configuration.Prefix = this.Prefix;
            configuration.UseHttps = this.UseHttps;
            configuration.Port = this.Port;
            configuration.CertificateValidationMode = this.CertificateValidationMode;
            configuration.CertificateThumbprint = this.CertificateThumbprint;
            configuration.AuthenticationType = this.AuthenticationType;
            configuration.RequestTimeout = this.RequestTimeout;
            configuration.RequestType = this.RequestType;
            configuration.MediaType = this.MediaType;
            configuration.DataFormat = this.DataFormat;
            configuration.ConfigurableHeaderKeys = this.ConfigurableHeaderKeys;
            configuration.ConfigurableHeaderValues = this.ConfigurableHeaderValues;

            return new RestClient(configuration);
        }

        /// <summary>
        /// Each parsed result replaces the stored property value itself for the request; Execute
        /// puts the format strings as entered back afterwards.
        /// </summary>
        private void SetFormatStrings(ContextBase context)
        {
            FormatStringConverter fsc;

            // Body is evaluated only when it has content, so an empty or null Body stays as it is.
            // The other properties are passed to the evaluator even when they are empty.
            if (!string.IsNullOrEmpty(this.Body))
            {
                fsc = IRContextHelper.GetFSEvaluator(context, Body);
                this.Body = fsc.GetValue();
            }

            fsc = IRContextHelper.GetFSEvaluator(context, this.ConfigurableHeaderKeys);
            this.ConfigurableHeaderKeys = fsc.GetValue();

            fsc = IRContextHelper.GetFSEvaluator(context, this.ConfigurableHeaderValues);
            this.ConfigurableHeaderValues = fsc.GetValue();

            fsc = IRContextHelper.GetFSEvaluator(context, this.Prefix);
            this.Prefix = fsc.GetValue();

            fsc = IRContextHelper.GetFSEvaluator(context, this.Path);
            this.Path = fsc.GetValue();

            fsc = IRContextHelper.GetFSEvaluator(context, this.Address);
            this.Address = fsc.GetValue();
        }

        public override string ActionTypeName()
        {
            return "Send HTTP Request";
        }

        /// <summary>
        /// This is used in the Debug log entry after each request, and it builds the URL shown
        /// there independently of the request manager.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;

            if (!string.IsNullOrEmpty(Path))
            {
                // The evaluator is given no context here, so any Path placeholder that needs a
                // context cannot resolve to its run-time value in this text.
                s = IRContextHelper.GetFSEvaluator(null, Path).GetValue();
            }

            // Leading and trailing slashes are trimmed so that an empty Prefix or Path does not
            // leave a stray separator. For example, Prefix "" and Path "a" give "/a", which
            // becomes "a". Prefix "p" and an empty path give "p/", which becomes "p".
            var uriBuilder = new UriBuilder($"http{(this.UseHttps ? "s" : string.Empty)}", Address, Port, $"{Prefix}/{s}".Trim(new char[] { '/' }));

            return $"Send HTTP Request: {this.RequestType} to {uriBuilder}";
        }

        /// <summary>
        /// This decides which properties the editor shows, based on the current request type and
        /// HTTPS settings. Any name not listed here is shown.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(Body):
                case nameof(MediaType):
                    // Body and MediaType are shown only for Post and Put, the two request types
                    // that send content.
                    return (this.RequestType == RequestType.Post || this.RequestType == RequestType.Put);

                case nameof(Name):
                case nameof(Password):
                case nameof(Port):
                case nameof(Path):
                case nameof(UseHttps):
                case nameof(Address):
                case nameof(Prefix):
                case nameof(RequestTimeout):
                case nameof(AuthenticationType):
                case nameof(RequestType):
                case nameof(ConfigurableHeaderKeys):
                case nameof(ConfigurableHeaderValues):
                    return true;

                case nameof(DataFormat):
                    // DataFormat is hidden only for Get and Delete. Any other request type shows
                    // it.
                    return (this.RequestType != RequestType.Get && this.RequestType != RequestType.Delete);

                case nameof(CertificateValidationMode):
                    return this.UseHttps;

                case nameof(CertificateThumbprint):
                    // The thumbprint is relevant only when HTTPS is on and the mode asks for a
                    // specific thumbprint, so both conditions must hold.
                    return this.UseHttps && this.CertificateValidationMode == CertificateValidationMode.SpecifiedThumbprint;

                default: return true;
            }
        }
    }
}
