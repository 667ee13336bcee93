/*
 * Fetches one intercom's device configuration over HTTP as JSON. When the intercom inherits, the
 * constructor first copies the Intercom System's HTTPS choice, validation mode and thumbprint onto
 * the passed intercom details, changing that object in place. It then builds the request manager
 * from those details.
 */
using System.Collections.Specialized;
using IXLAVO.Integration.Util;
using Axis2NPlugin;

namespace App.Integriti.Axis2N
{
    class DeviceConfigurationClient
    {
        private readonly HttpRequestManager requestManager;

        public DeviceConfigurationClient(LoggingOracle logger, Axis2NIntercomDetails intercomDetails, IntercomConnectionDetails connectionDetails)
        {

            if (intercomDetails.InheritHttpsOptions)
            {
                intercomDetails.UseHttps = connectionDetails.UseHttps;
                intercomDetails.CertificateValidationMode = connectionDetails.CertificateValidationMode;
                intercomDetails.CertificateThumbprint = connectionDetails.CertificateThumbprint;
            }

            this.requestManager = new HttpRequestManager(logger, intercomDetails, HttpRequestManager.DataFormat.JSON,
                intercomDetails.RequestAuthenticationType);
            
        }

        public Axis2NDeviceConfiguration GetDeviceConfiguration()
        {
           
            // Sends a GET with an empty query collection and deserializes the reply as
            // Axis2NDeviceConfiguration.
            return this.requestManager.SendHttpGetRequest<Axis2NDeviceConfiguration>(HTTPConstants.DeviceConfiguration, new NameValueCollection());

        }
    }
    
}
