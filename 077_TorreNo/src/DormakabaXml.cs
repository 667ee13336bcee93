/*
 * Describes a Dormakaba client configuration as a tree of classes that XmlSerializer turns into
 * XML and back. A Client element holds Stream elements, each Stream holds KeyPlan and Gateway
 * elements, and each KeyPlan holds Master, TimeProfile, TimePro and Actuator elements. Scalar
 * settings travel as XML attributes, and child collections as repeated elements placed directly
 * inside their parent with no wrapping list element. The classes only store values; the one step
 * beyond that is the KeyPlan constructor, which copies a row version and name from a
 * DormakabaController.
 */
using System.Xml.Serialization;
using System;
using System.Xml;
using IXLAVO.Integriti.DbObjects.Partitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Controllers.Paxton.Net2;
using IXLAVO.Integriti.DbObjects.Controllers.Paxton.NetBox;
using IXLAVO.Integriti.DbObjects.WorkSchedules;
using IXLAVO.Integriti.DbObjects.Controllers.Dormakaba;
using System.Collections.Generic;
using IXLAVO.Util;
using DevExpress.Utils;
using IXLAVO.Integriti.Common;

namespace TorreNo
{
	#region DormakabaClient

	/// <summary>
	/// Root of the client settings tree. Each property is a plain get/set over its backing field,
	/// so values read from XML are stored exactly as parsed, and nothing is validated or
	/// cross-checked on assignment.
	/// </summary>
	[XmlType(TypeName = "Client")]
	public class DormakabaClient : DormakabaDataClass
	{
		#region Private variables

		private string _ClientName;
		private int _StreamCount;
		private string _StreamName1;
		private string _StreamName2;
		private string _ActiveStream;
		private int _ApplicationInterfaceCount;
		private string _PathForOrderFiles;
		private string _PathForParameterFiles;
		private string _PathForDebugFiles;
		private string _PathForBookingFiles;
		private string _PathForMirrorFiles;
		private string _PathForAvisoFiles;
		private string _PathForMasterRecordFiles;
		private string _PathForTransparentDataFiles;
		private string _PathForLEGICRecordFiles;
		private string _InstallationCode;
		private int _LegicConnectGetEventsInterval;
		private string _ClientExpanded;
		private DormakabaStream[] _Streams;

		#endregion Private variables

		#region Properties

		[XmlAttribute]
		public string ClientName
		{
			get { return _ClientName; }
			set
			{
				_ClientName = value;
			}
		}

		/// <summary>
		/// StreamCount is read and written as its own attribute. Nothing in this class derives it
		/// from, or compares it with, the number of entries in Streams, so changing Streams leaves
		/// it as it was.
		/// </summary>
		[XmlAttribute]
		public int StreamCount
		{
			get { return _StreamCount; }
			set
			{
				_StreamCount = value;
			}
		}

		/// <summary>
		/// The stream names and ActiveStream are independent strings; no code here checks that
		/// ActiveStream matches StreamName1, StreamName2 or any StreamName in Streams.
		/// </summary>
		[XmlAttribute]
		public string StreamName1
		{
			get { return _StreamName1; }
			set
			{
				_StreamName1 = value;
			}
		}

		[XmlAttribute]
		public string StreamName2
		{
			get { return _StreamName2; }
			set
			{
				_StreamName2 = value;
			}
		}

		[XmlAttribute]
		public string ActiveStream
		{
			get { return _ActiveStream; }
			set
			{
				_ActiveStream = value;
			}
		}

		[XmlAttribute]
		public int ApplicationInterfaceCount
		{
			get { return _ApplicationInterfaceCount; }
			set
			{
				_ApplicationInterfaceCount = value;
			}
		}

		[XmlAttribute]
		public string PathForOrderFiles
		{
			get { return _PathForOrderFiles; }
			set
			{
				_PathForOrderFiles = value;
			}
		}

		[XmlAttribute]
		public string PathForParameterFiles
		{
			get { return _PathForParameterFiles; }
			set
			{
				_PathForParameterFiles = value;
			}
		}

		[XmlAttribute]
		public string PathForDebugFiles
		{
			get { return _PathForDebugFiles; }
			set
			{
				_PathForDebugFiles = value;
			}
		}

		[XmlAttribute]
		public string PathForBookingFiles
		{
			get { return _PathForBookingFiles; }
			set
			{
				_PathForBookingFiles = value;
			}
		}

		[XmlAttribute]
		public string PathForMirrorFiles
		{
			get { return _PathForMirrorFiles; }
			set
			{
				_PathForMirrorFiles = value;
			}
		}

