using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Schematics;
using DesignTools;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.VectorGraphics;
using Xunit;

namespace Security.Tests
{
    public class SchematicEditorCommandTests
    {
        private static SchematicDocument OpenMap(SchematicContextMenuTool editor, params Element[] elements)
        {
            var document = new SchematicDocument(editor) { Schematic = new SchematicMap() };
            foreach (var element in elements)
                document.AddElement(element);
            editor.Documents.Add(document);
            return document;
        }

        [Fact]
        public void RotateFromTheMenuTurnsShapesAndUndoTurnsThemBackButASelectionWithALineIsLeftAlone()
        {
            using (var editor = new SchematicContextMenuTool())
            {
                var door = new RectangleShapeElement();
                var camera = new IconElement();
                var fence = new LineShapeElement();
                var document = OpenMap(editor, door, camera, fence);

                document.SelectElements(new List<Element> { door, fence });
                editor.OnMenuItemClicked(new ToolStripMenuItem { Tag = new RotateSelectionAction2(90) }, EventArgs.Empty);
                Assert.Equal(0.0, door.RotateAngle);
                Assert.False(editor.History.CanUndo);

                document.SelectElements(new List<Element> { door, camera });
                editor.OnMenuItemClicked(new ToolStripMenuItem { Tag = new RotateSelectionAction2(-45) }, EventArgs.Empty);
                Assert.Equal(-45.0, door.RotateAngle);
                Assert.Equal(-45.0, camera.RotateAngle);

                editor.History.Undo();
                Assert.Equal(0.0, door.RotateAngle);
                Assert.Equal(0.0, camera.RotateAngle);
            }
        }

        [Fact]
        public void DeletingAFieldOfViewAndUndoingItGivesItBackToItsCamera()
        {
            using (var editor = new SchematicContextMenuTool())
            {
                var camera = new IconElement();
                var view = new FovSectorElement { PresetId = "7", FovType = FovTypes.Ptz, ParentElement = camera };
                camera.FovElements.Add(view);
                var document = OpenMap(editor, camera);

                var create = new ElementFormat();
                create.AddFovElementUpdateFormat(new ElementUpdateFormat(view.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.Create) { TargetElement = view, ElementFormat = document.CreateFovElementFormat(view) });
                var delete = new ElementFormat();
                delete.AddFovElementUpdateFormat(new ElementUpdateFormat(view.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.Delete));

                editor.History.Do(new ElementFovChange(document, camera, view, create, delete));
                Assert.Empty(camera.FovElements);

                editor.History.Undo();
                Assert.Same(view, Assert.Single(camera.FovElements));
                Assert.Equal("7", ((IFovElement)camera.FovElements[0]).PresetId);

                editor.History.Redo();
                Assert.Empty(camera.FovElements);
            }
        }
    }
}
