/*
 * Base for photo ID element details: holds a card model context and calls OnContextChanged on
 * every assignment, so subclasses can react.
 */
using IXLAVO.Integriti.Design.Details;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements
{
    public abstract class PhotoIDElementDetails : ElementDetails
    {
        private CardModelContext m_context;
        protected PhotoIDElementDetails() : base() { }

        [XmlIgnore]
        public CardModelContext Context
        {
            get { return m_context; }
            // Runs even when the same value is assigned again.
            set
            {
                m_context = value;
                OnContextChanged();
            }
        }

        protected virtual void OnContextChanged() { }
    }
}
