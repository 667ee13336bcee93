/*
 * Viewer IPC request that carries an export command for one device over a time window, together
 * with a preparation wait time, to a target processor type.
 */
using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class SendExportCommandIPCMessage : ViewerIPCMessage
	{
		private ExportCommand m_command;
		/// <summary>
		/// DateTimeOffset keeps each bound's UTC offset alongside the time; nothing here checks
		/// that StartTime precedes EndTime.
		/// </summary>
		private DateTimeOffset m_startTime;
		private DateTimeOffset m_endTime;
		/// <summary>
		/// Stored as given, with no range check.
		/// </summary>
		private TimeSpan m_exportPreperationWaitTime;
		private DeviceInfo m_deviceInfo;

		public SendExportCommandIPCMessage(ProcessorType targetProcessorType) : base(targetProcessorType)
		{ }

		public override RequestType Type
		{
			get { return RequestType.SendExportCommand; }
		}

		public ExportCommand Command
		{
			get { return m_command; }
			set { m_command = value; }
		}

		public DateTimeOffset StartTime
		{
			get { return m_startTime; }
			set { m_startTime = value; }
		}

		public DateTimeOffset EndTime
		{
			get { return m_endTime; }
			set { m_endTime = value; }
		}

		public TimeSpan ExportPreperationWaitTime
		{
			get { return m_exportPreperationWaitTime; }
			set { m_exportPreperationWaitTime = value; }
		}

		public DeviceInfo DeviceInfo
		{
			get { return m_deviceInfo; }
			set { m_deviceInfo = value; }
		}
	}
}
