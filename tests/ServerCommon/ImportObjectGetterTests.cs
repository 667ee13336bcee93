using System.Collections.Generic;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>The site import's object getter: which objects a type's import behaviour lets through, and site remapping.</summary>
    public class ImportObjectGetterTests
    {
        private static ImportObjectGetter Getter(TypeImportBehaviour behaviour, params SiteMapping[] sites)
        {
            var getter = new ImportObjectGetter();
            getter.LoadMappings(new[] { new TypeImportSettings { Type = typeof(SiteKeyword), Behaviour = behaviour } }, new ControllerMapping[0], sites);
            return getter;
        }

        [Theory]
        [InlineData(TypeImportBehaviour.DontImport, false, false)]
        [InlineData(TypeImportBehaviour.DontImport, true, false)]
        [InlineData(TypeImportBehaviour.UpdateOrIgnore, false, true)]
        [InlineData(TypeImportBehaviour.UpdateOrIgnore, true, false)]
        [InlineData(TypeImportBehaviour.NewOrIgnore, false, false)]
        [InlineData(TypeImportBehaviour.NewOrIgnore, true, true)]
        [InlineData(TypeImportBehaviour.UpdateOrNew, true, true)]
        public void ShouldImportFollowsTheTypeBehaviour(TypeImportBehaviour behaviour, bool isNew, bool expected)
        {
            SiteKeyword site = isNew ? new SiteKeyword { ID = 7 } : SiteKeyword.DummySite<SiteKeyword>(7, 1);

            Assert.Equal(expected, Getter(behaviour).ShouldImport(site));
        }

        [Fact]
        public void SiteReferencesResolveToTheMappedDestinationSite()
        {
            var destination = SiteKeyword.DummySite<SiteKeyword>(20, 2);
            IDBObjectGetter getter = Getter(TypeImportBehaviour.UpdateOrNew, new SiteMapping(SiteKeyword.DummySite<SiteKeyword>(3, 1), destination));

            Assert.Same(destination, getter.GetObject(typeof(SiteKeyword), 3));
            Assert.Null(getter.GetObject(typeof(SiteKeyword), 4));
        }
    }
}
