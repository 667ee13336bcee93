using System.IO;
using System.Linq;
using System.Text;
using App.Mqtt;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Engine;
using Xunit;

namespace Security.Tests
{
    public class CsvImportRefusalTests
    {
        [Fact]
        public void ARowWhoseValueItsTypeRefusesIsSkippedAndCounted()
        {
            ORMTypeInfo.Get(typeof(DoorType));
            var settings = new CSVImportSettings { TypeName = nameof(DoorType), RecordImportFailureBehaviour = RecordImportFailureBehaviour.SkipRecord };
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Name", PropertyName = nameof(DoorType.Name) });
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Anti-Passback", PropertyName = nameof(DoorType.EntryAntiPassbackMode) });
            var importer = new CsvDbObjectImporter(settings);

            var csv = "Name,Anti-Passback\nLobby,Hard\nSide,Sideways\n";
            var types = importer.ProcessRecords(new MemoryStream(Encoding.UTF8.GetBytes(csv))).Cast<DoorType>().ToList();

            var lobby = Assert.Single(types);
            Assert.Equal("Lobby", lobby.Name);
            Assert.Equal(AntiPassbackMode.Hard, lobby.EntryAntiPassbackMode);
            Assert.Equal(1, importer.NumRecordsSkipped);
        }
    }
}
