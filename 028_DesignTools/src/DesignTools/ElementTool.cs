/*
 * Base class for tools that turn a set of received points into one new element. OnPointsReceived
 * stores the points and then calls CreateElementInDocument. That method asks the subclass's
 * CreateElement for the element, runs the OnElementCreating and OnElementCreated hooks around the
 * insertion, and finally shows and refreshes the element in the view.
 */
using System.Collections.Generic;

namespace DesignTools
{
	public abstract class ElementTool : VectorTool
	{
		#region Properties
		IXLAVO.Integriti.Design.Elements.Element lastCreated;
		#endregion

		public IXLAVO.Integriti.Design.Elements.Element LastCreated
		{
			get
			{
				return lastCreated;
			}
			private set
			{
				this.lastCreated = value;
			}
		}

		public ElementTool(VectorDocumentViewBase documentView, string name, string caption, System.Drawing.Image image, System.Drawing.Image largeImage) : base(documentView, name, caption, image, largeImage)
		{
		}

		/// <summary>
		/// Set by OnPointsReceived just before CreateElementInDocument runs, so CreateElement
		/// overrides can read the latest points from here.
		/// </summary>
		protected List<System.Drawing.PointF> points;

		#region Functions
		protected abstract IXLAVO.Integriti.Design.Elements.Element CreateElement();

		protected virtual void OnElementCreating()
		{

		}

		protected virtual void OnElementCreated()
		{

		}

		protected void CreateElementInDocument()
		{
			var document = this.DocumentView.CurrentDocument;
			if (document == null)
				return;

			var element = this.CreateElement();
			// LastCreated is assigned before the null check, so a null result from CreateElement
			// replaces the previous value with null.
			this.LastCreated = element;

			if (element == null)
			{
				return;
			}

			this.OnElementCreating();
			var details = this.DocumentView.GetElementDetails(element, this);
			element.ElementDetails = details;
			// The element joins the document through an ElementMembershipAction handed to the
			// view's History, not by adding it to the document directly.
			this.DocumentView.History.Do(new ElementMembershipAction(document, DocumentView, new List<IXLAVO.Integriti.Design.Elements.Element>() { element }));
			this.DocumentView.ShowElementsTab(new List<IXLAVO.Integriti.Design.Elements.Element>() { element }, VectorDocumentViewBase.TabbedElementsArgs.ElementTabKind.FirstTab);
			this.OnElementCreated();
			this.DocumentView.RefreshElementDetails(element);
		}

		protected override void OnPointsReceived(List<System.Drawing.PointF> receivedPoints)
		{
			points = receivedPoints;
			this.CreateElementInDocument();
		}
		#endregion
	}
}
