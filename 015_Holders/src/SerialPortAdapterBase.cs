/*
 * Common base for serial adapters: keeps the link settings given at construction, exposes a public
 * DataReceivedHandler field, and declares the port, open, read and state members each adapter
 * supplies.
 */
using System.IO.Ports;

namespace Holders
{
	public abstract class SerialPortAdapterBase
	{
		protected ControllerLink.ComPort Settings;
		/// <summary>
		/// Gets the underlying serial port.
		/// </summary>
		public abstract SerialPort Port{get;}
		public abstract bool IsOpen{get;}
		public abstract void Open();
		public abstract void Close();
		public abstract int BytesAvailable{get;}
		public abstract bool IsSuspended{get;}
		public abstract int Read(byte[] buffer, int offset, int count);
		/// <summary>
		/// Public field, not an event. Derived adapters copy it to a local before invoking it, with
		/// themselves passed along.
		/// </summary>
		public SerialDataReceivedEventHandler DataReceivedHandler;
		public SerialPortAdapterBase(ControllerLink.ComPort settings)
		{
			Settings = settings;
		}
	}
}
