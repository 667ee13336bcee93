using System.Collections.Generic;
using App.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The command menu of a map selection: an element that is linked to no object (a plain shape
    /// or label) offers no object commands, and the menu is still built.
    /// </summary>
    public class SchematicCommandMenuTests
    {
        [Fact]
        public void AnElementLinkedToNoObjectStillGetsItsMenu()
        {
            var builder = new SchematicCommandBuilder(new List<SchematicElementDetails> { new SchematicElementDetails() });

            Assert.NotNull(builder.CommandMenu);
            Assert.Empty(builder.CommandMenu.Children);
        }
    }
}
