/*
 * Holds the per-device connection and behaviour settings for a Dormakaba integration, shown in a
 * settings editor through display, category and label attributes and saved by XML serialization.
 * Connection fields (port, HTTPS, certificate checking and a fixed 30-second request timeout) sit
 * alongside client and stream names, time-zone mapping, user-syncing, listener and import options.
 * The listener retry interval is kept twice: an XML-ignored TimeSpan for the editor, backed by a
 * tick count that is the saved form, with zero read back as two minutes. IsPropertyVisible lets
 * the editor hide the certificate fields unless HTTPS is on, and hide the thumbprint unless the
 * validation mode asks for a specific thumbprint.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using Support;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace TorreNo
{
    public class DormakabaDeviceData : ServerConnectionDetailsBase, IHttpConnectionOptions, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The default port applies to a new instance until a saved or edited value replaces it;
        /// ListenerPort below works the same way.
        /// </summary>
        [IRDisplayName("Port")]
        [Label("The port the BCOMM HTTP Helper is configured to listen on and the Port the Integration will connect to.")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Connection")]
        [IRCategory("Connection")]
        public Int32 Port { get; set; } = 8089;
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Application Interface Listener")]
        [IRCategory("Application Interface Listener")]
        [Label("The port on which the Integration will listen for events from BCOMM on. This port should match the port configured in the Application Interface of the Stream chosen in 'Gateway Stream Name'")]
        [IRDisplayName("Listener Port")]
        public Int32 ListenerPort { get; set; } = 3005;
        /// <summary>
        /// Seeds the tick-backed retry interval so a new instance starts at two minutes before any
        /// value is loaded. ListenerRetryInterval would report two minutes for zero ticks anyway,
        /// but without this the stored tick field itself would stay zero.
        /// </summary>
        public DormakabaDeviceData() : base()
        {
            ListenerRetryIntervalTicks = TimeSpan.FromMinutes(2).Ticks;
        }

        public string Prefix => "";

        [IRDisplayName("Use HTTPS")]
        [Label("If set, the Integration will use HTTPS for communication with Dormakaba")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Connection")]
        [IRCategory("Connection")]
        public bool UseHttps { get; set; }
        [IRDisplayName("Certificate Validation Mode")]
        [Label("Determines the Certificates that are considered valid when connecting to Dormakaba and HTTPS is used.")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Connection")]
        [IRCategory("Connection")]
        public HttpRequestManager.CertificateValidationMode CertificateValidationMode { get; set; }
        [IRDisplayName("Certificate Thumbprint")]
        [Label("The Thumbprint of the specific certificate to be validated")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Connection")]
        [IRCategory("Connection")]
        public string CertificateThumbprint { get; set; }
        /// <summary>
        /// Has no setter, so every instance uses the same 30-second timeout and it cannot be
        /// changed through the settings.
        /// </summary>
        public TimeSpan RequestTimeout => TimeSpan.FromSeconds(30);
        [IRDisplayName("Client Name")]
        [Label("The name of the Dormakaba Client this Integrated Device will connect to.\n\nThis dropdown list is populated with Client Names by clicking 'Refresh Device' on this Integrated Device.")]
        [IRCategory("Dormakaba Settings")]
        [ComboBox]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Dormakaba Settings")]
        public string ClientName { get; set; }
        [IRDisplayName("USB Programmer Stream Name")]
        [Label("The name of the Dormakaba Stream this Integrated Device will sync offline Doors and Keyplans.\n\nThis dropdown list is populated with Stream Names by clicking 'Refresh Device' on this Integrated Device.")]
        [IRCategory("Dormakaba Settings")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Dormakaba Settings")]
        [ComboBox]
        public string StreamName { get; set; }
        [IRDisplayName("Gateway Stream Name")]
        [Label("The name of the Dormakaba Stream this Integrated Device will pull Gateway information from and monitor for Events.\n\nThis dropdown list is populated with Stream Names by clicking 'Refresh Device' on this Integrated Device.")]
        [IRCategory("Dormakaba Settings")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Dormakaba Settings")]
        [ComboBox]
        public string GatewayStreamName { get; set; }
        /// <summary>
        /// Has no initializer, so a new instance holds null here until a list is assigned; code
        /// that reads the map must allow for that.
        /// </summary>
        [IRDisplayName("Controller to Dormakaba Time Zone Map")]
        [Label("Defines the mapping of Controller Time Zones to Dormakaba Keyplan Time Zones. Only the Timezones that will be used in Integriti and Dormakaba need to be mapped.")]
        [IRCategory("Dormakaba Settings")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Dormakaba Settings")]
        public List<DormakabaTimeZoneConversion> TimeZoneMap { get; set; }

        /// <summary>The settings hold their defaults or saved values and are ready to use.</summary>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool IsLoaded { get; set; }

        [IRDisplayName("Reverse Card Serial Number Bytes")]
        [Label("If set, the bytes of the CSN of a User's Credential sent to Dormakaba will be reversed. Eg: '8043EA' would be sent as 'EA4380'.\n\nThis feature is used when the orientation of CSNs read via Integriti and BCOMM are different, ensuring that the data sent to BCOMM is in the correct order.")]
        [IRCategory("User Syncing")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/User Syncing")]
        public bool ReverseCardSerialNumberBytes { get; set; }
        /// <summary>
        /// XmlIgnore keeps the TimeSpan out of the saved XML, so the value persists only through
        /// ListenerRetryIntervalTicks, and the two must stay in step.
        /// </summary>
        [XmlIgnore]
        [Label("Sets the amount of time between attempts to reconnect to the configured Gateway Stream. An attempt will be made immediately on the Stream logging out, failing to reconnect will wait this amount of time before retrying.")]
        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Application Interface Listener")]
        [IRCategory("Application Interface Listener")]
        [IRDisplayName("Listener Disconnect Retry Interval")]
        public TimeSpan ListenerRetryInterval
        {
            // Zero ticks is read as two minutes: setting TimeSpan.Zero stores 0, and the getter
            // then returns 00:02:00 rather than zero. Any other tick count is returned as is, e.g.
            // 300,000,000 ticks comes back as 30 seconds.
            get => (ListenerRetryIntervalTicks == 0) ? TimeSpan.FromMinutes(2) : TimeSpan.FromTicks(ListenerRetryIntervalTicks);
            set => ListenerRetryIntervalTicks = value.Ticks;
        }
        /// <summary>
        /// The saved form of ListenerRetryInterval; hidden from the settings editor.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public long ListenerRetryIntervalTicks { get; set; }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "/Import Settings")]
        [IRCategory("Import Settings")]
        [Label("The Card Template used to create cards for Users created via the Import functionality")]
        [IRDisplayName("Import Card Template")]
        public SerializedEntityRef<CardTemplate> ImportCardTemplate { get; set; }

        /// <summary>
        /// Editor callback given a property name; the answer depends on the current values of
        /// UseHttps and CertificateValidationMode.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case "UseHttps":
                    return true;
                case "CertificateValidationMode":
                    return (UseHttps);
                case "CertificateThumbprint":
                    // Both conditions must hold: with UseHttps false the thumbprint is hidden
                    // whatever the mode, and with HTTPS on it appears only for the
                    // SpecifiedThumbprint mode.
                    return (UseHttps) && CertificateValidationMode == HttpRequestManager.CertificateValidationMode.SpecifiedThumbprint;
            }

            // Any name not listed above, including an unknown one, is shown.
            return true;
        }
    }
}
