using System.IO;
using System.Linq;
using System.Text;
using App.Mqtt;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The pieces CsvImporter chains (its serializer CsvDbObjectImporter, its type settings, ImportObjectGetter).
    /// CsvImporter.ImportFile itself cannot run here: its first step logs hidden string 114295 of 020, which is
    /// not shipped.
    /// </summary>
    public class CsvImportChainTests
    {
        [Fact]
        public void RowsGetTheConstantSiteAndARowMarkedForDeletionIsSetApart()
        {
            ORMTypeInfo.Get(typeof(AreaList));
            var north = new SiteKeyword { ID = 7, Name = "North" };
            var settings = new CSVImportSettings { TypeName = nameof(AreaList) };
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "List", PropertyName = nameof(AreaList.Name) });
            settings.ColumnMappings.Add(new CSVColumnMapping { PropertyName = nameof(AreaList.Site), KeyLookupSet = true, Transformation = new CSVTransformConstantValue { Value = north } });
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Gone", PropertyName = nameof(AreaList.ID), Transformation = new CSVTransformDeleteIf { DeleteMarkers = { "x" } } });

            var serializer = new CsvDbObjectImporter(settings);
            var csv = "List,Gone\nFront,\nBack,\nOld,x\n";
            var lists = serializer.ProcessRecords(new MemoryStream(Encoding.UTF8.GetBytes(csv))).Cast<AreaList>().ToList();

            Assert.Equal(new[] { "Front", "Back", "Old" }, lists.Select(l => l.Name));
            Assert.All(lists, l => Assert.Same(north, l.Site));
            Assert.Single(serializer.ImportAffectedIdentities);
        }

        [Fact]
        public void TypeSettingsNamedOnlyByTypeNameDecideWhatTheGetterLetsThrough()
        {
            ORMTypeInfo.Get(typeof(Door));
            var settings = new CSVImportSettings { TypeName = nameof(Door), UpdateMode = TypeImportBehaviour.UpdateOrIgnore };
            settings.ColumnMappings.Add(new CSVColumnMapping { ColumnName = "Door", PropertyName = nameof(Door.Name), KeyLookupSet = true });

            // As CsvImporter.GetTypeSettings builds them: by name, without the Type.
            var typeSettings = new TypeImportSettings { TypeName = settings.TypeName, Behaviour = settings.UpdateMode, KeyFields = settings.MatchOn };
            var getter = new ImportObjectGetter();
            getter.LoadMappings(new[] { typeSettings }, new ControllerMapping[0], new SiteMapping[0]);

            Assert.Equal(new[] { nameof(Door.Name) }, typeSettings.KeyFields);
            Assert.False(getter.ShouldImport(new Door { Name = "New" }));
        }
    }
}
