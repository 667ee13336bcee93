/*
 * Works the port through a ModemDriver and copies each state the driver reports into a local
 * field. That field decides IsOpen, IsSuspended, Port and whether received data is passed on. Open
 * creates the driver, subscribes to its state changes and the port's data events, then calls
 * Connect. Close releases the driver at once when not open. Otherwise it detaches data events,
 * calls Answer and leaves the release to OnDriverStateChanged, which acts once Disconnected is
 * reported.
 */
using System.IO.Ports;

namespace Holders
{
	public sealed class ManagedSerialPortAdapter : SerialPortAdapterBase
	{
		private ModemDriver driver;
		private ModemDriver.ModemState state;
		/// <summary>
		/// Set by Close on the open path. After that, the next Disconnected report releases the
		/// driver.
		/// </summary>
		private bool closeRequested;
		public ManagedSerialPortAdapter(ControllerLink.ComPort settings) : base(settings)
		{
			state = ModemDriver.ModemState.Disconnected;
			closeRequested = false;
		}
		public ModemDriver Controller { get { return driver; } }
		/// <summary>
		/// Gets the underlying serial port.
		/// </summary>
		public override SerialPort Port { get { return state == ModemDriver.ModemState.Disconnected ? null : driver.Port; } }
		public override bool IsOpen => state == ModemDriver.ModemState.Closed;
		public override int BytesAvailable => !IsOpen ? 0 : Zephyr.Invoke(driver.Port);
		public override bool IsSuspended => state == ModemDriver.ModemState.Faulted;
		public override void Open()
		{
			driver = new ModemDriver(InstanceHolder013.Invoke(Settings), SingletonHolder0543.Invoke(Settings), SingletonHolder139.Invoke(Settings), Holder008.Invoke(Settings));
			driver.StateChanged += OnDriverStateChanged;
			InstanceHolder019.Invoke(driver.Port, OnPortDataReceived);
			driver.Connect(PortNameReader.Invoke(Settings), Holder0532.Invoke(Settings));
		}
		/// <summary>
		/// Data is dropped while the state is Disconnected. In any other state the event is
		/// forwarded.
		/// </summary>
		void OnPortDataReceived(object sender, SerialDataReceivedEventArgs e) { var handler = state == ModemDriver.ModemState.Disconnected ? null : DataReceivedHandler; if (handler != null) ProtectedSingletonHolder143.Invoke(handler, this, e); }
		/// <summary>
		/// Every state change is logged at Error level. The Faulted case also logs one more value
		/// taken from the driver.
		/// </summary>
		void OnDriverStateChanged(object sender, ModemDriver.StateChangedEventArgs e)
		{
			state = ControllerStateConverter.Invoke(e);
			if (state == ModemDriver.ModemState.Faulted)
				Holder055.Run(IXLAVO.Logging.LogLevel.Error, StringResources.GetString(33003), StringResources.GetString(33026), ModemDriver.DescribeState(state), SingletonHolder0964.Invoke(driver));
			else
				Holder055.Run(IXLAVO.Logging.LogLevel.Error, StringResources.GetString(33003), StringResources.GetString(33085), ModemDriver.DescribeState(state));
			// Unsubscribing before the release stops further state reports from reaching this
			// adapter. Clearing driver makes a later Close return early.
			if (closeRequested && state == ModemDriver.ModemState.Disconnected && driver != null)
			{
				driver.StateChanged -= OnDriverStateChanged;
				SingletonHolder0852.Invoke(driver);
				driver = null;
			}
		}
		public override int Read(byte[] buffer, int offset, int count)
		{
			return IsOpen ? Holder109.Invoke(driver.Port, buffer, offset, count) : 0;
		}
		public override void Close()
		{
			if (driver == null)
				return;
			if (IsOpen)
			{
				// The port can be null here, so data-event detaching is skipped in that case.
				if (driver.Port != null)
					ProtectedSingletonHolder144.Invoke(driver.Port, OnPortDataReceived);
				driver.Answer();
				closeRequested = true;
			}
			else
			{
				// When not open there is no pending Answer to wait for, so the driver is released
				// immediately.
				SingletonHolder0852.Invoke(driver);
				driver = null;
			}
		}
	}
}