		[XmlAttribute]
		public string PathForAvisoFiles
		{
			get { return _PathForAvisoFiles; }
			set
			{
				_PathForAvisoFiles = value;
			}
		}

		[XmlAttribute]
		public string PathForMasterRecordFiles
		{
			get { return _PathForMasterRecordFiles; }
			set
			{
				_PathForMasterRecordFiles = value;
			}
		}

		[XmlAttribute]
		public string PathForTransparentDataFiles
		{
			get { return _PathForTransparentDataFiles; }
			set
			{
				_PathForTransparentDataFiles = value;
			}
		}

		[XmlAttribute]
		public string PathForLEGICRecordFiles
		{
			get { return _PathForLEGICRecordFiles; }
			set
			{
				_PathForLEGICRecordFiles = value;
			}
		}

		[XmlAttribute]
		public string InstallationCode
		{
			get { return _InstallationCode; }
			set
			{
				_InstallationCode = value;
			}
		}

		/// <summary>
		/// As an int attribute, this must be integer text such as "30" when deserializing. Text
		/// like "30s" makes XmlSerializer throw, while an absent attribute leaves 0.
		/// </summary>
		[XmlAttribute]
		public int LegicConnectGetEventsInterval
		{
			get { return _LegicConnectGetEventsInterval; }
			set
			{
				_LegicConnectGetEventsInterval = value;
			}
		}

		[XmlAttribute]
		public string ClientExpanded
		{
			get { return _ClientExpanded; }
			set
			{
				_ClientExpanded = value;
			}
		}

		/// <summary>
		/// Because of XmlElement, each stream is written as a Stream child directly under Client.
		/// For example, two streams give &lt;Client ...&gt;&lt;Stream .../&gt;&lt;Stream
		/// .../&gt;&lt;/Client&gt; rather than a nested Streams container.
		/// </summary>
		[XmlElement("Stream")]
		public DormakabaStream[] Streams
		{
			get { return _Streams; }
			set
			{
				_Streams = value;
			}
		}

		#endregion Properties

	}

	#endregion DormakabaClient

	#region DormakabaStream

	/// <summary>
	/// One stream's settings, nested in Client. Flags such as DebugFileEnabled or EncryptionEnabled
	/// are strings, so whatever text the XML holds is kept as is, and nothing here turns it into a
	/// boolean.
	/// </summary>
	[XmlType(TypeName = "Stream")]
	public class DormakabaStream : DormakabaDataClass
	{
		#region Private variables

		private string _StreamName;
		private string _Description;
		private string _DebugFileEnabled;
		private string _MaxDebugDays;
		private string _DebugLevel;
		private string _BookingFileEnabled;
		private string _BookingFile;
		private string _MaxNonBookingDays;
		private string _MultipleApplicationInterfacesEnabled;
		private string _ApplicationInterfaceEnabled;
		private string _ApplicationInterfaceIPAddress;
		private string _ApplicationInterfaceDNSName;
		private int _ApplicationInterfacePort;
		private int _ApplicationInterfaceTimeout;
		private int _ApplicationInterfaceConnectInterval;
		private int _ApplicationInterfaceMaxConnectRepeat;
		private string _Blacklist;
		private string _SwitchOperatingModeOnShutdownEnabled;
		private string _OperatingModeOnShutdown;
		private string _EncryptionEnabled;
		private string _EncryptionKeyChangeInterval;
		private string _DebugConsoleOutputEnabled;
		private string _DataAcknowledgementEnabled;
		private string _RMICommunicationPort;
		private string _StreamExpanded;
		private List<DormakabaKeyPlan> _KeyPlans;
		private List<DormakabaGateway> _Gateways;

		#endregion Private variables

		#region Properties

		/// <summary>
		/// The stream kinds the settings checks name ("Access and Alarm Stream", "Gateway Stream").
		/// </summary>
		public enum DormakabaStreamType
		{
			AccessAndAlarmStream,
			GatewayStream
		}

		/// <summary>
		/// The property name differs from the XML name: the attribute is called StreamType and
		/// carries the enum member name as text, e.g. StreamType="GatewayStream". When the
		/// attribute is missing, the property keeps the enum's first value, AccessAndAlarmStream.
		/// Text matching neither member makes deserialization fail.
		/// </summary>
		[XmlAttribute("StreamType")]
		public DormakabaStreamType mDormakabaStreamType { get; set; }

		[XmlAttribute]
		public string StreamName
		{
			get { return _StreamName; }
			set
			{
				_StreamName = value;
			}
		}

