/*
 * Carries event payloads about a service, keyed by its Guid: one type reports a running state with
 * optional extra text, the other a string of service data.
 */
using System;
using System.IO;
using System.Threading;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Transitions = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;
using Levels = IXLAVO.Integriti.DbObjects.ReviewBase.Levels;


namespace Singletons
{
	public class ServiceStateEventArgs : EventArgs
	{
		public Guid ServiceId { get; private set; }
		public RunningStates State { get; private set; }
		/// <summary>
		/// Unlike ServiceId and State, this has a public setter, so it can be changed after
		/// construction.
		/// </summary>
		public string ExtraInfo { get; set; }
		/// <summary>
		/// When extraInfo is omitted, ExtraInfo starts as null.
		/// </summary>
		public ServiceStateEventArgs(Guid serviceID, RunningStates state, string extraInfo = null)
		{
			ServiceId = serviceID;
			State = state;
			ExtraInfo = extraInfo;
		}
	}

	public class ServiceDataEventArgs : EventArgs
	{
		public Guid ServiceId { get; private set; }
		public string ServiceData { get; private set; }
		public ServiceDataEventArgs(Guid serviceID, string serviceData)
		{
			ServiceId = serviceID;
			ServiceData = serviceData;
		}
	}
}
