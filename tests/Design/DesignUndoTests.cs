using System.Collections.Generic;
using System.Linq;
using DesignTools;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using Xunit;

namespace Security.Tests
{
    public class DesignUndoTests
    {
        private class View : VectorDocumentViewBase
        {
            public override bool CanHandleKeys => false;
        }

        [Fact]
        public void AddingAnElementAndUndoingItLeavesTheDocumentAsItWas()
        {
            using (var view = new View())
            {
                var document = new SchematicDocument(view) { Schematic = new SchematicMap() };
                var existing = new RectangleShapeElement();
                document.AddElement(existing);
                var before = document.Elements.Keys.OrderBy(id => id).ToList();

                var added = new EllipseShapeElement();
                view.History.Do(new ElementMembershipAction(document, view, new List<Element> { added }));
                Assert.True(document.Elements.ContainsKey(added.ID));
                Assert.Equal(1, added.ZIndex);

                view.History.Undo();

                Assert.Equal(before, document.Elements.Keys.OrderBy(id => id).ToList());
                Assert.Equal(0, existing.ZIndex);
                Assert.False(document.Selection.HasElements);
                Assert.True(view.History.CanRedo);
            }
        }
    }
}
