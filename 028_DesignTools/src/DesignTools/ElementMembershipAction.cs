/*
 * Reversible step working directly on a SchematicDocument: Restore removes a fixed list of
 * elements and clears the selection, and Ungroup adds them back, refreshes each one and selects
 * them. Both return at once if no document was given. Errors inside the loop are logged rather
 * than rethrown, and RaiseChanged runs in a finally so listeners hear of the change even when the
 * loop stops early.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;
using IXLAVO.Logging;

namespace DesignTools
{
    public partial class ElementMembershipAction : IGroupingCommand
    {
        private SchematicDocument _document;
        private List<Element> _elements;

        public ElementMembershipAction(SchematicDocument document, VectorDocumentViewBase view, System.Collections.Generic.List<IXLAVO.Integriti.Design.Elements.Element> elements)
        {
            _document = document;
            _elements = elements;
        }

        public void Group(VectorDocumentViewBase view)
        {
            // nothing here
        }

        public void Restore(VectorDocumentViewBase view)
        {
            if (_document == null)
            {
                return;
            }

            try
            {
                foreach (Element item in _elements)
                {
                    // Only an element that the document actually removed is also removed by its
                    // ID.
                    if (_document.RemoveElement(item))
                    {
                        _document.RemoveElementById(item.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Unable to do UndoAction");
            }
            finally
            {
                _document.RaiseChanged();
            }
            _document.ClearSelection();
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            if (_document == null)
            {
                return;
            }

            try
            {
                foreach (Element item in _elements)
                {
                    // An element the document refuses is logged as a warning and skipped, not
                    // refreshed, yet it is still passed to SelectElements below.
                    if (_document.AddElement(item))
                    {
                        _document.RefreshElementDetails(item, null);
                        _document.RequestUpdatedLocation(item);
                    }
                    else
                    {
                        Log.Write(LogLevel.Warning, "Unable to add element in DoAction");
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so elements after the failing one are not added.
                Log.WriteException(LogLevel.Error, ex, "Unable to do DoAction");
            }
            finally
            {
                _document.RaiseChanged();
            }
            _document.SelectElements(_elements);
        }

    }
}