		[XmlAttribute]
		public string Description
		{
			get { return _Description; }
			set
			{
				_Description = value;
			}
		}

		[XmlAttribute]
		public string DebugFileEnabled
		{
			get { return _DebugFileEnabled; }
			set
			{
				_DebugFileEnabled = value;
			}
		}

		[XmlAttribute]
		public string MaxDebugDays
		{
			get { return _MaxDebugDays; }
			set
			{
				_MaxDebugDays = value;
			}
		}

		[XmlAttribute]
		public string DebugLevel
		{
			get { return _DebugLevel; }
			set
			{
				_DebugLevel = value;
			}
		}

		[XmlAttribute]
		public string BookingFileEnabled
		{
			get { return _BookingFileEnabled; }
			set
			{
				_BookingFileEnabled = value;
			}
		}

		[XmlAttribute]
		public string BookingFile
		{
			get { return _BookingFile; }
			set
			{
				_BookingFile = value;
			}
		}

		[XmlAttribute]
		public string MaxNonBookingDays
		{
			get { return _MaxNonBookingDays; }
			set
			{
				_MaxNonBookingDays = value;
			}
		}

		[XmlAttribute]
		public string MultipleApplicationInterfacesEnabled
		{
			get { return _MultipleApplicationInterfacesEnabled; }
			set
			{
				_MultipleApplicationInterfacesEnabled = value;
			}
		}

		[XmlAttribute]
		public string ApplicationInterfaceEnabled
		{
			get { return _ApplicationInterfaceEnabled; }
			set
			{
				_ApplicationInterfaceEnabled = value;
			}
		}

		[XmlAttribute]
		public string ApplicationInterfaceIPAddress
		{
			get { return _ApplicationInterfaceIPAddress; }
			set
			{
				_ApplicationInterfaceIPAddress = value;
			}
		}

		[XmlAttribute]
		public string ApplicationInterfaceDNSName
		{
			get { return _ApplicationInterfaceDNSName; }
			set
			{
				_ApplicationInterfaceDNSName = value;
			}
		}

		/// <summary>
		/// Port, timeout, connect interval and max repeat are ints, unlike the string-typed
		/// RMICommunicationPort, so only these four need valid integer text when read. No range is
		/// checked, so a port such as 70000 is accepted.
		/// </summary>
		[XmlAttribute]
		public int ApplicationInterfacePort
		{
			get { return _ApplicationInterfacePort; }
			set
			{
				_ApplicationInterfacePort = value;
			}
		}

		[XmlAttribute]
		public int ApplicationInterfaceTimeout
		{
			get { return _ApplicationInterfaceTimeout; }
			set
			{
				_ApplicationInterfaceTimeout = value;
			}
		}

		[XmlAttribute]
		public int ApplicationInterfaceConnectInterval
		{
			get { return _ApplicationInterfaceConnectInterval; }
			set
			{
				_ApplicationInterfaceConnectInterval = value;
			}
		}

		[XmlAttribute]
		public int ApplicationInterfaceMaxConnectRepeat
		{
			get { return _ApplicationInterfaceMaxConnectRepeat; }
			set
			{
				_ApplicationInterfaceMaxConnectRepeat = value;
			}
		}

		[XmlAttribute]
		public string Blacklist
		{
			get { return _Blacklist; }
			set
			{
				_Blacklist = value;
			}
		}

		[XmlAttribute]
		public string SwitchOperatingModeOnShutdownEnabled
		{
			get { return _SwitchOperatingModeOnShutdownEnabled; }
			set
			{
				_SwitchOperatingModeOnShutdownEnabled = value;
			}
		}

		[XmlAttribute]
		public string OperatingModeOnShutdown
		{
			get { return _OperatingModeOnShutdown; }
			set
			{
				_OperatingModeOnShutdown = value;
			}
		}

		[XmlAttribute]
		public string EncryptionEnabled
		{
			get { return _EncryptionEnabled; }
			set
			{
				_EncryptionEnabled = value;
			}
		}

		[XmlAttribute]
		public string EncryptionKeyChangeInterval
		{
			get { return _EncryptionKeyChangeInterval; }
			set
			{
				_EncryptionKeyChangeInterval = value;
			}
		}

		[XmlAttribute]
		public string DebugConsoleOutputEnabled
		{
			get { return _DebugConsoleOutputEnabled; }
			set
			{
				_DebugConsoleOutputEnabled = value;
			}
		}

		[XmlAttribute]
		public string DataAcknowledgementEnabled
		{
			get { return _DataAcknowledgementEnabled; }
			set
			{
				_DataAcknowledgementEnabled = value;
			}
		}

