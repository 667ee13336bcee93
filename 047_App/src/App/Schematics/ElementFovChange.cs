using System.Linq;
using DesignTools;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;

namespace App.Schematics
{
    /// <summary>
    /// Undoable change to one field of view of an element: creating, deleting or re-numbering its PTZ
    /// preset. Each side is a format holding one FOV update; doing (and redoing) applies the redo side,
    /// undoing applies the undo side, to the element's FOV list and to the map.
    /// </summary>
    public class ElementFovChange : IGroupingCommand
    {
        private readonly SchematicDocument document;
        private readonly Element parentElement;
        private readonly Element fovElement;
        private readonly ElementFormat undoFormat;
        private readonly ElementFormat redoFormat;

        public ElementFovChange(SchematicDocument document, Element parentElement, Element fovElement, ElementFormat undoFormat, ElementFormat redoFormat)
        {
            this.document = document;
            this.parentElement = parentElement;
            this.fovElement = fovElement;
            this.undoFormat = undoFormat;
            this.redoFormat = redoFormat;
        }

        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view) => ApplyChange(redoFormat);

        public void Ungroup(VectorDocumentViewBase view) => ApplyChange(redoFormat);

        public void Restore(VectorDocumentViewBase view) => ApplyChange(undoFormat);

        private void ApplyChange(ElementFormat format)
        {
            if (document == null || format?.FovElementUpdateFormatList == null)
                return;

            foreach (FovElementUpdateFormat update in format.FovElementUpdateFormatList)
            {
                switch (update.UpdateType)
                {
                    case FovElementUpdateFormat.FovElementUpdateType.Create:
                        if (!parentElement.FovElements.Contains(fovElement))
                            parentElement.FovElements.Add(fovElement);
                        ((IFovElement)fovElement).ParentElement = parentElement;
                        break;
                    case FovElementUpdateFormat.FovElementUpdateType.Delete:
                        parentElement.FovElements.Remove(fovElement);
                        break;
                    case FovElementUpdateFormat.FovElementUpdateType.SetPresetId:
                        ((IFovElement)fovElement).PresetId = update.ElementFormat?.FovPresetId;
                        break;
                }
            }

            document.UpdateElementProperties(parentElement, format);
        }
    }
}
