/*
 * Holds the settings for connecting to Traka, synchronising users to it and listening for its
 * events. Each setting is tagged with category, group, name and description attributes for
 * display. The values are persisted through XML serialization, so the request timeout is stored as
 * ticks and exposed as a TimeSpan only through an ignored wrapper. IsPropertyVisible decides which
 * settings to show from the current values. The HTTPS switch gates the certificate settings and
 * the card ID source gates the custom card format, so changing either switch changes what is
 * shown.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using AssemblyMetadata;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace TrakaPlugin;

public class TrakaDeviceData : ServerConnectionDetailsBase, IDynamicPropertyVisibility, IHttpConnectionOptions
{
    /// <summary>
    /// Defaults to 10700, but IsPropertyVisible always hides it, so it is never offered for
    /// editing.
    /// </summary>
    [IRCategory("Connection")]
    [Display(GroupName = "Connection/")]
    [IRDescription(@"The port to connect to")]
    [IRDisplayName("Traka User Sync Port")]
    public int Port { get; set; } = 10700;
    
    [IRDisplayName("Traka Event Listener Port")]
    [Display(GroupName = "Connection/")]
    [IRCategory("Connection")]
    [IRDescription(@"The port on which the Event Manager will listen for Events from Traka")]
    public int EventListenerPort { get; set; } = 10699;
    
    /// <summary>
    /// The persisted form of RequestTimeout; the default of one minute is 600,000,000 ticks, since
    /// a tick is 100 nanoseconds.
    /// </summary>
    public long RequestTimeoutTicks { get; set; } = TimeSpan.FromMinutes(1).Ticks;
    
    /// <summary>
    /// Defaults to 15 seconds between keep-alive pings.
    /// </summary>
    [IRCategory("Event Manager")]
    [IRDisplayName("Module Ping Interval In Seconds")]
    [IRDescription("The number of seconds between pings to keep the Traka Module alive")]
    [Display(GroupName = "Event Manager/")]
    public int ModulePingIntervalInSeconds { get; set; } = 15;
    
    [IRCategory("Connection")]
    [Display(GroupName = "Connection/")]
    [IRDescription("The Hostname of the machine hosting the Traka Integration Engine")]
    [IRDisplayName("Traka Hostname")]
    public string TrakaHostname { get; set; }
    
    
    /// <summary>
    /// The base class's address is the Traka hostname, so the two cannot differ.
    /// </summary>
    public override string Address => TrakaHostname;
    
    [IRDisplayName("Traka Connection Type")]
    [IRDescription("The type of connection the Integration should use")]
    [Display(GroupName = "Connection/")]
    [IRCategory("Connection")]
    public TrakaConnectionType ConnectionType { get; set; }

    public string Prefix => "Plugin:3276"; 

    [Display(GroupName = "Connection/")]
    [IRCategory("Connection")]
    [IRDisplayName("Use HTTPS")]
    [IRDescription("If set, the Integration will use HTTPS when connecting to Traka.")]
    public bool UseHttps { get; set; }
    
    [IRCategory("Connection")]
    [IRDescription("Select the validation mode to use when connecting to Traka with a certificate.")]
    [IRDisplayName("Certificate Validation Mode")]
    [Display(GroupName = "Connection/")]
    public HttpRequestManager.CertificateValidationMode CertificateValidationMode { get; set; }
    
    [IRCategory("Connection")]
    [Display(GroupName = "Connection/")]
    [IRDescription("Enter the thumbprint of the certificate used by the Traka HTTPS connection when its validation mode is 'Specified Thumbprint'.")]
    [IRDisplayName("Certificate Thumbprint")]
    public string CertificateThumbprint { get; set; }
    
    /// <summary>
    /// Excluded from XML and backed by RequestTimeoutTicks: setting 30 seconds stores 300,000,000,
    /// and reading converts those ticks back.
    /// </summary>
    [XmlIgnore]
    [IRDisplayName("Request Timeout")]
    [Display(GroupName = "Connection/")]
    [IRCategory("Connection")]
    [IRDescription("The time before the request will timeout from the Integration side.")]
    public TimeSpan RequestTimeout 
    { 
        get => TimeSpan.FromTicks(RequestTimeoutTicks);
        set => RequestTimeoutTicks = value.Ticks;
    }
    
    [IRDescription("If enabled, Users from Integriti will be synchronised to Traka.")]
    [Display(GroupName = "User Sync/")]
    [IRCategory("User Sync")]
    [IRDisplayName("Sync Users")]
    public bool SyncUsers { get; set; }
    
    [IRDisplayName("Sync User PIN")]
    [IRCategory("User Sync")]
    [IRDescription("If enabled, Users from Integriti will have their Security PIN synchronised to Traka. This can be overridden on a per Users basis by using the 'Traka PIN Options' User custom field.")]
    [Display(GroupName = "User Sync")]
    public bool SyncUserPin { get; set; }
    
    [IRDisplayName("Card ID Contents")]
    [IRCategory("User Sync")]
    [Display(GroupName = "User Sync/")]
    [IRDescription("Choose the source of data to populate a Traka User's Card ID field")]
    public TrakaCardIDContent CardIDContents { get; set; }
    
    [Display(GroupName = "User Sync/")]
    [IRDescription("The Card Format that will be used to convert a User's Card Data for Traka")]
    [IRCategory("User Sync")]
    [IRDisplayName("Custom Card Format")]
    public SerializedEntityRef<CardFormat> CustomCardFormat { get; set; }
    
    [IRDisplayName("Listen For Events")]
    [IRDescription("If enabled, a Traka Module will be setup to send Events to this Integration.")]
    [Display(GroupName = "Event Manager/")]
    [IRCategory("Event Manager")]
    public bool ListenForEvents { get; set; }

    /// <summary>
    /// Port always returns false. CustomCardFormat shows only when CardIDContents is
    /// SpecifiedCardFormat, and CertificateValidationMode only with UseHttps. CertificateThumbprint
    /// needs both UseHttps and the SpecifiedThumbprint mode. Every other name is visible, and names
    /// compare exactly, so a differently cased name falls through to true.
    /// </summary>
    public bool IsPropertyVisible(string propertyName)
    {
        if (propertyName.Equals("Port"))
        {
            return false;
        }
        // When the specified card format is chosen, this falls through to the final true.
        if (propertyName.Equals(nameof(CustomCardFormat)) && CardIDContents != TrakaCardIDContent.SpecifiedCardFormat)
        {
            return false;
        }
        if (propertyName.Equals(nameof(CertificateValidationMode)))
        {
            return UseHttps;
        }
        if (propertyName.Equals(nameof(CertificateThumbprint)))
        {
            return UseHttps && CertificateValidationMode == HttpRequestManager.CertificateValidationMode.SpecifiedThumbprint;
        }
        

        return true;
    }
}
