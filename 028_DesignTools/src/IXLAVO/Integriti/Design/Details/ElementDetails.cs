/*
 * Base class for an element's details object. It holds the canvas, document and element
 * references, sends format changes to listeners through an event, and tracks an edit session.
 * BeginEdit, EndEdit and CancelEdit flip one flag, so the protected hooks run only on a real state
 * change. The canvas and document setters share one change hook.
 */
using DesignTools;
using IXLAVO.Integriti.Design.Elements;
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.PDNStructures;

namespace IXLAVO.Integriti.Design.Details
{
    public abstract class ElementDetails
    {
        /// <summary>
        /// True between BeginEdit and the matching EndEdit or CancelEdit. A second BeginEdit while
        /// already editing does nothing, so OnBeginEdit runs once per session.
        /// </summary>
        bool m_editing=false;

        public abstract void RequestUpdate();

        public event EventHandler<ElementFormatEventArgs2> ElementFormatUpdate;

        //raise event to request signaling listeners of the new update (and passing optional event args to the listeners):
        //  This format allows element detail initiated format updates to be received from multiple listeners
        public void OnElementFormatUpdate(ElementFormatEventArgs2 args)
        {
            // With no subscribers the event is null and the call is skipped. Handlers run
            // synchronously in subscription order, with this object as sender.
            if (ElementFormatUpdate != null)
                ElementFormatUpdate(this, args);
        }

        /// <summary>
        /// XmlIgnore keeps this runtime reference out of XML serialization of the details.
        /// </summary>
        [XmlIgnore]
        public DesignCanvas Workspace
        {
            get
            {
                return m_workspace;
            }
            set
            {
                m_workspace = value;
                OnWorkspaceChanged();
            }
        }

        [XmlIgnore]
        public SchematicDocument VGDocument
        {
            get
            {
                return m_vgDocument;
            }
            set
            {
                m_vgDocument = value;
                // Both setters call the same hook, so a subclass reacts to a change of either
                // reference, even when the same value is assigned again.
                OnWorkspaceChanged();
            }
        }

        protected virtual void OnWorkspaceChanged()
        {
        }

        public void BeginEdit()
        {
            if (m_editing)
                return;

            m_editing = true;
            OnBeginEdit();
        }

        protected virtual void OnBeginEdit()
        {

        }

        //revert the changes to the last chnages if in editing mode
        public void CancelEdit()
        {
            if (!m_editing)
                return;

            m_editing = false;
            OnCancelEdit();
        }

        protected virtual void OnCancelEdit()
        {

        }

        public void EndEdit()
        {
            // Ending or cancelling with no edit open is a no-op, so OnEndEdit and OnCancelEdit
            // never run without a preceding BeginEdit.
            if (!m_editing)
                return;

            m_editing = false;
            OnEndEdit();
        }

        protected virtual void OnEndEdit()
        {

        }

        public override string ToString()
        {
            return "";
        }

        public virtual void UpdateElement(Element element, SchematicDocument vgDocument)
        {
        }

        [XmlIgnore]
        public Element Element { get; set; }
        private DesignCanvas m_workspace;
        private SchematicDocument m_vgDocument;
    }
}
