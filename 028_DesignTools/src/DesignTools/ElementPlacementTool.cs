using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;

namespace DesignTools
{
    /// <summary>
    /// Base class for building tools that create and place an element.
    /// </summary>
    public abstract class ElementPlacementTool : ToolBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="name">The name to display in lists and hovering text.</param>
        /// <param name="description">The description of what the tool does.</param>
        /// <param name="image">The default bitmap image (16x16).</param>
        /// <param name="largeImage">The large bitmap image (32x32)</param>
        public ElementPlacementTool(DesignCanvas workspace, string name, string description,
            Image image, Image largeImage) :
            base(workspace, name, description, image, largeImage) { }

        protected virtual void OnBeginPlacement()
        { }
        /// <summary>
        /// Create the items (shapes, polylines, etc) that would display when drawing
        /// and when complete.
        /// </summary>
        /// <returns>The item(s) for display.</returns>
        protected abstract Element CreateElement();

        protected virtual void OnEndPlacement()
        {}

        /// <summary>
        /// Runs the whole placement: create, attach details, add through history, then let
        /// subclasses clean up.
        /// </summary>
        protected void PlaceElement()
        {
            OnBeginPlacement();

            // A null element means nothing was created, but the begin and end hooks still run in
            // pairs.
            Element newItem = CreateElement();
            if (newItem != null)
            {
                // Initialized is called before details are fetched, so the element is ready when
                // the workspace inspects it.
                newItem.Initialized();
                var newItemDetails = Workspace.GetElementDetails(newItem, this);
                newItem.ElementDetails = newItemDetails;

                // Only elements that can be selected go into the undoable history; others just
                // repaint their bounds and are dropped.
                if (Workspace.CanSelectElement(newItem))
                {
                    Workspace.History.Do(new ElementInclusionAction(Workspace, new List<Element> { newItem }));
                }
                else
                {
                    Workspace.Document.Invalidate(newItem.Bounds);
                    newItem = null;
                }
            }

            OnEndPlacement();

            // The default tool is chosen only after a successful add, so a rejected or cancelled
            // placement keeps this tool active.
            if (newItem != null)
                Workspace.SelectDefaultTool(false);
        }
    }
}
