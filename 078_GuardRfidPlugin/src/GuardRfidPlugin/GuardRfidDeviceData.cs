/*
 * Holds the connection and monitoring settings for a Guard RFID device, exposed as annotated
 * properties for the property editor. The event filter is kept twice: the comma-separated text the
 * user edits, and a parsed set that other code in the assembly reads. The tag-in-motion time is
 * edited as a TimeSpan but stored as a raw tick count. IsPropertyVisible hides the certificate
 * settings unless HTTPS, and for the fingerprint also the thumbprint validation mode, is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;

using GuardRfidPlugin;

using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;

using Support;
using IXLAVO.Util.Translation;

namespace GuardRfidPlugin;

public class GuardRfidDeviceData : ServerConnectionDetailsBase, IHttpConnectionOptions, IDynamicPropertyVisibility
{
	/// <summary>
	/// Defaults to 8888; HTTP or HTTPS is chosen separately by UseHttps.
	/// </summary>
	[IRCategory("Connection")]
	[Display(GroupName = "Connection/")]
	[IRDisplayName("Port")]
	[IRDescription("The port used to connect to the device.\r\n" +
		"This port should be configured in the #@PRODUCT_NAME@# Integration Server and any #@PRODUCT_NAME@# Client Machine's firewalls to allow it to be used.")]
	public int Port { get; set; } = 8888;

	[IRCategory("Connection")]
	[Display(GroupName = "Connection/")]
	[IRDisplayName("Use HTTPS")]
	[IRDescription("If selected, the integration will connect to the device using HTTPS on the specified port.")]
	public bool UseHttps { get; set; }

	[IRCategory("Connection")]
	[Display(GroupName = "Connection/")]
	[IRDisplayName("Certificate Validation Mode")]
	[IRDescription("When using TLS, specifies how the integration should validate the device's certificate.")]
	public HttpRequestManager.CertificateValidationMode CertificateValidationMode { get; set; }

	/// <summary>
	/// Only shown when UseHttps is set and the validation mode is CertificateThumbprint (see
	/// IsPropertyVisible).
	/// </summary>
	[IRCategory("Connection")]
	[Display(GroupName = "Connection/")]
	[IRDisplayName("Certificate Fingerprint")]
	[IRDescription("When using TLS, specifies the SHA-1 certificate thumbprint that should be accepted in hexadecimal.")]
	public string? CertificateThumbprint
	{
		get => _certificateThumbprint;
		set => _certificateThumbprint = value;
	}

	private string? _certificateThumbprint;

	/// <summary>
	/// Setting this parses the text into m_eventTypesToMonitor at once, so the string and the set
	/// stay in step.
	/// </summary>
	[Visibility(Level = VisLevel.Admin)]
	[CheckedCombo]
	[IRDisplayName("Valid Events")]
	[IRDescription("Allows the types of review events received from the server to be filtered based on specific event type.\r\n" +
		"Select the event types to be monitored from the dropdown list.\r\n" +
		"Events will only appear if the associated review transition is also selected in Generate Review Transitions.")]
	public string EventTypesToMonitor
	{
		get => m_eventTypesToMonitorString;
		set
		{
			// Each comma-separated name is trimmed and parsed by exact enum name, e.g. "A, B"
			// gives {A, B}; empty entries such as a trailing comma are dropped. An unknown name
			// makes Enum.Parse throw before either field is assigned, so both keep their previous
			// values.
			m_eventTypesToMonitor = value.Split([','], StringSplitOptions.RemoveEmptyEntries)
				.Select(s => (EventType)Enum.Parse(typeof(EventType), s.Trim())).ToHashSet();
			// Assigned only after parsing succeeds, so the stored text is never out of step with
			// the set.
			m_eventTypesToMonitorString = value;
		}
	}

	private string m_eventTypesToMonitorString = "";
	/// <summary>
	/// Parsed form of the event filter; internal so other code in the assembly can check membership
	/// without re-parsing the string.
	/// </summary>
	internal HashSet<EventType> m_eventTypesToMonitor = [];

	/// <summary>
	/// Assigning through the property, rather than the field, fills both the string and the parsed
	/// set. By default every EventType except TagBeacon is monitored.
	/// </summary>
	public GuardRfidDeviceData()
    {
#pragma warning disable IR1000 // Member 'EventTypesToMonitor' of serializable type 'GuardRfidDeviceData' prevents the fields from being deserialized by Integriti
				  // This is a warning Specifically to tell the developer to set the property's value to something sensible in the constructor
				  // which this has :D
        EventTypesToMonitor = string.Join(", ", Enum.GetValues(typeof(EventType)).Cast<EventType>().Where(e => e != EventType.TagBeacon).Select(e => e.ToString()));
#pragma warning restore IR1000
    }

    /// <summary>
    /// Not serialised itself; the value persists through TagInMotionTicks. The editor allows 0 to
    /// 65,535,000 ms, which is 65,535 seconds.
    /// </summary>
    [XmlIgnore]
    [IRDisplayName("Tag in Motion Time")]
    [IRDescription("Specify how long a tag will be shown as in motion when no further Tag in Motion events are received.")]
    [Display(GroupName = "Monitoring/")]
    [IRCategory("Monitoring")]
    [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 0xFF_FF * 1000, EditMask = @"mm 'mins' ss 'secs'")]
    public TimeSpan TagInMotionTime
    {
        get => TimeSpan.FromTicks(TagInMotionTicks);
        set => TagInMotionTicks = value.Ticks;
    }

    /// <summary>
    /// Hidden from the editor. The default of 300,000,000 ticks at 100 ns each is 30 seconds.
    /// </summary>
    [Browsable(false)]
    public long TagInMotionTicks { get; set; } = 300000000L;

    [IRDisplayName("Automatic Asset Creation")]
    [IRDescription("Specify whether to automatically create and add RTLS assets corresponding to new Guard RFID tags that have been added in the AllGuard system to Integriti. The assets will be added when processing location change, events and when an asset is found that is not currently in Integriti.")]
    [Display(GroupName = "Coordinates/")]
    [IRCategory("Coordinates")]
    public bool AutomaticAssetCreation { get; set; }

    [IRDisplayName("Map Configurations")]
    [Display(GroupName = "Coordinates/")]
    [IRDescription("Configure the associations between each floor in the AllGuard server and an Integriti map. This is used to convert the location of the asset received from AllGuard to one that can be used in Integriti.")]
    [TypeConverter(typeof(ListExpandableObjectConverter))]
    [IRCategory("Coordinates")]
    public List<GuardRfidMapConfiguration> MapConfigurations { get; set; } = [];

    /// <summary>
    /// A percentage of the full map, with a default of 1, so a move of under 1% of the map in every
    /// direction is not logged.
    /// </summary>
    [IRDisplayName("Position Change to Log")]
    [Display(GroupName = "Coordinates/")]
    [IRDescription("Select the minimum change in position that should be logged as a percentage of the full map. Position changes will only be logged when the position changes more than this percentage from the last logged position in any direction." +
		"\r\n" +
		"For example, if set to 10, position changes will only be logged when a Transmitter moves more than 10% of the way across the map.")]
    [IRCategory("Coordinates")]
    public double PositionChangeToLog { get; set; } = 1;

    [IRDisplayName("Asset Clean-up")]
    [IRCategory("Coordinates")]
    [Display(GroupName = "Coordinates/")]
    [IRDescription("Specify whether to delete RTLS assets coresponding to Guard RFID tags that have been removed from the AllGuard system from Integriti.")]
	public bool AssetCleanUp { get; set; } = true;

    /// <summary>
    /// Explicit interface members, so the empty prefix and the 30-second request timeout are seen
    /// only through IHttpConnectionOptions.
    /// </summary>
    string IHttpConnectionOptions.Prefix => "";

    TimeSpan IHttpConnectionOptions.RequestTimeout => TimeSpan.FromSeconds(30);

    /// <summary>
    /// Gives dependent visibility: the validation mode needs UseHttps, and the thumbprint needs
    /// UseHttps plus the thumbprint mode. Any other property name is always visible.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool IsPropertyVisible(string propertyName)
    {
        switch (propertyName)
        {
            case nameof(CertificateValidationMode):
                return UseHttps;
            case nameof(CertificateThumbprint):
                return UseHttps && CertificateValidationMode == HttpRequestManager.CertificateValidationMode.CertificateThumbprint;
			default:
                return true;
        }
    }
}
