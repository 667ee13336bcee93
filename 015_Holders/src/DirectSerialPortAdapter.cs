/*
 * Adapts a SerialPort made from the stored settings to the base adapter's members. Open builds the
 * port from several settings values, attaches OnPortDataReceived and then makes one more call on
 * the port. Read and BytesAvailable pass through to the port only while IsOpen holds.
 * Received-data events go to DataReceivedHandler with this adapter passed along.
 */
using System.IO.Ports;

namespace Holders
{
	public sealed class DirectSerialPortAdapter : SerialPortAdapterBase
	{
		protected SerialPort OpenPort;
		public DirectSerialPortAdapter(ControllerLink.ComPort settings) : base(settings)
		{
		}
		/// <summary>
		/// Gets the underlying serial port.
		/// </summary>
		public override SerialPort Port { get { return OpenPort; } }
		public override bool IsOpen => OpenPort != null && SingletonHolder72.Invoke(OpenPort);
		/// <summary>
		/// Returns 0 when there is no open port, so callers can poll it before Open or after Close.
		/// </summary>
		public override int BytesAvailable => !IsOpen ? 0 : Zephyr.Invoke(OpenPort);
		/// <summary>
		/// This adapter never reports a suspended state.
		/// </summary>
		public override bool IsSuspended => false;
		public override void Close()
		{
			if (OpenPort == null)
				return;
			ProtectedSingletonHolder144.Invoke(OpenPort, new SerialDataReceivedEventHandler(OnPortDataReceived));
			// Any exception here is swallowed, so the last call still runs and OpenPort is still
			// cleared.
			try
			{
				Holder068.Invoke(OpenPort);
			} catch { }
			Petrel.Invoke(OpenPort);
			OpenPort = null;
		}
		public override void Open()
		{
			OpenPort = SingletonHolder1284.Run(PortNameReader.Invoke(Settings), Holder103.Invoke(Settings), InstanceHolder013.Invoke(Settings), SingletonHolder0543.Invoke(Settings), SingletonHolder139.Invoke(Settings));
			InstanceHolder019.Invoke(OpenPort, new SerialDataReceivedEventHandler(OnPortDataReceived));
			ProtectedSingletonHolder129.Invoke(OpenPort);
		}
		public override int Read(byte[] buffer, int offset, int count)
		{
			return !IsOpen ? 0 : Holder109.Invoke(OpenPort, buffer, offset, count);
		}
		/// <summary>
		/// The handler is copied to a local first, so a change to the field between the null check
		/// and the call can't cause a null invocation.
		/// </summary>
		void OnPortDataReceived(object sender, SerialDataReceivedEventArgs e) { var handler = DataReceivedHandler; if (handler != null) ProtectedSingletonHolder143.Invoke(handler, this, e); }
	}
}
