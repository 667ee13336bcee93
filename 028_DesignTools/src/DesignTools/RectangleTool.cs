/*
 * Rectangle tool: on activation it sets rectangle mode. CreateElement makes a rectangle shape with
 * opacity 128, taking its position from the first collected point and its size from the second.
 */
using System.Drawing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace DesignTools
{
    public class RectangleTool : ElementTool
    {
        public RectangleTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Rectangle"), TS.Translate("Creates a rectangle region"), ImageResources.Design_Rectangle_16x16, ImageResources.Design_Rectangle_32x32)
        {
            // This is the only tool shown that sets BeginGroup; VectorTool only stores the value.
            BeginGroup = true;
        }

        public override DesignTool Kind
        {
            get { return DesignTool.AddRectangle; }
        }



        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.RectangleMode);

        }


        protected override Element CreateElement()
        {
            

            RectangleShapeElement el = new RectangleShapeElement()
            {
                Opacity = 128,
        
            };

            PointF[] p = points.ToArray();

            // Two points are required, since p[1] is indexed without a check. Points (30,40) then
            // (120,60) give position 30,40 and VecSize 120 by 60.
            el.VecPosition.Set(p[0].X, p[0].Y);
            el.VecSize.Set(p[1].X, p[1].Y);

            return el;
        }
    }
}
