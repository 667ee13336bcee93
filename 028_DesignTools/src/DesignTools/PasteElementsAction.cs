/*
 * Pastes clipboard elements onto the canvas as a reversible insert. The elements are deserialized
 * from the shared settings and given fresh IDs down through nested groups. They are then shifted
 * to a spot 20 units right and down from the last paste location, or to the origin if that spot
 * misses the document. Finally they are handed to InsertElementsCommand through the canvas
 * history.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using IXLAVO.Logging;
using static IXLAVO.Util.Extensions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Integriti.Design;
using IXLAVO.Integriti.Design.Elements;
using DevExpress.XtraTreeList.Nodes;

namespace DesignTools
{
    public class PasteElementsAction : IUndoableAction
    {
        public PasteElementsAction()
        {

        }

        public void Execute(DesignCanvas canvas)
        {
            if (CacheHost.Instance.Settings.HasClipboardData == false)
                return;

            List<Element> beingPasted = null;
            try
            {
                beingPasted = CacheHost.Instance.Settings.PasteElements(canvas.ElementTypes);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Unable to deserialize Schematic element clipboard data");
                // Clearing the clipboard stops later pastes from failing on the same data;
                // beingPasted stays null, so the method returns below.
                CacheHost.Instance.Settings.ClearClipboard();
            }

            if (beingPasted == null || beingPasted.Count == 0)
                return;

            Rectangle oldLocation = ElementLayout.GetBounds(beingPasted);

            // Point is a struct, so this is a copy; Offset changes only the local value until it
            // is stored back further down.
            Point newLocationPoint = CacheHost.Instance.Settings.LastClipboardActionLocation;

            newLocationPoint.Offset(20, 20);

            //If its offset location is going to be outside of the current schematic
            //Put it at the origin instead
            Rectangle newLocation = oldLocation;
            newLocation.Location = newLocationPoint;

            // Only the shifted rectangle is tested; when it misses the document, the paste goes to
            // (0,0).
            if (!canvas.Document.Bounds.IntersectsWith(newLocation))
            {
                newLocationPoint = new Point(0, 0);
            }

            // Storing the used location makes repeated pastes cascade. With clipboard bounds at
            // (100,50) and a last location of (100,50), the paste goes to (120,70) with a
            // translate of (20,20), and the next paste lands at (140,90) with (40,40).
            CacheHost.Instance.Settings.LastClipboardActionLocation = newLocationPoint;

            //Calculate the difference between them and push them onto the diagram

            Point translate = new Point(newLocationPoint.X - oldLocation.X, newLocationPoint.Y - oldLocation.Y);

            foreach (Element element in beingPasted)
            {
                //Re-key them
                element.ID = Guid.NewGuid();
                // Only top-level elements get Initialized; nested ones below just receive new IDs.
                element.Initialized();

                //Recursive loopster
                if (element is GroupElement)
                {
                    ensureElementNewKeys(element as GroupElement);
                }

                //Translate their location slightly, so they don't get hidden underneath what was there before
                element.Translate(translate);

                if (element.ElementDetails != null)
                {
                    element.ElementDetails.Workspace = canvas;
                    element.ElementDetails.RequestUpdate();
                }
            }

            canvas.History.Do(new InsertElementsCommand(canvas, beingPasted));
        }

        private void ensureElementNewKeys(GroupElement group)
        {
            foreach (Element element in group.Elements)
            {
                element.ID = Guid.NewGuid();

                //Recursive loopster
                if (element is GroupElement)
                {
                    ensureElementNewKeys(element as GroupElement);
                }
            }
        }
    }
}
