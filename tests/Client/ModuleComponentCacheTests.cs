using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using Xunit;

namespace Security.Tests
{
    public class ModuleComponentCacheTests
    {
        private static Input MakeInput(byte point, string name)
        {
            return new Input { ID = NaturalKey.Create(1, EntityType.Input, ModuleType.Expander, 1, point), Name = name };
        }

        [Fact]
        public void UpdateCacheReplacesChangedInputsAddsNewOnesAndRemovesDeletedOnes()
        {
            var cache = new ModuleComponentCache();
            cache.Inputs.Add(MakeInput(1, "old"));
            cache.Inputs.Add(MakeInput(2, "gone"));

            cache.UpdateCache(new List<ModuleCacheUpdate>
            {
                new ModuleCacheUpdate(ModuleCacheType.Input, MakeInput(1, "new")),
                new ModuleCacheUpdate(ModuleCacheType.Input, cache.Inputs[1].ID, true),
                new ModuleCacheUpdate(ModuleCacheType.Input, MakeInput(3, "added")),
            });

            Assert.Equal(new[] { "new", "added" }, cache.Inputs.Select(i => i.Name));
        }
    }
}
