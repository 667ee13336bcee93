using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Threading;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using System.Net.Sockets;
using IXLAVO.Integriti.DbObjects;
using System.ComponentModel.DataAnnotations;
using Bindings;
using IXLAVO.Util.Translation;

namespace JacquesPlugin {
	/// <summary>
	/// Connection and monitoring settings for one intercom system, plus the workstation mappings
	/// that Call commands resolve against. The monitoring flags only take effect while the
	/// persisted connection is enabled.
	/// </summary>
	public class JacquesIntercomSystemData : ServerConnectionDetailsBase, IDynamicPropertyVisibility {
		[IRCategory("Connection")]
		[Display(GroupName = "Connection/")]
		[Label("Serial Number")]
		[IRDescription("The unique Serial Number assigned to the Integriti Jacques Plugin HLI in the Jacques Server configuration.\r\nThis must be configured in the Jacques Server prior to connecting to Jacques.")]
		public string SerialNumber { get; set; }

		/// <summary>
		/// The port the plug-in's HLI link to the server is started on (Jcc_HLI_Start).
		/// </summary>
		[IRCategory("Connection")]
		[Display(GroupName = "Connection/")]
		[Label("Port")]
		public int Port { get; set; }

		[IRCategory("Monitoring")]
		[Display(GroupName = "Monitoring/")]
		[IRDescription("Set to true to monitor calls that occur between Intercom Points in the Jacques system.\r\nCall events will only be received when the Persisted Connection is enabled.")]
		[Label("Monitor Calls")]
		public bool MonitorCalls { get; set; }

		[IRDescription("Set to true to monitor the state of Intercom Points in the Jacques System. This will monitor alarms that occur on Intercoms as well as when the state of devices change.\r\nIntercom State changes will only be received when the Persisted Connection is enabled.")]
		[Label("Monitor Intercom State")]
		[Display(GroupName = "Monitoring/")]
		[IRCategory("Monitoring")]
		public bool MonitorIntercomState { get; set; }

		/// <summary>
		/// Despite the label, this flag is named MonitorServerState, so any code that reads it by
		/// name must use that name.
		/// </summary>
		[IRCategory("Monitoring")]
		[Display(GroupName = "Monitoring/")]
		[Label("Monitor HLI Events/State")]
		[IRDescription("Set to true to monitor the state of the Jacques Plugin HLI's connection to the Jacques server and the call state of the Plugin HLI.\r\nServer state events will only be received when the Persisted Connection is enabled.")]
		public bool MonitorServerState { get; set; }

		[IRCategory("Monitoring")]
		[Display(GroupName = "Monitoring/")]
		[Label("Monitor Site Events")]
		[IRDescription("Set to true to monitor Site Events from the Jacques server.\r\nSite events will only be received when the Persisted Connection is enabled.")]
		public bool MonitorSiteEvents { get; set; }

		/// <summary>
		/// A set of mappings of Workstation Host Names to Jacques Intercom Tags. This allows specific intercoms to be associated with an Integriti workstation for use in Call commands.
		/// </summary>
		[IRCategory("Mappings")]
		[Display(GroupName = "Mappings/")]
		[Label("Workstation To Tag Map")]
		[IRDescription("A set of mappings of Workstation Host Names to Jacques Intercom Tags. This allows specific intercoms to be associated with an Integriti workstation for use in Call commands.")]
		public List<WorkstationToEndpointMapping> WorkstationToTagMapping { get; set; } = new List<WorkstationToEndpointMapping>();

		/// <summary>
		/// The host grid asks this for every property name. IntegrationId and ConnectionState are
		/// hidden here should the base class hold them, and every other property stays visible,
		/// including ones added later.
		/// </summary>
		public bool IsPropertyVisible(string propertyName) {
			// The base class holds neither member here, so they are named as text.
			if((propertyName == "IntegrationId") || (propertyName == "ConnectionState"))
				return false;

			return true;
		}
	}
}
namespace JacquesPlugin {
	/// <summary>
	/// Video overrides for a single intercom point. When OverrideIpAndPort is false, Address and
	/// Port are used only if the server supplies no video endpoint.
	/// </summary>
	public class JacquesIntercomPointSettings {
		[IRCategory("Video Settings")]
		[Display(GroupName = "Video Settings/")]
		[Label("Override IP Address and Port From Jacques Server")]
		[IRDescription("Select to use the selected IP Address and Port instead of the IP Address and Port provided by the Jacques server for viewing video. If \'False\', the selected IP Address and Port will only be used if the Jacques server has not provided an IP Address and Port for viewing video on.")]
		public bool OverrideIpAndPort { get; set; }

		[Label("Video IP Address")]
		[IRDescription("The IP Address to use when attempting to view video on the selected intercom.")]
		[Display(GroupName = "Video Settings/")]
		[IRCategory("Video Settings")]
		public string Address { get; set; }

		/// <summary>
		/// The port is kept as a string and the shown code never checks it. Whoever reads it must
		/// parse it and cope with empty or non-numeric text.
		/// </summary>
		[Label("Video Port")]
		[IRDescription("The Port to use when attempting to view video on the selected intercom.\r\nThis port should be configured in the firewalls of any Integriti Client Machine\'s that will be used to view video from the selected intercom to allow it to be used.")]
		[IRCategory("Video Settings")]
		[Display(GroupName = "Video Settings/")]
		public string Port { get; set; }

		// The viewer's stream credentials (JacquesDeviceViewer.Connect).
		public bool HasCredentials { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

	}

}
namespace Bindings {
	/// <summary>
	/// The constructor discards its argument, so the attribute carries no data at runtime.
	/// </summary>
	internal class AssemblyInfoAttribute : Attribute {
		public AssemblyInfoAttribute(string str) { }
	}
}
