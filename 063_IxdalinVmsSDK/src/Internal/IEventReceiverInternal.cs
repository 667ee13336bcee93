using System.Collections.Generic;

namespace Ixdalin.Vms.SDK.Internal
{
	/// <summary>
	/// Interface for internal event receiving.
	/// </summary>
	internal interface IEventReceiverInternal
	{
		/// <summary>
		/// This method gets called via remoting by the Invoker-class whenever a subscribed serve event occurs.
		/// </summary>
		/// <param name="eventDataList">Serve event data wrapper.</param>
		void OnEvent(IEnumerable<EventData> eventDataList);
	}
}
