using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using SaltoPlugin;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The lock plug-in (056) through its host and description against a lock server on 127.0.0.1 that speaks
    /// the SHIP framing: a request is its length in ten characters and the XML; a reply is "STP/00/length/" and
    /// the XML.
    /// </summary>
    public class SaltoPluginTests
    {
        [Fact]
        public void ConnectionSendsFramedShipXmlAndReadsTheServersError()
        {
            var host = new SaltoTestSupport.Host();
            var description = SaltoTestSupport.Load(host);
            using (var server = new SaltoTestSupport.LockServer(request => "<RequestResponse><Exception><Code>7</Code><Message>No encoder</Message></Exception></RequestResponse>"))
            {
                var (device, instance) = SaltoTestSupport.Connect(description, server.Port, null);
                Assert.Contains(host.States, s => s.Item1 == DeviceState.Active);

                var request = new System.Xml.Linq.XElement("RequestCall", new System.Xml.Linq.XElement("RequestName", "DeleteKey"));
                var reply = instance.Connection.SendSaltoGenericRequest<SaltoEmptyRequestResponse>(request);

                Assert.True(reply.HasException);
                Assert.Equal("7", reply.Exception.Code);
                Assert.Equal("No encoder", reply.Exception.Message);
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><RequestCall><RequestName>DeleteKey", server.Requests.Single());
                SaltoPersistedConnection.StopPersistedConnection(device.ID);
            }
        }
    }
}
