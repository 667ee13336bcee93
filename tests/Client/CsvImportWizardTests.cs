using System.IO;
using System.Linq;
using System.Text;
using App.Mqtt;
using App.Schematics;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Engine;
using Xunit;

namespace Security.Tests
{
    public class CsvImportWizardTests
    {
        [Fact]
        public void WizardSettingsMapTheFileRowsOntoDoors()
        {
            ORMTypeInfo.Get(typeof(Door));
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "Code,Notes\nF,front\nB,back\nX\n");
            try
            {
                var settings = new CSVImportSettings { TypeName = nameof(Door), FilePath = file };
                using (var parser = new CsvParserSettingsControl { Settings = settings })
                    Assert.Equal(new[] { "Code", "Notes" }, parser.ColumnNames);

                // The transform editor works on a copy of what CreateInstance gives.
                var map = (CSVTransformMapStringToString)CSVImportTransform.CreateInstance(CSVImportTransformationType.MapStringToString);
                map.Entries.Add(new CSVTransformMapStringToString.StringMapping { From = "F", To = "Front Door" });
                settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Code", PropertyName = nameof(Door.Name), Transformation = map.Clone() });

                var importer = new CsvDbObjectImporter(settings);
                var doors = importer.ProcessRecords(new MemoryStream(File.ReadAllBytes(file))).Cast<Door>().ToList();

                // Mapped codes are replaced by their names; codes the map does not list are kept.
                Assert.Equal(new[] { "Front Door", "B", "X" }, doors.Select(d => d.Name));
                Assert.Equal(0, importer.NumRecordsSkipped);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
