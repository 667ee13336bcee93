using System;
using System.Net;
using System.Net.Sockets;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Modbus TCP slave (ModbusTcpHost over ModbusSlaveBridge, as ModbusTcpSlaveService starts it)
    /// answers Modbus reads on 127.0.0.1 from its entity state cache and stops listening when stopped.
    /// </summary>
    public class ModbusTcpSlaveServiceTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public ModbusTcpSlaveServiceTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Reads 8 discrete inputs from address 0 of unit 1 and returns the byte of bits.</summary>
        static byte ReadDiscreteInputs(int port)
        {
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, port);
                var stream = client.GetStream();
                stream.ReadTimeout = 10000;
                byte[] request = { 0, 1, 0, 0, 0, 6, 1, 2, 0, 0, 0, 8 };
                stream.Write(request, 0, request.Length);
                var reply = new byte[10];
                int read = 0;
                while (read < reply.Length)
                {
                    int n = stream.Read(reply, read, reply.Length - read);
                    Assert.True(n > 0, "connection closed");
                    read += n;
                }
                Assert.Equal(2, reply[7]);
                Assert.Equal(1, reply[8]);
                return reply[9];
            }
        }

        [Fact]
        public void SlaveHostAnswersModbusReadsFromTheStateCacheUntilStopped()
        {
            // The service's own start (ModbusTcpSlaveService.IsConnected) cannot be run here: its
            // state change is recorded as a review whose text is a hidden string (10844), which is
            // not shipped. No entity carries a Modbus register either: an insert of a controller or
            // custom field definition fails in the ORM and its error path reads a hidden string.
            // So the host is started with its bridge as the service's TryStart starts it.
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            manager.Messaging = manager.ConnectionManager.MessagingServices;
            var settings = new ModbusTcpSlaveServiceSettings { ID = Guid.NewGuid(), Name = "Modbus", PortNumber = FreePort(), CF_ReadDoorLocked = "ModbusDoorLocked" };

            var host = new ModbusTcpHost(new ModbusSlaveBridge(manager, settings), settings.PortNumber);
            Assert.True(host.Start());
            try
            {
                Assert.Equal(0, ReadDiscreteInputs(settings.PortNumber));
            }
            finally
            {
                host.Stop();
            }
            Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, settings.PortNumber));
        }
    }
}
