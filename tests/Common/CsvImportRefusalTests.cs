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
        public void ARowWhoseValueItsPropertyRefusesIsSkippedAndCounted()
        {
            ORMTypeInfo.Get(typeof(Input));
            var settings = new CSVImportSettings { TypeName = nameof(Input), RecordImportFailureBehaviour = RecordImportFailureBehaviour.SkipRecord };
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Input Name", PropertyName = nameof(Input.Name) });
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Hysteresis", PropertyName = nameof(Input.AnalogHysteresis), KeyLookupSet = true });
            var importer = new CsvDbObjectImporter(settings);

            // 300 does not fit the byte the property holds.
            var csv = "Input Name,Hysteresis\nFront Beam,5\nBack Beam,300\n";
            var inputs = importer.ProcessRecords(new MemoryStream(Encoding.UTF8.GetBytes(csv))).Cast<Input>().ToList();

            var front = Assert.Single(inputs);
            Assert.Equal("Front Beam", front.Name);
            Assert.Equal(5, front.AnalogHysteresis);
            Assert.Equal(1, importer.NumRecordsSkipped);
        }

        [Fact]
        public void ARowWhoseValueCannotBeParsedIsSkippedRatherThanGivenADefault()
        {
            ORMTypeInfo.Get(typeof(Input));
            var settings = new CSVImportSettings { TypeName = nameof(Input), RecordImportFailureBehaviour = RecordImportFailureBehaviour.SkipRecord };
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Input Name", PropertyName = nameof(Input.Name) });
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Hysteresis", PropertyName = nameof(Input.AnalogHysteresis), KeyLookupSet = true });
            var importer = new CsvDbObjectImporter(settings);

            // "high" is no number at all.
            var csv = "Input Name,Hysteresis\nFront Beam,5\nBack Beam,high\n";
            var inputs = importer.ProcessRecords(new MemoryStream(Encoding.UTF8.GetBytes(csv))).Cast<Input>().ToList();

            Assert.Equal(new[] { "Front Beam" }, inputs.Select(i => i.Name));
            Assert.Equal(1, importer.NumRecordsSkipped);
        }
    }
}
