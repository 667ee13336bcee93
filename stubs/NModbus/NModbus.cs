// Stand-in for the NModbus library: a Modbus TCP slave network that answers function codes 1-6, 15 and 16
// from a slave's data store. Only the types and members that Security calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace NModbus
{
    public interface IPointSource<T>
    {
        T[] ReadPoints(ushort startAddress, ushort numberOfPoints);
        void WritePoints(ushort startAddress, T[] points);
    }

    public interface ISlaveDataStore
    {
        IPointSource<bool> CoilDiscretes { get; }
        IPointSource<bool> CoilInputs { get; }
        IPointSource<ushort> HoldingRegisters { get; }
        IPointSource<ushort> InputRegisters { get; }
    }

    /// <summary>A function the slave answers besides the standard ones (Security adds none, so none is handled).</summary>
    public interface IModbusFunctionService
    {
    }

    public interface IModbusSlave
    {
        byte UnitId { get; }
        ISlaveDataStore DataStore { get; }
    }

    public interface IModbusSlaveNetwork : IDisposable
    {
        void AddSlave(IModbusSlave slave);
        Task ListenAsync(CancellationToken cancellationToken = default);
    }

    public class ModbusFactory
    {
        public ModbusFactory(IEnumerable<IModbusFunctionService> functions = null)
        {
        }

        public IModbusSlaveNetwork CreateSlaveNetwork(TcpListener tcpListener) => new ModbusTcpSlaveNetwork(tcpListener);

        public IModbusSlave CreateSlave(byte unitId, ISlaveDataStore dataStore = null) => new ModbusSlave(unitId, dataStore);

        private sealed class ModbusSlave : IModbusSlave
        {
            public ModbusSlave(byte unitId, ISlaveDataStore dataStore)
            {
                UnitId = unitId;
                DataStore = dataStore ?? throw new ArgumentNullException(nameof(dataStore));
            }

            public byte UnitId { get; }
            public ISlaveDataStore DataStore { get; }
        }
    }

    internal sealed class ModbusTcpSlaveNetwork : IModbusSlaveNetwork
    {
        private const byte IllegalFunction = 1, IllegalDataAddress = 2, IllegalDataValue = 3, SlaveDeviceFailure = 4;
        private readonly TcpListener _listener;
        private readonly ConcurrentDictionary<byte, IModbusSlave> _slaves = new ConcurrentDictionary<byte, IModbusSlave>();
        private readonly ConcurrentDictionary<TcpClient, bool> _clients = new ConcurrentDictionary<TcpClient, bool>();

        public ModbusTcpSlaveNetwork(TcpListener listener)
        {
            _listener = listener ?? throw new ArgumentNullException(nameof(listener));
        }

        public void AddSlave(IModbusSlave slave) => _slaves[slave.UnitId] = slave;

        public async Task ListenAsync(CancellationToken cancellationToken = default)
        {
            _listener.Start();
            using (cancellationToken.Register(() => _listener.Stop()))
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    TcpClient client;
                    try
                    {
                        client = await _listener.AcceptTcpClientAsync();
                    }
                    catch (Exception) when (cancellationToken.IsCancellationRequested)
                    {
                        throw new OperationCanceledException(cancellationToken);
                    }
                    _clients[client] = true;
                    _ = ServeAsync(client);
                }
            }
            cancellationToken.ThrowIfCancellationRequested();
        }

        public void Dispose()
        {
            foreach (var client in _clients.Keys) client.Close();
            _clients.Clear();
        }

        private async Task ServeAsync(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var header = new byte[7];
                    while (true)
                    {
                        if (!await ReadExactlyAsync(stream, header, 7)) return;
                        int length = (header[4] << 8) | header[5];
                        if (length < 2 || length > 260) return;
                        var pdu = new byte[length - 1];
                        if (!await ReadExactlyAsync(stream, pdu, pdu.Length)) return;
                        // Requests with another protocol id or for a unit id not served get no answer.
                        if (header[2] != 0 || header[3] != 0 || !_slaves.TryGetValue(header[6], out var slave)) continue;
                        var response = Handle(pdu, slave.DataStore);
                        var frame = new byte[7 + response.Length];
                        Buffer.BlockCopy(header, 0, frame, 0, 4);
                        frame[4] = (byte)((response.Length + 1) >> 8);
                        frame[5] = (byte)(response.Length + 1);
                        frame[6] = header[6];
                        Buffer.BlockCopy(response, 0, frame, 7, response.Length);
                        await stream.WriteAsync(frame, 0, frame.Length);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                _clients.TryRemove(client, out _);
            }
        }

        private byte[] Handle(byte[] pdu, ISlaveDataStore store)
        {
            byte function = pdu[0];
            try
            {
                switch (function)
                {
                    case 1:
                    case 2:
                    {
                        if (pdu.Length != 5) return Error(function, IllegalDataValue);
                        ushort start = Word(pdu, 1), count = Word(pdu, 3);
                        if (count < 1 || count > 2000) return Error(function, IllegalDataValue);
                        var bits = (function == 1 ? store.CoilDiscretes : store.CoilInputs).ReadPoints(start, count);
                        var response = new byte[2 + (count + 7) / 8];
                        response[0] = function;
                        response[1] = (byte)(response.Length - 2);
                        for (int i = 0; i < count; i++)
                            if (bits[i]) response[2 + i / 8] |= (byte)(1 << (i % 8));
                        return response;
                    }
                    case 3:
                    case 4:
                    {
                        if (pdu.Length != 5) return Error(function, IllegalDataValue);
                        ushort start = Word(pdu, 1), count = Word(pdu, 3);
                        if (count < 1 || count > 125) return Error(function, IllegalDataValue);
                        var registers = (function == 3 ? store.HoldingRegisters : store.InputRegisters).ReadPoints(start, count);
                        var response = new byte[2 + count * 2];
                        response[0] = function;
                        response[1] = (byte)(count * 2);
                        for (int i = 0; i < count; i++)
                        {
                            response[2 + i * 2] = (byte)(registers[i] >> 8);
                            response[3 + i * 2] = (byte)registers[i];
                        }
                        return response;
                    }
                    case 5:
                    {
                        if (pdu.Length != 5) return Error(function, IllegalDataValue);
                        ushort value = Word(pdu, 3);
                        if (value != 0xFF00 && value != 0) return Error(function, IllegalDataValue);
                        store.CoilDiscretes.WritePoints(Word(pdu, 1), new[] { value == 0xFF00 });
                        return pdu;
                    }
                    case 6:
                    {
                        if (pdu.Length != 5) return Error(function, IllegalDataValue);
                        store.HoldingRegisters.WritePoints(Word(pdu, 1), new[] { Word(pdu, 3) });
                        return pdu;
                    }
                    case 15:
                    {
                        if (pdu.Length < 6) return Error(function, IllegalDataValue);
                        ushort start = Word(pdu, 1), count = Word(pdu, 3);
                        if (count < 1 || pdu[5] != (count + 7) / 8 || pdu.Length != 6 + pdu[5]) return Error(function, IllegalDataValue);
                        var bits = new bool[count];
                        for (int i = 0; i < count; i++) bits[i] = (pdu[6 + i / 8] & (1 << (i % 8))) != 0;
                        store.CoilDiscretes.WritePoints(start, bits);
                        return pdu.Take(5).ToArray();
                    }
                    case 16:
                    {
                        if (pdu.Length < 6) return Error(function, IllegalDataValue);
                        ushort start = Word(pdu, 1), count = Word(pdu, 3);
                        if (count < 1 || pdu[5] != count * 2 || pdu.Length != 6 + pdu[5]) return Error(function, IllegalDataValue);
                        var registers = new ushort[count];
                        for (int i = 0; i < count; i++) registers[i] = Word(pdu, 6 + i * 2);
                        store.HoldingRegisters.WritePoints(start, registers);
                        return pdu.Take(5).ToArray();
                    }
                    default:
                        return Error(function, IllegalFunction);
                }
            }
            catch (IndexOutOfRangeException)
            {
                return Error(function, IllegalDataAddress);
            }
            catch (ArgumentException)
            {
                return Error(function, IllegalDataAddress);
            }
            catch (Exception)
            {
                return Error(function, SlaveDeviceFailure);
            }
        }

        private static ushort Word(byte[] data, int offset) => (ushort)((data[offset] << 8) | data[offset + 1]);

        private static byte[] Error(byte function, byte code) => new[] { (byte)(function | 0x80), code };

        private static async Task<bool> ReadExactlyAsync(NetworkStream stream, byte[] buffer, int count)
        {
            for (int read = 0; read < count;)
            {
                int n = await stream.ReadAsync(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }
    }
}
