/*
 * Multi-segment line tool: on activation it sets open-path mode. CreateElement builds a
 * multi-segment line shape with opacity 128 from every collected point, once there are at least
 * two.
 */
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace DesignTools
{
    public class MultiSegmentLineTool : ElementTool
    {
        public MultiSegmentLineTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Multi-segment Line"), TS.Translate("Creates a multi-segment line region"), ImageResources.Design_Multisegment_Line_16x16, ImageResources.Design_Multisegment_Line_32x32)
        {
        }

        public override DesignTool Kind
        {
            get { return DesignTool.AddMultiSegmentLine; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // This tool uses open-path mode, while the freeform tool uses closed-path mode for the
            // same kind of point list.
            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.PathOpenMode);

        }



        protected override Element CreateElement()
        {
            // A null list or fewer than two points yields null, so no element is placed.
            if (points == null || points.Count < 2)
            {
                return null;
            }


            // Unlike LineTool, which handles the same two-point minimum, this tool builds a
            // multi-segment element from the full list.
            MultiSegmentLineShapeElement el = new MultiSegmentLineShapeElement()
            {
                Opacity = 128,
                Points =  points
        
            };

            return el;

        }

    
    
    }
}
