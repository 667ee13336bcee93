using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A plug-in's import handed to the integration server's EntityImporter goes through the
    /// ImportDispatcher to the device's ImportCoordinator, which writes each entity to PostgreSQL
    /// through an ImportRecordProcessor and reports the Integriti id of each third-party entity.
    /// </summary>
    public class EntityImporterPostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public EntityImporterPostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        // One entity as a plug-in builds it (AzureUserManager.GenerateUserImport): the rule's
        // column mappings, each with the entity's values, under its third-party id.
        private static IntegrationEntityPropertyMappings Entity(IntegrationMappingImportSettings rule, string thirdPartyId, params string[] values)
        {
            var entity = new IntegrationEntityPropertyMappings { ThirdPartyID = thirdPartyId, TypeName = typeof(User).Name };
            for (int i = 0; i < values.Length; i++)
                entity.Mappings.Add(new IntegrationColumnToValueMapping(rule.ColumnMappings[i], new List<string> { values[i] }, null));
            return entity;
        }

        [Fact]
        public void PluginImportIsWrittenAndEachThirdPartyIdGetsItsUser()
        {
            var site = new SiteKeyword { Name = "Plug-in users" };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(site);
            }
            var rule = new IntegrationMappingImportSettings { TypeName = typeof(User).Name, NavigationGroup = site };
            rule.ColumnMappings.Add(new IntegrationImportColumnMapping("givenName", nameof(User.FirstName), typeof(User).Name, typeof(string).Name, false));
            rule.ColumnMappings.Add(new IntegrationImportColumnMapping("surname", nameof(User.SecondName), typeof(User).Name, typeof(string).Name, false));
            var device = new DeviceInfo { ID = Guid.NewGuid(), Name = "Directory" };

            // The integration server makes the one dispatcher and starts it; EntityImporter reads it.
            var dispatcher = new ImportDispatcher(new DatabaseManager(ORMConfigFactory.Create(_db.Driver)));
            dispatcher.Start();
            Singleton<ImportDispatcher>.Instance = dispatcher;
            try
            {
                var importer = new EntityImporter();
                var completed = new TaskCompletionSource<ImportResult>();
                importer.ImportCompleted += (s, e) => completed.TrySetResult(e);

                Guid importId = importer.ImportEntities(new IntegrationEntityImport
                {
                    CallingDevice = device,
                    ImportSettings = rule,
                    ToImport = new List<IntegrationEntityPropertyMappings> { Entity(rule, "ext-ada", "Ada", "Byron"), Entity(rule, "ext-alan", "Alan", "Turing") },
                });

                Assert.True(completed.Task.Wait(30000), "the import did not complete");
                ImportResult result = completed.Task.Result;
                Assert.Equal(device.ID, result.DeviceID);
                Assert.Equal(new[] { importId }, result.CompletedImports);
                Assert.Empty(result.IncompleteImportIDs);
                using (ISession session = _db.Manager.GetSession())
                {
                    User ada = session.GetObject<User>(result.SavedEntityIDMap["ext-ada"]);
                    User alan = session.GetObject<User>(result.SavedEntityIDMap["ext-alan"]);
                    Assert.Equal("Byron", ada.SecondName);
                    Assert.Equal("Alan", alan.FirstName);
                    Assert.Equal("Turing", alan.SecondName);
                }
                importer.CloseImporter(device);
            }
            finally
            {
                Singleton<ImportDispatcher>.Instance = null;
                dispatcher.Dispose();
            }
        }
    }
}
