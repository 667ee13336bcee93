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
    public class CsvImportTests
    {
        [Fact]
        public void CsvRowsBecomeEntitiesWithTheMappedName()
        {
            ORMTypeInfo.Get(typeof(Door));
            var settings = new CSVImportSettings { TypeName = nameof(Door) };
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Door Name", PropertyName = nameof(Door.Name) });
            var importer = new CsvDbObjectImporter(settings);

            var csv = "Door Name\nFront Door\nBack Door\n";
            var doors = importer.ProcessRecords(new MemoryStream(Encoding.UTF8.GetBytes(csv))).Cast<Door>().ToList();

            Assert.Equal(new[] { "Front Door", "Back Door" }, doors.Select(d => d.Name));
            Assert.Equal(0, importer.NumRecordsSkipped);
        }
    }
}
