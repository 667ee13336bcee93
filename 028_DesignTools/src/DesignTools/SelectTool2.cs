/*
 * Select tool: Kind reports select-and-edit. On activation it runs the base step and then puts the
 * vector graphics manager into selection mode; the tool adds no input handling of its own.
 */
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace DesignTools
{
    public class SelectTool2 : VectorTool
    {
        public SelectTool2(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Select"), TS.Translate("Selects and interacts with items on the screen"), ImageResources.Design_Select_16x16, ImageResources.Design_Select_32x32)
        {
            
        }

        public override DesignTool Kind
        {
            get { return DesignTool.SelectAndEdit; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.SelectionMode);

        }
    }
}
