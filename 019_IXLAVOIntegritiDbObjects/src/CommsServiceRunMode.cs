using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// A description for the way this service is to be run
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CommsServiceRunMode
	{
		/// <summary>
		/// AnySingleServer is 0, so a default value runs on any one server. Disabled is the last
		/// value, 3, not 0.
		/// </summary>
		[IRDescriptionAttribute("Automatically Run on Any Single Server")]
		AnySingleServer = 0,

		[IRDescriptionAttribute("Run on the Specified Server")]
		SpecifiedServer = 1,

		[IRDescriptionAttribute("Simultaneously Run on All Servers")]
		AllServers = 2,

		[IRDescriptionAttribute("Disabled")]
		Disabled = 3,
		// Names the client uses: the editor shows the server for Service; a Managed_Service one is not active.
		Service = SpecifiedServer, Managed_Service = Disabled
	}
}
