/*
 * Freeform tool: on activation it sets closed-path edit mode. CreateElement builds a free-form
 * shape element from the whole collected point list, with opacity 128, or returns null when too
 * few points were collected.
 */
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace DesignTools
{
    public class FreeformTool : ElementTool
    {
        public FreeformTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Freeform"), TS.Translate("Creates a free-form region"), ImageResources.Design_Freeform_16x16, ImageResources.Design_Freeform_32x32)
        {
        }


        public override DesignTool Kind
        {
            get { return DesignTool.AddFreeformShape; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.PathClosedMode);

        }


 



        protected override Element CreateElement()
        {
            // A closed region needs at least three points, so a null list or one with one or two
            // points produces no element and null is returned.
            if (points == null || points.Count < 3)
            {
                return null;
            }

            FreeFormShapeElement el = new FreeFormShapeElement()
            {
                Opacity = 128,
                Points = points
        
            };

            return el;

        }
    }
}
