/*
 * Viewer IPC request that carries an audio command with an integer argument to a target processor
 * type.
 */
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class SendAudioCommandIPCMessage : ViewerIPCMessage
	{
		private AudioCommand m_command;
		private int m_argument;

		public SendAudioCommandIPCMessage(ProcessorType targetProcessorType) : base(targetProcessorType)
		{ }

		/// <summary>
		/// SendAudioCommandIPCMessageReply reports this same RequestType value.
		/// </summary>
		public override RequestType Type
		{
			get { return RequestType.SendAudioCommand; }
		}

		public AudioCommand Command
		{
			get { return m_command; }
			set { m_command = value; }
		}

		public int Argument
		{
			get { return m_argument; }
			set { m_argument = value; }
		}
	}
}