		[XmlAttribute]
		public string RMICommunicationPort
		{
			get { return _RMICommunicationPort; }
			set
			{
				_RMICommunicationPort = value;
			}
		}

		[XmlAttribute]
		public string StreamExpanded
		{
			get { return _StreamExpanded; }
			set
			{
				_StreamExpanded = value;
			}
		}

		/// <summary>
		/// Each key plan becomes a KeyPlan child element of the Stream. When the list is null on
		/// writing, no KeyPlan elements are emitted.
		/// </summary>
		[XmlElement("KeyPlan")]
		public List<DormakabaKeyPlan> KeyPlans
		{
			get { return _KeyPlans; }
			set
			{
				_KeyPlans = value;
			}
		}

		[XmlElement("Gateway")]
		public List<DormakabaGateway> Gateways
		{
			get { return _Gateways; }
			set
			{
				_Gateways = value;
			}
		}

		#endregion Properties
	}

	#endregion DormakabaStream

	#region DormakabaKeyPlan

	/// <summary>
	/// A key plan inside a Stream: name, whitelist mode and time zone attributes plus Master,
	/// TimeProfile, TimePro and Actuator child elements.
	/// </summary>
	[XmlType(TypeName = "KeyPlan")]
	public class DormakabaKeyPlan : DormakabaDataClass
	{
		#region Private variables

		private long _RowVersion;
		/// <summary>
		/// Starts at -1, so a key plan built by either constructor, or read from XML without an
		/// Index attribute, carries -1. A deserialized Index="3" replaces it with 3.
		/// </summary>
		private int _Index = -1;
		private string _Name;
		private string _WhitelistMode;
		private int _TimeZone;
		private string _TimeZoneId;
		private List<DormakabaMaster> _Masters;
		private List<DormakabaTimeProfile> _TimeProfiles;
		private List<DormakabaTimePro> _TimePros;
		private List<DormakabaActuator> _Actuators;

		#endregion Private variables

		#region Constructors

		public DormakabaKeyPlan()
		{
			// required for serialization and deserialization
		}

		/// <summary>
		/// Copies only RowVersion and Name from the controller. Index stays -1 and every child list
		/// stays null, so callers that add Masters, TimeProfiles, TimePros or Actuators must create
		/// the lists first. A null controller throws NullReferenceException on the first line.
		/// </summary>
		public DormakabaKeyPlan(DormakabaController controller)
		{
			RowVersion = controller.RowVersion;
			Name = controller.Name;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// XmlIgnore keeps RowVersion out of the XML, so it lives only in memory. A key plan
		/// created from a controller keeps the controller's value, but one read back from XML has
		/// 0.
		/// </summary>
		[XmlIgnore]
		public long RowVersion
		{
			get { return _RowVersion; }
			set
			{
				_RowVersion = value;
			}
		}

		[XmlAttribute]
		public int Index
		{
			get { return _Index; }
			set
			{
				_Index = value;
			}
		}

		[XmlAttribute]
		public string Name
		{
			get { return _Name; }
			set
			{
				_Name = value;
			}
		}

		[XmlAttribute]
		public string WhitelistMode
		{
			get { return _WhitelistMode; }
			set
			{
				_WhitelistMode = value;
			}
		}

		[XmlAttribute]
		public int TimeZone
		{
			get { return _TimeZone; }
			set
			{
				_TimeZone = value;
			}
		}

		[XmlAttribute]
		public string TimeZoneId
		{
			get { return _TimeZoneId; }
			set
			{
				_TimeZoneId = value;
			}
		}

		/// <summary>
		/// Like the other lists here, each entry becomes a repeated Master element directly under
		/// KeyPlan. Assigning a list replaces the reference rather than copying its entries.
		/// </summary>
		[XmlElement("Master")]
		public List<DormakabaMaster> Masters
		{
			get { return _Masters; }
			set
			{
				_Masters = value;
			}
		}

		[XmlElement("TimeProfile")]
		public List<DormakabaTimeProfile> TimeProfiles
		{
			get { return _TimeProfiles; }
			set
			{
				_TimeProfiles = value;
			}
		}

		[XmlElement("TimePro")]
		public List<DormakabaTimePro> TimePros
		{
			get { return _TimePros; }
			set
			{
				_TimePros = value;
			}
		}

		[XmlElement("Actuator")]
		public List<DormakabaActuator> Actuators
		{
			get { return _Actuators; }
			set
			{
				_Actuators = value;
			}
		}

		#endregion Properties
	}

	#endregion DormakabaKeyPlan
}
