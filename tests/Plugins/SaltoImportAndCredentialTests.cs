using System;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using SaltoPlugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The lock plug-in's (056) commands (imports, key deletion at an encoder) and external credentials, through its
    /// host and description, against a lock server on 127.0.0.1 (SaltoTestSupport).
    /// </summary>
    public class SaltoImportAndCredentialTests
    {
        private const string AuditRefused = "<RequestResponse><Exception><Code>1</Code><Message>No audit</Message></Exception></RequestResponse>";

        [Fact]
        public void DeleteKeyViaEncoderSendsTheEncoderAndReportsTheServersError()
        {
            var description = SaltoTestSupport.Load(new SaltoTestSupport.Host());
            using (var server = new SaltoTestSupport.LockServer(request => "<RequestResponse><Exception><Code>12</Code><Message>Encoder busy</Message></Exception></RequestResponse>"))
            {
                var (device, instance) = SaltoTestSupport.Connect(description, server.Port, new SaltoTestSupport.TestApi());
                try
                {
                    var command = IntegrationSerializeHelper.SerializeItem(new DeleteKeyViaEncoderData { EncoderID = "ENC1" });
                    var error = Assert.Throws<Exception>(() => description.InvokeCommand(device, 1, command));

                    Assert.Equal("Error when trying to Delete Key with Date ENC1. 12. Description: Encoder busy", error.Message);
                    var sent = System.Xml.Linq.XElement.Parse(server.Requests.Single().Substring(server.Requests.Single().IndexOf("?>") + 2));
                    Assert.Equal("RequestCall", sent.Name.LocalName);
                    Assert.Equal("DeleteKey", (string)sent.Element("RequestName"));
                    Assert.Equal("ENC1", (string)sent.Element("Params").Element("EncoderID"));
                }
                finally { SaltoPersistedConnection.StopPersistedConnection(device.ID); }
            }
        }

        [Fact]
        public void DoorImportPagesThroughTheServersDoorsAndCreatesEachOnTheLockController()
        {
            var api = new SaltoTestSupport.TestApi();
            var controller = new SaltoController(7);
            api.Save(controller);
            var description = SaltoTestSupport.Load(new SaltoTestSupport.Host());
            using (var server = new SaltoTestSupport.LockServer(request =>
                !request.Contains("<NameType>SaltoDBDoors</NameType>") ? AuditRefused
                : !request.Contains("<ExtDoorID>D100</ExtDoorID>")
                    ? "<RequestResponse><Params><EOF>0</EOF><SaltoDBDoorList><SaltoDBDoor><ExtDoorID>D100</ExtDoorID><Name>Front</Name><OpenTime>6</OpenTime></SaltoDBDoor></SaltoDBDoorList></Params></RequestResponse>"
                    : "<RequestResponse><Params><EOF>1</EOF><SaltoDBDoorList><SaltoDBDoor><ExtDoorID>D200</ExtDoorID><Name>Back</Name></SaltoDBDoor></SaltoDBDoorList></Params></RequestResponse>"))
            {
                var (device, instance) = SaltoTestSupport.Connect(description, server.Port, api);
                try
                {
                    Assert.True(instance.Start());
                    // Start finds the lock server's controllers by their system device, which the ORM compares by
                    // id and the in-memory store by reference; the id is added as Start adds it.
                    instance.RelatedControllerIDs.Add(controller.ID);

                    Assert.True(description.InvokeCommand(device, 2, null));

                    var doors = api.Store.OfType<Door>().OrderBy(d => d.Number).ToList();
                    Assert.Equal(new[] { "Front", "Back" }, doors.Select(d => d.Name));
                    Assert.Equal(new[] { 1, 2 }, doors.Select(d => d.Number));
                    Assert.All(doors, d => Assert.Equal(controller.ID, d.ControllerID));
                    var configuration = Assert.IsType<IXLAVO.Integriti.DbObjects.Doors.SaltoDoorConfiguration>(doors[0].Configuration);
                    Assert.Equal(TimeSpan.FromSeconds(6), configuration.UnlockTimeStandard);
                    Assert.Equal("D100", configuration.SaltoExternalID);
                    Assert.Equal(new[] { "D100", "D200" }, doors.Select(d => api.Store.OfType<ThirdPartyEntityId>().Single(l => l.Entity_ID == d.ID && l.IntegratedDevice_ID == device.ID).ThirdPartyId));
                }
                finally { SaltoPersistedConnection.StopPersistedConnection(device.ID); }
            }
        }

        [Fact]
        public void UserImportCreatesAUserOnceAndLinksIt()
        {
            var api = new SaltoTestSupport.TestApi();
            var description = SaltoTestSupport.Load(new SaltoTestSupport.Host());
            using (var server = new SaltoTestSupport.LockServer(request =>
                request.Contains("<NameType>SaltoDBUsers</NameType>")
                    ? "<RequestResponse><Params><EOF>1</EOF><SaltoDBUserList><SaltoDBUser><ExtUserID>U7</ExtUserID><FirstName>Ann</FirstName><LastName>Lee</LastName></SaltoDBUser></SaltoDBUserList></Params></RequestResponse>"
                    : AuditRefused))
            {
                var (device, instance) = SaltoTestSupport.Connect(description, server.Port, api);
                try
                {
                    Assert.True(instance.Start());

                    Assert.True(description.InvokeCommand(device, 3, null));
                    Assert.True(description.InvokeCommand(device, 3, null));

                    var user = api.Store.OfType<User>().Single();
                    Assert.Equal("Ann", user.FirstName);
                    Assert.Equal("Lee", user.SecondName);
                    var link = api.Store.OfType<ThirdPartyEntityId>().Single();
                    Assert.Equal("U7", link.ThirdPartyId);
                    Assert.Equal(user.ID, link.Entity_ID);
                }
                finally { SaltoPersistedConnection.StopPersistedConnection(device.ID); }
            }
        }

        [Fact]
        public void UserImportReadsAReplySentInTwoPartsAndKeepsAccentedNames()
        {
            var api = new SaltoTestSupport.TestApi();
            var description = SaltoTestSupport.Load(new SaltoTestSupport.Host());
            using (var server = new SaltoTestSupport.LockServer(request =>
                request.Contains("<NameType>SaltoDBUsers</NameType>")
                    ? "<RequestResponse><Params><EOF>1</EOF><SaltoDBUserList><SaltoDBUser><ExtUserID>U8</ExtUserID><FirstName>Zoë</FirstName><LastName>Müller</LastName></SaltoDBUser></SaltoDBUserList></Params></RequestResponse>"
                    : AuditRefused, split: true))
            {
                var (device, instance) = SaltoTestSupport.Connect(description, server.Port, api);
                try
                {
                    Assert.True(instance.Start());

                    Assert.True(description.InvokeCommand(device, 3, null));

                    var user = api.Store.OfType<User>().Single();
                    Assert.Equal("Zoë", user.FirstName);
                    Assert.Equal("Müller", user.SecondName);
                }
                finally { SaltoPersistedConnection.StopPersistedConnection(device.ID); }
            }
        }

        [Fact]
        public void CurrentCredentialsReadTheLinkedMobileUserFromTheLockServer()
        {
            var api = new SaltoTestSupport.TestApi();
            var user = new User(42) { FirstName = "Ann", SecondName = "Lee" };
            api.Save(user);
            var description = SaltoTestSupport.Load(new SaltoTestSupport.Host());
            using (var server = new SaltoTestSupport.LockServer(request =>
                request.Contains("<NameType>SaltoDBUsers</NameType>")
                    ? "<RequestResponse><Params><EOF>1</EOF><SaltoDBUserList><SaltoDBUser><ExtUserID>INT42</ExtUserID><MobileKeyCount>1</MobileKeyCount></SaltoDBUser></SaltoDBUserList></Params></RequestResponse>"
                    : AuditRefused))
            {
                var (device, instance) = SaltoTestSupport.Connect(description, server.Port, api);
                try
                {
                    api.Save(new ThirdPartyEntityId { Entity_ID = user.ID, IntegratedDevice_ID = device.ID, ThirdPartyId = "|INT42" });
                    Assert.True(instance.Start());
                    var counter = new DeviceInfo { ID = Guid.NewGuid(), Name = "Locks_COUNTER", DeviceType = DeviceType.PersistedCounter, ParentDevice = device };

                    var credential = description.GetCurrentCredentials(counter, user, "|INT42").Single();

                    Assert.Equal("INT42", credential.ThirdPartyCredentialId);
                    var read = server.Requests.Single(r => r.Contains("<NameType>SaltoDBUsers</NameType>"));
                    Assert.Contains("<MaxCount>1</MaxCount><EmployeeNumber>INT42</EmployeeNumber>", read);
                }
                finally { SaltoPersistedConnection.StopPersistedConnection(device.ID); }
            }
        }
    }
}
