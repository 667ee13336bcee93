/*
 * Pastes the elements held in the settings clipboard into the current document. It deserializes
 * them with the document's known types, gives each element and every nested group child a new
 * Guid, and shifts each one by 20 units on both axes. Elements that have details are then
 * refreshed against the document. The resulting list goes to the view's history inside an
 * ElementSelectionCommand.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Logging;

namespace DesignTools
{
    public class PasteElementsCommandHandler : IEditCommand
    {
        public void Execute(VectorDocumentViewBase view)
        {
            var schema = view.CurrentDocument;
            if (schema == null)
                return;

            //the clipboard has to be available
            if (!CacheHost.Instance.Settings.HasClipboardData)
                return;

            List<Element> clipBoardElements = null;
            try
            {
                // On a read failure, the error is logged and the clipboard is cleared, so the same
                // bad data is not read again. The list stays null and the method returns.
                clipBoardElements = CacheHost.Instance.Settings.PasteElements(schema.KnownTypes);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Unable to deserialize Schematic element clipboard data");
                CacheHost.Instance.Settings.ClearClipboard();
            }

            if (clipBoardElements == null || clipBoardElements.Count == 0)
                return;

            foreach (var e in clipBoardElements)
            {
                // New IDs keep pasted copies distinct from their source elements, including when
                // the same clipboard data is pasted more than once.
                AssignNewIDToElement(schema, e);
            }

            //Send to the history
            view.History.Do(new ElementSelectionCommand(schema, view, clipBoardElements));
        }

        /// <summary>
        /// Recurses into groups, so every child also gets a new ID, an Initialized call and its own
        /// 20-unit shift.
        /// </summary>
        private void AssignNewIDToElement(SchematicDocument schema, Element element)
        {
            element.ID = Guid.NewGuid();

            element.Initialized();

            // Is it a group?
            var group = element as GroupElement;
            if (group != null)
            {
                foreach (var childElement in group.Elements)
                    AssignNewIDToElement(schema, childElement);
            }

            //and a slight offset for some evidence
            element.VecPosition.X += 20;
            element.VecPosition.Y += 20;


            // Elements without details stop here, with the new ID and offset already applied.
            if (element.ElementDetails == null)
                return;

            //Update data stored inside elements - well only the one element
            element.ElementDetails.UpdateElement(element, schema);
            element.ElementDetails.RequestUpdate();
        }
    }
}
