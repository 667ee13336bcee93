/*
 * Pan tool: Kind reports pan mode. On activation it runs the base step and then puts the document
 * view's vector graphics manager into pan mode; the tool has no input handling of its own.
 */
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace DesignTools
{
    public class PanTool2 : VectorTool
    {
        public PanTool2(VectorDocumentViewBase schematicView) : base(schematicView, TS.Translate("Pan"), TS.Translate("Allows scrolling by clicking and draging the map (if zoomed in)"), ImageResources.Design_Pan_16x16, ImageResources.Design_Pan_32x32)
        {
            
        }



        public override DesignTool Kind => DesignTool.PanMode;

        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.PanMode);
        }







    }
}
