using System;

namespace Ixdalin.Vms.SDK.Internal
{
	/// <summary>
	/// Interface for server identification.
	/// </summary>
	internal interface IServerIdentifier
	{
		/// <summary>
		/// Gets the id of the main system.
		/// </summary>
		/// <returns>The id of the main system.</returns>
		Guid GetServerId();
	}
}
