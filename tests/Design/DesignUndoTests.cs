using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DesignTools;
using IXLAVO.Integriti.DbObjects;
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

        private class Canvas : DesignCanvas
        {
            public void Mouse(bool up, MouseEventArgs e) { if (up) OnMouseUp(e); else OnMouseMove(e); }
            public void Leave() { OnLeave(System.EventArgs.Empty); }
        }

        public class RecordingTool : ToolBase
        {
            public static List<string> Calls = new List<string>();
            public RecordingTool(DesignCanvas canvas) : base(canvas, "Recording", "", null, null) { }
            protected override void OnMouseMove(MouseEventArgs e) { Calls.Add("move"); }
            protected override void OnMouseUp(MouseEventArgs e) { Calls.Add("up"); }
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

        [Fact]
        public void TheCanvasPassesAMoveAndAReleaseOnToTheToolAsSuch()
        {
            using (var canvas = new Canvas())
            {
                canvas.SetTool(typeof(RecordingTool));
                RecordingTool.Calls.Clear();

                canvas.Mouse(false, new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0));
                canvas.Mouse(true, new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));

                Assert.Equal(new[] { "move", "up" }, RecordingTool.Calls);
            }
        }

        [Fact]
        public void LeavingTheCanvasAgainAfterItsToolCameBackKeepsTheTool()
        {
            using (var canvas = new Canvas())
            {
                canvas.SetTool(typeof(RecordingTool));
                canvas.Document = new IXLAVO.Integriti.Design.Document(200, 100);

                canvas.Leave();
                canvas.Leave();

                Assert.IsType<RecordingTool>(canvas.CurrentTool);
            }
        }

        [Fact]
        public void InsertingAnElementOnTheCanvasAndUndoingItLeavesTheDocumentAsItWas()
        {
            using (var canvas = new DesignCanvas())
            {
                canvas.Document = new IXLAVO.Integriti.Design.Document(200, 100);
                var existing = new RectangleShapeElement();
                canvas.Document.AddElement(existing);
                canvas.Selection.SelectElement(existing);

                var added = new EllipseShapeElement();
                canvas.History.Do(new InsertElementsCommand(canvas, new List<Element> { added }));
                Assert.Equal(new Element[] { existing, added }, canvas.Document.Elements.ToArray());

                canvas.History.Undo();

                Assert.Equal(new Element[] { existing }, canvas.Document.Elements.ToArray());
                Assert.Equal(new Element[] { existing }, canvas.Selection.Elements.ToArray());
            }
        }
    }
}
