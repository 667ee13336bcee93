using System;
using System.Net;
using System.Net.Sockets;
using IXLAVO.AutoUpdate;
using IXLAVO.RPC;
using Xunit;

namespace Security.Tests
{
    public class AutoUpdateTests
    {
        private static UpdateRequestResponseV3 AskServer(ProductInfoV3 clientInfo)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var server = new RPCServer();
            new AutoUpdateSource(server).RegisterInterfaces();
            server.Start(new IPEndPoint(IPAddress.Loopback, port));
            var client = new ClientRPCConnection { SynchronousRequestTimeoutMS = 10000 };
            try
            {
                client.Connect("127.0.0.1", port);
                return client.GetDefaultHandler<IClientAutoUpdateV4>().GetUpdateInfoV3(clientInfo);
            }
            finally
            {
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void ClientOfSameVersionIsToldNoUpdateIsNeeded()
        {
            var response = AskServer(UpdateUtil.GetProductInfo());

            Assert.False(response.RequiresUpdate);
            Assert.False(response.RequiresDotNetUpdate);
            Assert.True(response.CanUpdate);
        }

        [Fact]
        public void ClientOfOtherVersionIsToldToUpdate()
        {
            var clientInfo = UpdateUtil.GetProductInfo();
            clientInfo.ProductVersion = "0.0.1";

            var response = AskServer(clientInfo);

            Assert.True(response.RequiresUpdate);
            Assert.False(response.RequiresDotNetUpdate);
        }

        [Fact]
        public void FileChunkOutsideDeploymentDirectoryIsRefused()
        {
            var context = new ClientAutoUpdateContextV4();

            Assert.Throws<UnauthorizedAccessException>(() => context.GetFileChunk("../../../../etc/hostname", 0, 4));
        }
    }
}
