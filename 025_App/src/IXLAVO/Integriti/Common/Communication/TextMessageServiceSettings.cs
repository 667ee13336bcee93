/*
 * Holds the configuration for a text-message service that works through one of two API modes.
 * IsPropertyVisible shows the account, URI and sender fields only for the XML API, and the Channel
 * field only for OneApi. New instances start with the "sms" channel and empty retry settings.
 * SetInitialConfig switches the API type to OneApi after the base setup runs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using System.Security.Cryptography;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    public class TextMessageServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        [IRDescription("Specify the Channel for the messaging service to be used.")]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Channel")]
        [ComboBoxEditor(EnumType = typeof(ChannelSelection), AllowCustomValue = true)]
        public string Channel { get; set; } = ChannelSelection.sms.ToString();
        public TextMessageServiceSettings()
        {
            // Retry settings are created up front so the nested object is never null on a fresh
            // instance.
            CommonMessageSettings = new CommonMessageServiceSettings();
        }
        public override void SetInitialConfig()
        {
            base.SetInitialConfig();
            // Assigned after the base call so base setup cannot overwrite it; until this runs,
            // ApiType holds its default of XmlApi (value 0).
            ApiType = ApiSelection.OneApi;
        }

        [IRDisplayName("API Type")]
        [IRDescription("Specify the API type for the messaging service to be used.")]
        [IRCategory("Basic Configuration")]
        public ApiSelection ApiType { get; set; }

        [IRDescription("Specify the API Key for the messaging service to be used.")]
        [IRDisplayName("API KEY")]
        [IRCategory("Basic Configuration")]
        public string ApiKey { get; set; }

        [IRDescription("Enter the Username of the Clickatell account to be used.")]
        [IRDisplayName("User Name")]
        [IRCategory("Basic Configuration")]
        public string UserName { get; set; }

        [IRCategory("Basic Configuration")]
        [PasswordPropertyText(true)]
        [IRDescription("Enter the password of the Clickatell account to be used.")]
        [IRDisplayName("Password")]
        public string Password { get; set; }

        [IRDescription("Select the API ID of the messaging service to be used.")]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("API ID")]
        public string API_ID { get; set; }

        [IRDescription("Select the API URI of the messaging service to be used.")]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("API URI")]
        public string APIBaseURI { get; set; }

        [IRCategory("Basic Configuration")]
        [IRDescription("Select who the message will say it is from.")]
        [IRDisplayName("From")]
        public string From { get; set; }

        [IRCategory("Basic Configuration")]
        [IRDisplayName("Retry Settings")]
        [IRDescription("Select the settings for attempting to resend messages.")]
        public CommonMessageServiceSettings CommonMessageSettings { get; set; }
        /// <summary>
        /// Matches property names literally. For example, with ApiType OneApi, "Password" gives
        /// false, "Channel" gives true, and "ApiKey" gives true through the default case. Names not
        /// listed are always visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case "Password":
                case "PortNumber":
                case "UserName":
                case "API_ID":
                case "APIBaseURI":
                case "From":
                    return ApiType == ApiSelection.XmlApi;
                case "Channel":
                    return ApiType == ApiSelection.OneApi;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Members carry implicit values XmlApi = 0 and OneApi = 1.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ApiSelection
        {
            [IRDescription("XML API")]
            XmlApi,
            [IRDescription("One API")]
            OneApi
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ChannelSelection
        {
            [IRDescription("SMS")]
            sms
        }
    }
}
