/*
 * Viewer IPC request that wraps an AdvancedCCTVPtzControlRequest for a target processor type.
 */
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class SendPtzCommandIPCMessage : ViewerIPCMessage
	{
		/// <summary>
		/// Null until CommandParams is set.
		/// </summary>
		private AdvancedCCTVPtzControlRequest	m_ptzCommandParams;

		public SendPtzCommandIPCMessage(ProcessorType targetProcessorType) : base(targetProcessorType)
		{ }

		public override RequestType Type
		{
			get { return RequestType.SendPtzCommand; }
		}

		public AdvancedCCTVPtzControlRequest CommandParams
		{
			get { return m_ptzCommandParams; }
			set { m_ptzCommandParams = value; }
		}
	}
}
