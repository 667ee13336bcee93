using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using System.Windows.Forms;

namespace DesignTools
{
    /// <summary>
    /// A Tool that allows the user to Select <see cref="Element"/>s
    /// </summary>
    public class SelectTool3 
        : SelectTool4
    {
        /// <summary>
        /// Selection tool whose behaviour on the shared canvas depends on the mouse button and on
        /// whether Shift or Control is held.
        /// </summary>
        public SelectTool3(DesignCanvas workspace)
        : base(workspace)
        {
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // The canvas stays interactive for as long as this tool is active; OnDeactivate turns
            // it off again.
            this.Workspace.IsInteractive = true;

            this.Workspace.MouseClick += mouseClickHandler;
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            // Unsubscribe before switching interactivity off, so a late click cannot turn the
            // canvas interactive again after deactivation.
            this.Workspace.MouseClick -= mouseClickHandler;

            this.Workspace.IsInteractive = false;            
        }

        /// <summary>
        /// Restores interactivity after something else, such as the spacebar release in ToolBase,
        /// has switched it off while this tool is still active.
        /// </summary>
        void mouseClickHandler(object sender, EventArgs e)
        {
            if (!Workspace.IsInteractive)
                Workspace.IsInteractive = true;
        }

        /// <summary>
        /// When the user presses the mouse button down on the document
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> associated with this event. </param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The base call runs first so any shared mouse-down handling in the hierarchy happens
            // before the selection changes.
            base.OnMouseDown(e);

            // Exit if a refresh is pending, or if a mouse button other than left or right is pressed
            if (needsRefresh
                || (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right))
            {
                // No state is changed on this path, so isMouseDown stays false and OnMouseUp shows
                // no extra effect.
                return;
            }

            isMouseDown = true;

            // Is there an element under the mouse?
            Element elementAtPoint = this.Workspace.Document.ElementAtPoint(e.Location);
            // All elements under the point are handled together, so overlapping elements are
            // selected or toggled as a group.
            List<Element> elementsAtPoint = this.Workspace.Document.ElementsAtPoint(e.Location);

            // Are the elements already selected?
            List<Element> unselectedElementsAtPoint = elementsAtPoint.Where(element => !this.Workspace.Selection.Contains(element)).ToList();
            
            // Case: if our mouse button click is the Right Mouse Button
            if (e.Button == MouseButtons.Right)
            {
                // Is the Shift or Control key pressed?
                bool shiftOrControlKeyPressed = (this.ModifierKeys & (Keys.Shift | Keys.Control)) != 0;
                
                // Are all the elements below the cursor already selected?
                bool allElementsSelected = true;
                // An empty list leaves allElementsSelected true, which matters only when combined
                // with a non-empty list below.
                foreach (Element element in elementsAtPoint)
                {
                    if (!Workspace.Selection.Contains(element))
                    {
                        allElementsSelected = false;
                        break;
                    }
                }

                // Case: no Shift or Control key is presssed, and no elements are at the cursor
                if (!shiftOrControlKeyPressed && elementsAtPoint.Count == 0)
                {
                    // then, Clear the selection
                    Workspace.Selection.Clear();
                }
                // Case: Shift or Control key is pressed, and there are elements under the cursor
                else if (shiftOrControlKeyPressed && elementsAtPoint.Count > 0)
                {
                    // Toggle the selection of each element under the cursor
                    foreach (Element element in elementsAtPoint)
                    {
                        // Each element flips on its own, so a mix of selected and unselected
                        // elements under the cursor swaps states rather than all ending the same
                        // way.
                        Workspace.Selection.Toggle(element);
                    }
                }
                // Case: elements are under the cursor and not all of them are selected
                else if (elementsAtPoint.Count > 0 && !allElementsSelected)
                {
                    // Select all the elements currently under the cursor
                    Workspace.Selection.SelectElements(elementsAtPoint);
                }
                               
                // When every element under the cursor is already selected, the selection is kept
                // so the context menu opened on mouse up acts on it.
                return;
            }

            // Case: Left mouse button click
            
            // Case: No element to select

            if (elementAtPoint == null)
            {
                // Clear the selection, unless a Shift or Control key is pressed
                if ((this.ModifierKeys & (Keys.Shift | Keys.Control)) == 0)
                {
                    // An empty-space click with Shift or Control held keeps the current selection.
                    Workspace.Selection.Clear();
                }
                return;
            }
            // An element is at the cursor

            // Case: Shift or Control is pressed
            if ((this.ModifierKeys & (Keys.Shift | Keys.Control)) != 0)
            {
                // Case: no unselected elements under the cursor: Toggle the selection of the elements
                if (unselectedElementsAtPoint.Count == 0)
                {
                    // Toggling is used only when every element at the point is already selected,
                    // which deselects them all.
                    Workspace.Selection.ToggleRange(elementsAtPoint);
                }
                // Case: there are unselected elements under the cursor, add these to the selection
                else
                {
                    // Only the unselected ones are added; toggling the mixed set would deselect
                    // the elements that were already selected.
                    Workspace.Selection.AddElements(unselectedElementsAtPoint);
                }
            }
            // Case: Shift or Control is not pressed, Select all the elements currently under the cursor
            else
            {
                // Clicking replaces the whole selection with the elements under the cursor, even
                // when they were already selected together with others.
                Workspace.Selection.SelectElements(elementsAtPoint);
            }
        }

        /// <summary>
        /// Overridden as empty so the base auto-scroll during a drag never runs for this tool.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {}

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Right)
            {
                // A pending refresh suppresses the menu once and is then cleared, so the next
                // right click shows it.
                if (!needsRefresh)
                {
                    Workspace.ShowContextMenu(e.Location);
                }

                needsRefresh = false;
            }

            isMouseDown = false;
        }
    }
}
