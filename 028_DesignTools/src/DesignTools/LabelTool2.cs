/*
 * Label tool: on activation it sets position mode. CreateElement builds a text label at the first
 * collected point with placeholder text, centred alignment on both axes and best-fit text sizing.
 * If the current document's schematic has a default text font, the label uses it; otherwise the
 * label keeps its own font.
 */
using System.Drawing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace DesignTools
{
    public class LabelTool2 : ElementTool
    {
        public LabelTool2(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Label"), TS.Translate("Creates a Label item that displays text"), ImageResources.Design_Text_16x16, ImageResources.Design_Text_32x32)
        {
        }

        public override DesignTool Kind
        {
            get { return DesignTool.AddLabel; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.PositionMode);

        }


        protected override Element CreateElement()
        {
            // At least one point is required; an empty collection makes pos[0] throw.
            PointF[] pos = points.ToArray();
            LabelElement label = new LabelElement();
            label.VecPosition.Set(pos[0].X, pos[0].Y);
            // Height is half the width taken from the second point, so a width of 80 gives 80 by
            // 40; the Y of the second point is ignored. Without a second point VecSize keeps the
            // element's default size.
            if (pos.Length > 1)
            {
                label.VecSize.Set(pos[1].X, pos[1].X / 2);
            }

            // The placeholder text is a literal string and is not passed through TS.Translate,
            // unlike the tool's name and description.
            label.Label = "New Label";
            label.VerticalTextAlign = VerticalAlignment.Centre;
            label.HorizontalTextAlign = HorizontalAlignment.Centre;
            label.TextSizingStyle = TextSizing.BestFit;

            SchematicDocument manager = DocumentView.CurrentDocument;
 
            // The null-conditional chain covers three cases: a view with no current document, a
            // document with no schematic, and a schematic with no default font. In each of them
            // the label keeps the font it already has.
            if (manager?.Schematic?.DefaultTextFont != null)
            {
                label.TextFont = manager.Schematic.DefaultTextFont;
            }

            return label;
        }




    }
}
