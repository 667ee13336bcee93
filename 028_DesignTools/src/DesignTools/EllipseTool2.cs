/*
 * Ellipse tool: on activation it puts the vector graphics manager into ellipse mode. CreateElement
 * turns the points collected by the base tool into an ellipse element with opacity 128, taking its
 * position from the first point and its size from the second.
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
    public class EllipseTool2 : ElementTool
    {
        public EllipseTool2(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Ellipse"), TS.Translate("Creates an ellipse region"), ImageResources.Design_Ellipse_16x16, ImageResources.Design_Ellipse_32x32)
        {
            
        }

        public override DesignTool Kind
        {
            get { return DesignTool.AddEllipse; }
        }


        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.EllipseMode);
        }

        protected override Element CreateElement()
        {


            EllipseShapeElement el = new EllipseShapeElement()
            {
                Opacity = 128,

            };

            PointF[] p = points.ToArray();

            // At least two points are required, since p[1] is indexed without a check. The second
            // point's X and Y go straight into VecSize, so points (10,20) then (50,30) give an
            // ellipse at 10,20 with size 50 by 30.
            el.VecPosition.Set(p[0].X, p[0].Y);
            el.VecSize.Set(p[1].X, p[1].Y);

            return el;
        }
    }
}
