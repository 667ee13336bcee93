/*
 * Serves a Modbus TCP slave whose four point tables are all backed by one shared
 * ModbusSlaveBridge. ModbusTcpHost sets up a listener on the given port and an NModbus factory.
 * Start wraps the bridge in a SlaveDataStore, registers it, and begins listening in the
 * background. Each point source forwards reads to a bridge call. Two of the sources also forward
 * writes, while the other two only log them. Stop cancels listening, releases the listener and
 * network, disposes the bridge and clears the fields that Start fills.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.Linq;
using NModbus;
using System.Collections.Generic;
using IXLAVO.Logging;



namespace Singletons
{
	/// <summary>
	/// Builds one source per table at construction, all holding the same bridge, and each property
	/// returns that same instance every time.
	/// </summary>
	public class SlaveDataStore : ISlaveDataStore
	{
		private readonly ModbusSlaveBridge _bridge;
		readonly CoilDiscreteSource _coils;
		readonly CoilInputSource _discreteInputs;
		readonly HoldingRegisterSource _holdingRegisters;
		readonly InputRegisterSource _inputRegisters;

		public SlaveDataStore(ModbusSlaveBridge bridge)
		{
			_bridge = bridge;
			_coils = new CoilDiscreteSource(_bridge);
			_discreteInputs = new CoilInputSource(_bridge);
			_holdingRegisters = new HoldingRegisterSource(_bridge);
			_inputRegisters = new InputRegisterSource(_bridge);
		}

		public IPointSource<bool> CoilDiscretes
		{
			get { return _coils; }
		}

		public IPointSource<bool> CoilInputs
		{
			get { return _discreteInputs; }
		}

		public IPointSource<ushort> HoldingRegisters
		{
			get { return _holdingRegisters; }
		}

		public IPointSource<ushort> InputRegisters
		{
			get { return _inputRegisters; }
		}
	}

	/// <summary>
	/// Reads are answered by the bridge's input-read call, and writes go to its coil-write call.
	/// </summary>
	public class CoilDiscreteSource : IPointSource<bool>
	{
		private readonly ModbusSlaveBridge _bridge;
		public CoilDiscreteSource(ModbusSlaveBridge bridge)
		{
			_bridge = bridge;
		}

		public bool[] ReadPoints(ushort startAddress, ushort numberOfPoints)
		{
			return _bridge.ReadInputs(startAddress, numberOfPoints);
		}

		public void WritePoints(ushort startAddress, bool[] points)
		{
			_bridge.WriteCoils(startAddress, points);
		}
	}

	public class CoilInputSource : IPointSource<bool>
	{
		private readonly ModbusSlaveBridge _bridge;
		public CoilInputSource(ModbusSlaveBridge bridge)
		{
			_bridge = bridge;
		}

		public bool[] ReadPoints(ushort startAddress, ushort numberOfPoints)
		{
			return _bridge.ReadCoils(startAddress, numberOfPoints);
		}

		/// <summary>
		/// The write is dropped and no exception is raised. The logged end is one past the last
		/// point, so a write of 3 points at 10 logs "10 to 13".
		/// </summary>
		public void WritePoints(ushort startAddress, bool[] points)
		{
			Log.Write(LogLevel.Message, $"Write detected on Discrete Inputs {startAddress}, But only Coil Discretes are Implemented. Nothing has been written. Request was to write inputs {startAddress} to {startAddress+points.Length}");
		}

	}

	public class HoldingRegisterSource : IPointSource<ushort>
	{
		private readonly ModbusSlaveBridge _bridge;
		public HoldingRegisterSource(ModbusSlaveBridge bridge)
		{
			_bridge = bridge;
		}

		public ushort[] ReadPoints(ushort startAddress, ushort numberOfPoints)
		{
			return _bridge.ReadInputRegisters(startAddress, numberOfPoints);
		}

		public void WritePoints(ushort startAddress, ushort[] points)
		{
			_bridge.WriteRegisters(startAddress, points);
		}
	}

	public class InputRegisterSource : IPointSource<ushort>
	{
		private readonly ModbusSlaveBridge _bridge;
		public InputRegisterSource(ModbusSlaveBridge bridge)
		{
			_bridge = bridge;
		}

		public ushort[] ReadPoints(ushort startAddress, ushort numberOfPoints)
		{
			return _bridge.ReadHoldingRegisters(startAddress, numberOfPoints);
		}

		/// <summary>
		/// As with the discrete-input writes, nothing reaches the bridge and only a log line
		/// records the request.
		/// </summary>
		public void WritePoints(ushort startAddress, ushort[] points)
		{
			Log.Write(LogLevel.Message, $"Write detected on Holding Registers {startAddress}, But only Holding Registers are Implemented. Nothing has been written. Request was to write registers {startAddress} to {startAddress+points.Length}");
		}
	}


	public class ModbusTcpHost
	{
		TcpListener listenerSocket;
		CancellationTokenSource _cancelSource;
		IModbusSlaveNetwork _modbusSlaveNetwork;
		ISlaveDataStore _slaveDataStore;
		IModbusSlave _slave;
		ModbusFactory _modbusFactory;
		private ModbusSlaveBridge _bridge;

		public ModbusTcpHost(ModbusSlaveBridge bridge, int port)
		{
			_cancelSource = new CancellationTokenSource();
			listenerSocket = new TcpListener(IPAddress.Any, port);
			this._bridge = bridge;
			// The empty list gives the factory no custom function services.
			List<IModbusFunctionService> functions = new List<IModbusFunctionService>();
			this._modbusFactory = new ModbusFactory(functions);
		}

		public bool Start()
		{
			try
			{
				// Any failure while building the network or slave is logged and reported as false
				// instead of being thrown to the caller.
				_modbusSlaveNetwork = _modbusFactory.CreateSlaveNetwork(listenerSocket);
				_slaveDataStore = new SlaveDataStore(this._bridge);
				// This slave is registered under unit id 1 and is the only slave added to the
				// network.
				_slave = _modbusFactory.CreateSlave(1, _slaveDataStore);
				_modbusSlaveNetwork.AddSlave(_slave);
				// ListenAsync is not awaited, so Start returns true once listening has begun, and
				// later listening errors do not reach this method.
				_modbusSlaveNetwork.ListenAsync(_cancelSource.Token).ContinueWith(t => { });
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.Error, ex, ex.Message);
				return false;
			}
			return true;
		}

		public void Stop()
		{
			//this ends the listening to the task created when you start listening
			_cancelSource.CancelAfter(0);
			_cancelSource.Dispose();
			_cancelSource = null;
			listenerSocket.Stop();
			listenerSocket = null;
			_modbusSlaveNetwork.Dispose();
			_modbusSlaveNetwork = null;
			_slave = null;
			_slaveDataStore = null;
			// The bridge handed to the constructor is disposed here, so callers must not use it
			// after Stop.
			this._bridge.Dispose();
			this._bridge = null;
		}
	}

}
