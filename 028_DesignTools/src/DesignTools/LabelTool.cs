/*
 * Creates a label element at the given location with the text "New Label". It takes the document's
 * text font when settings provide one.
 */
using System.Drawing;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Util;

namespace DesignTools
{
    public class LabelTool : PointerDragTool
    {
        public LabelTool(DesignCanvas workspace) : this(workspace, TS.Translate("Label"), TS.Translate("Creates a Label item that displays text"),
                ImageResources.Design_Text_16x16, ImageResources.Design_Text_32x32) { }
        public LabelTool(DesignCanvas workspace, string name, string description,
            Image image, Image largeImage) :
            base(workspace, name, description, image, largeImage) { }

        protected override Element CreateElementAt(Point location)
        {
            LabelElement newItem = new LabelElement();

            newItem.Location = location;
            newItem.Label = "New Label";

            // TextFont is assigned only when both the settings and their TextFont are non-null;
            // otherwise it is left as the new element has it.
            if (Workspace.Document.Settings != null)
            {
                if (Workspace.Document.Settings.TextFont != null)
                    newItem.TextFont = Workspace.Document.Settings.TextFont;
            }

            return newItem;
        }
    }
}
