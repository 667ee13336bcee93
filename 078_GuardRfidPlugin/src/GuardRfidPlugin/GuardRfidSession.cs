/*
 * Holds one HTTP session with a device. The constructor builds an HttpRequestManager with its own
 * cookie container, and Login posts the device's credentials as form fields. SendRequest posts XML
 * bodies to the same path and reads the root element of each reply, logging in again once when the
 * reply is an authentication element. Errors that arrive wrapped in AggregateException are
 * unwrapped to their innermost exception before being rethrown. Dispose releases the request
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Xml;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace GuardRfidPlugin
{
    public class GuardRfidSession : IDisposable
    {
        private const string InternalXmlRequest = "1000000020";
        /// <summary>
        /// Fixed XML bodies that each carry a single Select action, one for the tags collection and
        /// one for the areas collection, in the form SendRequest posts.
        /// </summary>
        internal const string SelectTagsTemplate = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n<mn:tags xmlns:mn=\"http://www.common.guardrfid.com/jaxb\">\r\n    <mn:tag mn:action=\"Select\"/>\r\n</mn:tags>";
        internal const string SelectAreasTemplate = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n<mn:areas xmlns:mn=\"http://www.common.guardrfid.com/jaxb\">\r\n    <mn:area mn:action=\"Select\"/>\r\n</mn:areas>";
        private readonly GuardRfidDeviceData _deviceData;
        private readonly HttpRequestManager _httpRequestManager;

        public GuardRfidSession(GuardRfidDeviceData deviceData, LoggingOracle loggingOracle)
        {
            // The null-conditional also catches a null deviceData, so a missing device fails here
            // with ArgumentException rather than ArgumentNullException.
            if (string.IsNullOrEmpty(deviceData?.Address))
            {
                throw new ArgumentException(ConstantText.ConnectionStringCannotBeNullOrEmpty);
            }

            _deviceData = deviceData ?? throw new ArgumentNullException(nameof(deviceData));
            // Each session instance gets a new CookieContainer of its own.
            _httpRequestManager = new HttpRequestManager(loggingOracle, deviceData, new CookieContainer(), HttpRequestManager.DataFormat.Xml, HttpRequestManager.AuthenticationType.BasicOrDigest);
        }

        public GuardRfidDeviceData DeviceData => _deviceData;
        public HttpRequestManager HttpRequestManager => _httpRequestManager;

        public void Login()
        {
            try
            {
                var loginResponse = HttpRequestManager.SendHttpPostRequest<User>(UrlPaths.Login, null, new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("user", DeviceData.Name), new KeyValuePair<string, string>("password", DeviceData.Password), new KeyValuePair<string, string>("context", InternalXmlRequest) }));

                if (loginResponse.Failed)
                {
                    var loginError = loginResponse.Error;
                    // A message starting with the invalid-user-name text is reported as a combined
                    // invalid user name or password error; any other failure keeps the device's
                    // own error.
                    if (loginError?.ErrorMessage?.StartsWith(ConstantText.InvalidUserName) == true)
                    {
                        throw new GuardRfidException(ConstantText.InvalidUserNameOrPassword, true);
                    }
                    else
                    {
                        throw loginResponse.Error.ToGuardRfidException(true);
                    }
                }
            }catch (AggregateException ex)
            {
                // Walks InnerException to the bottom. For example, an AggregateException wrapping
                // an HttpRequestException that wraps a SocketException rethrows the
                // SocketException.
                var exception = ex as Exception;
                while (exception.InnerException != null)
                {
                    exception = exception.InnerException;
                }

                throw exception;
            }
        }

        public void ClosePersistedConnection()
        {
            try
            {
                var response = HttpRequestManager .SendHttpPostRequest<dynamic>(UrlPaths.Login, null, new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("context", "0") })); //Close the persisted connection by sending a new login request with the context 0.
            }
            catch (Exception)
            {
                //Do nothing
            }
        }

        public TResponse SendRequest<TResponse>(string body) where TResponse : class, new()
        {
            // The content is built once and is reused by the second pass after a re-login.
            var model = new StringContent(body, System.Text.Encoding.UTF8, "text/xml");

            // Limits retries to one re-login. The first authentication reply triggers Login and
            // another pass; a second authentication reply throws.
            bool hasReLoggedIn = false;
            while (true)
            {
                try
                {
                    var responseString = HttpRequestManager.SendHttpPostRequest<string>(UrlPaths.Login, null, model);
                    // A reply that is not well-formed XML throws XmlException here, which is not
                    // an AggregateException and so propagates unchanged.
                    var responseRootName = GetRootElementName(responseString);

                    switch (responseRootName)
                    {
                        case "authentication":
                            var authenticationResponse = IntegrationSerializeHelper.DeserializeItem<User>(responseString);
                            // When the caller asked for User, an authentication reply is the
                            // wanted result and is returned without a re-login.
                            if (authenticationResponse is TResponse result)
                            {
                                return result;
                            }

                            if (hasReLoggedIn)
                            {
                                throw authenticationResponse.Error.ToGuardRfidException(true);
                            }
                            this.Login();
                            hasReLoggedIn = true;
                            continue;

                        // An error root always throws, whatever TResponse is.
                        case "error":
                            var error = IntegrationSerializeHelper.DeserializeItem<Error>(responseString);
                            throw error.ToGuardRfidException(false);
                    }

                    // Any root other than authentication or error is deserialized straight into
                    // TResponse.
                    var response = IntegrationSerializeHelper.DeserializeItem<TResponse>(responseString);
                    return response;
                }
                catch (AggregateException ex)
                {
                    var exception = ex as Exception;
                    while (exception.InnerException != null)
                    {
                        exception = exception.InnerException;
                    }

                    throw exception;
                }
            }
        }

        internal static string GetRootElementName(string xmlStringValue)
        {
              XmlDocument xmldoc = new XmlDocument();
              // A null resolver stops the parser from fetching external DTDs or entities that the
              // reply references.
              xmldoc.XmlResolver = null;
              xmldoc.LoadXml(xmlStringValue);
              // LocalName drops any namespace prefix and the name is lowercased, so a reply rooted
              // at mn:Authentication yields "authentication" and matches the switch in
              // SendRequest.
              return xmldoc.DocumentElement.LocalName.ToLowerInvariant();
        }

        public void Dispose()
        {
            HttpRequestManager.Dispose();
        }
    }
}
