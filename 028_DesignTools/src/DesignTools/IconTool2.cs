/*
 * Creates an icon element at the given location with a fixed size of 128 by 128.
 */
using System.Drawing;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Util;

namespace DesignTools
{
    public class IconTool2 : PointerDragTool
    {
        public IconTool2(DesignCanvas workspace) : this(workspace, TS.Translate("Icon"), TS.Translate("Creates an Icon to display an item"),
                ImageResources.Design_Icon_16x16, ImageResources.Design_Icon_32x32) { }
        public IconTool2(DesignCanvas workspace, string name, string description,
            Image image, Image largeImage) :
            base(workspace, name, description, image, largeImage) { }

        protected override Element CreateElementAt(Point location)
        {
            return new IconElement
            {
                Location = location,
                Width = 128,
                Height = 128
            };
        }
    }
}
