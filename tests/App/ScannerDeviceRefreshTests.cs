using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class ScannerDeviceRefreshTests
    {
        private class StoredEndpoints : IAccessDataBase
        {
            public readonly List<IntegratedDeviceEndpoint> Rows = new List<IntegratedDeviceEndpoint>();
            public readonly List<object> Saved = new List<object>();
            public object CreateQuery() => Rows.ToList();
            public void Delete(object entity) => Rows.Remove((IntegratedDeviceEndpoint)entity);
            public T GetObject<T>(object Id) => default(T);
            public void Save(object entity) => Saved.Add(entity);
        }

        [Fact]
        public void TheScannerFormsRefreshUpdatesAStoredScannerKeepingItsNewNameAndAddsTheNewOneForThisHost()
        {
            var system = new ScannerSystem { Name = "Front desk scanners" };
            var data = new StoredEndpoints();
            var renamed = new ScannerDevice { DeviceId = "7", Name = "Reception scanner", NameFromExternalSystem = "SCN-7" };
            data.Rows.Add(renamed);

            var reported = new List<DeviceInfo>
            {
                new ScannerDeviceInfo { Id = 7, Name = "SCN-7b", DeviceType = DeviceType.Scanner, HostName = "ws1" },
                new ScannerDeviceInfo { Id = "8", Name = "SCN-8", DeviceType = DeviceType.Scanner, HostName = "ws1" },
            };

            var endpoints = IntegrationHelper.GetAndUpsertChildren(data, system, null, reported, RefreshChildDevicesBehaviour.OverwriteExisting);

            Assert.Equal(2, endpoints.Count);
            Assert.Same(renamed, endpoints[0]);
            Assert.Equal("Reception scanner", renamed.Name);
            Assert.Equal("SCN-7b", renamed.NameFromExternalSystem);
            var added = Assert.IsType<ScannerDevice>(endpoints[1]);
            Assert.Equal("SCN-8", added.Name);
            Assert.Equal("ws1", added.HostName);
            Assert.Same(system, added.Parent);
            Assert.Equal(2, data.Saved.Count);
        }
    }
}
