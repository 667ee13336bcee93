/*
 * Icon tool: on activation it sets position mode. CreateElement places an icon element at the
 * first collected point and sets its size from the second point only when a second point exists.
 */
using System.Drawing;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace DesignTools
{
    public class IconTool : ElementTool
    {
        public IconTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Icon"), TS.Translate("Creates an Icon to display an item"), ImageResources.Design_Icon_16x16, ImageResources.Design_Icon_32x32)
        {
        }

        public override DesignTool Kind
        {
            get { return DesignTool.AddIcon; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.PositionMode);

        }


        protected override Element CreateElement()
        {
            var el = new IconElement()
            {
            };
            PointF[] pos = points.ToArray();
            // At least one point is required; an empty collection makes pos[0] throw.
            el.VecPosition.Set(pos[0].X, pos[0].Y);

            // With a single point the icon keeps the size the element starts with. With two
            // points, for example (100,40) as the second, the size becomes 100 by 40.
            if (pos.Count() > 1)
            {
                el.VecSize.Set(pos[1].X, pos[1].Y);
            }


            return el;
        }





    }
}
