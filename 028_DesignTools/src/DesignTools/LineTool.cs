/*
 * Line tool: on activation it sets line mode. CreateElement turns the collected points into a line
 * shape element with opacity 128, but only when at least two points exist.
 */
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace DesignTools
{
    public class LineTool : ElementTool
    {
        public LineTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Line"), TS.Translate("Creates a line region"), ImageResources.Design_Line_16x16, ImageResources.Design_Line_32x32)
        {
        }

        public override DesignTool Kind
        {
            get { return DesignTool.AddLine; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.LineMode);

        }

        protected override Element CreateElement()
        {

            // Fewer than two points cannot form a line, so null is returned and nothing is
            // created.
            if (points.Count< 2)
            {
                return null;
            }


            // The whole list is assigned to Points, so any points beyond the first two are passed
            // to the element as well.
            LineShapeElement el = new LineShapeElement()
            {
                Opacity = 128,
                Points =  points
        
            };

            return el;

        }

    

    }
}
