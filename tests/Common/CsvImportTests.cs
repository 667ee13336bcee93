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

        [Fact]
        public void NoneInAReferenceColumnClearsTheReference()
        {
            ORMTypeInfo.Get(typeof(RfRemote));
            var remote = new RfRemote { FobData = 0x1A, Template = new FobTemplate() };
            var settings = new CSVImportSettings { TypeName = nameof(RfRemote) };
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Template", PropertyName = nameof(RfRemote.Template) });
            var importer = new CsvDbObjectImporter(settings);
            importer.SetIdentitySource(new ExistingObject(remote));

            var csv = "Template\n<none>\n";
            var imported = importer.ProcessRecords(new MemoryStream(Encoding.UTF8.GetBytes(csv))).Cast<RfRemote>().ToList();

            Assert.Same(remote, Assert.Single(imported));
            Assert.Null(remote.Template);
        }

        /// <summary>The import's object source as an update sees it: every row names the one existing object.</summary>
        private sealed class ExistingObject : IXLAVO.ORM.IDBObjectGetter
        {
            private readonly object existing;

            public ExistingObject(object existing) => this.existing = existing;

            public object GetObject(System.Type type, object id) => existing;

            public string GetObjectName(System.Type type, object id) => null;
        }
    }
}
