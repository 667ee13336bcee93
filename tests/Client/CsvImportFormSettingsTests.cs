using System.IO;
using System.Linq;
using System.Xml.Serialization;
using App.Mqtt;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Engine;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The CSV import wizard (CsvImportForm.StartImport) sends its settings as ImportSettings XML and the
    /// file as bytes read from disk; the import maps the file's rows as those settings say.
    /// </summary>
    public class CsvImportFormSettingsTests
    {
        [Fact]
        public void SettingsSentAsXmlMapTheRowsOfAFileThroughTheirTransform()
        {
            ORMTypeInfo.Get(typeof(Door));
            var rename = new CSVTransformMapStringToString();
            rename.Entries.Add(new CSVTransformMapStringToString.StringMapping { From = "FD", To = "Front Door" });
            var settings = new CSVImportSettings { TypeName = nameof(Door), RecordImportFailureBehaviour = RecordImportFailureBehaviour.SkipRecord };
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Code", PropertyName = nameof(Door.Name), Transformation = rename });

            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "Code\nFD\nBack Door\n");
                var serializer = new XmlSerializer(typeof(ImportSettings));
                var xml = new StringWriter();
                serializer.Serialize(xml, settings);
                var received = (CSVImportSettings)serializer.Deserialize(new StringReader(xml.ToString()));

                var importer = new CsvDbObjectImporter(received);
                var doors = importer.ProcessRecords(new MemoryStream(File.ReadAllBytes(path))).Cast<Door>().ToList();

                Assert.Equal(new[] { "Front Door", "Back Door" }, doors.Select(d => d.Name));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
