/*
 * Makes a general-purpose tool from the name, description and images the caller passes in. Its
 * Kind reports positioning mode, and on activation it runs the base step and then puts the
 * document view's vector graphics manager into position mode.
 */
using System.Drawing;
using IXLAVO.Integriti.VectorGraphics;

namespace DesignTools
{
    public class CustomTool : VectorTool
    {
        public CustomTool(VectorDocumentViewBase documentView, string name, string description, Image smallImage, Image largeImage) : base(documentView, name, description, smallImage, largeImage)
        {

        }

        public override DesignTool Kind
        {
            get { return DesignTool.PositioningMode; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            DocumentView.VectorGraphicsManager.SetEditMode(IXLAVO.Integriti.VectorGraphics.VGEditMode.PositionMode);

        }
    }
}
