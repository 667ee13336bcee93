using System;
using System.Collections.Generic;
using System.Linq;
using AzureADPlugin;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Azure AD plug-in (074), as the host joins it: its IPluginHost and description. The user
    /// sync's Graph and sign-in addresses are fixed in the code (AzureRequestManager.GRAPH_API_ENDPOINT,
    /// and the authority built from it), so no test server can answer them; the sync's step that
    /// turns the directory's users into the import handed to the host's importer is checked here.
    /// </summary>
    public class AzureADPluginTests
    {
        private static IntegrationImportColumnMapping Column(string column, string property, params IntegrationImportColumnMapping[] nested)
        {
            var mapping = new IntegrationImportColumnMapping { ColumnName = column, PropertyName = property, PropertyTypeName = "Contact" };
            mapping.NestedColumns.AddRange(nested);
            return mapping;
        }

        [Fact]
        public void SyncedUsersBecomeAnImportOfTheMappedGraphColumns()
        {
            var importer = (ICanImportEntities)new AzurePluginHost().GetPluginDescriptors().Single();
            var columns = importer.RetrieveColumnNamesByType()["Azure AD"];
            Assert.Contains("GivenName", columns);
            Assert.Contains("Mail", columns);

            var settings = new IntegrationMappingImportSettings { TypeName = "User" };
            settings.ColumnMappings.AddRange(new[]
            {
                Column("GivenName", "FirstName"), Column("Surname", "SecondName"), Column("NoSuchColumn", "Notes"),
                Column("", "Contact", Column("Mail", "Email"), Column("", "Phone"))
            });
            var user = new Microsoft.Graph.User { Id = Guid.NewGuid().ToString(), GivenName = "Ada", Mail = "ada@example.com" };
            var device = new DeviceInfo { ID = Guid.NewGuid(), Name = "Directory" };

            var import = AzureUserManager.GenerateUserImport(new List<Microsoft.Graph.User> { user }, true, false, settings, device, new LoggingOracle("Azure AD"));

            var entity = Assert.Single(import.ToImport);
            Assert.Equal(user.Id, entity.ThirdPartyID);
            Assert.Equal(new[] { "Ada" }, entity.Mappings[0].Values);
            Assert.Empty(entity.Mappings[1].Values);
            Assert.Empty(entity.Mappings[2].Values);
            var nested = Assert.Single(entity.Mappings[3].NestedMappings.Mappings);
            Assert.Equal(new[] { "ada@example.com" }, nested.Values);
            Assert.True(import.ShouldResyncNavigationGroup);
            Assert.Same(device, import.CallingDevice);
        }
    }
}
