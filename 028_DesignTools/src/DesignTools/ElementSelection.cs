using IXLAVO.Integriti.Design.Elements;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DesignTools
{
	/// <summary>
	/// Keeps the selected elements in order and raises Changing, Changed, Cleared, ElementAdded and
	/// ElementRemoved events; Changed is held back while updates are suspended.
	/// </summary>
	public partial class ElementSelection
	{
		// Fields
		private int updateDepth;
		private SchematicDocument document;
		private List<Element> elements = new List<Element>();
		/// <summary>
		/// Filled only by AddItem, so it can hold fewer entries than elements; Clear empties both
		/// lists.
		/// </summary>
		private List<ElementSelection.SelectionItem> items = new List<ElementSelection.SelectionItem>();

		/// <summary>
		/// Returns all elements in the selection.
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<Element> Elements
		{
			get
			{
				// A read-only wrapper over the live list, so callers see later changes but cannot
				// make them.
				return this.elements.AsReadOnly();
			}
		}

		/// <summary>
		/// Returns all items in the selection.
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<ElementSelection.SelectionItem> Items
		{
			get
			{
				return this.items.AsReadOnly();
			}
		}

		/// <summary>
		/// Whether this selection is a selection or not (actually contains elements).
		/// </summary>
		public bool HasElements { get { return this.elements.Count > 0; } }

		/// <summary>
		/// False while updates are suspended (the selection is paused).
		/// </summary>
		public bool IsEnabled { get { return this.updateDepth == 0; } }

		public SchematicDocument VGDocument
		{
			get { return this.document; }
			set { this.document = value; }
		}

		/// <summary>
		/// Good to put one of these in whenever adding or removing lines / circles from the selection
		/// </summary>
		public void SuspendUpdates()
		{
			// Calls nest: two SuspendUpdates need two ResumeUpdates before Changed fires again.
			this.updateDepth++;
		}

		/// <summary>
		/// End a SuspendUpdates call
		/// </summary>
		public void ResumeUpdates()
		{
			// Every ResumeUpdates calls OnChanged, which only fires once the depth is back to
			// zero, so a batch gives one Changed.
			this.updateDepth--;
			this.OnChanged();
		}

		/// <summary>
		/// Select a single element.
		/// </summary>
		public void SelectElement(Element element)
		{
			// Changing fires even if the element was already the only one selected; items is not
			// cleared here.
			this.OnChanging();
			this.elements.Clear();

			this.OnCleared();

			this.elements.Add(element);

			this.OnElementAdded(element);
			this.OnChanged();
		}

		internal void SelectElements(List<Element> elementsToSelect)
		{
			// Suspending makes Clear and every AddElement call raise one Changed at the end
			// instead of one each.
			this.SuspendUpdates();
			try
			{
				this.Clear();
				this.AddElements(elementsToSelect);
			}
			finally
			{
				this.ResumeUpdates();
			}
		}

		/// <summary>
		/// Adds the element if it is not selected, else removes it.
		/// </summary>
		public void Toggle(Element element)
		{
			if (this.elements.Contains(element))
				this.RemoveElement(element);
			else
				this.AddElement(element);
		}

		public void ToggleRange(IEnumerable<Element> elementsToToggle)
		{
			foreach (Element element in elementsToToggle)
				this.Toggle(element);
		}

		/// <summary>
		/// Clear the selection
		/// </summary>
		public void Clear()
		{
			this.OnChanging();
			this.elements.Clear();
			this.items.Clear();
			this.OnCleared();
			this.OnChanged();
		}

		public void AddItem(ElementSelection.SelectionItem item)
		{
			// Duplicates are checked by element, so a second item for a selected element is
			// dropped. No ElementAdded fires here.
			if (this.elements.Contains(item.Element) == true)
			{
				return;
			}

			this.OnChanging();
			this.elements.Add(item.Element);
			this.items.Add(item);

			this.OnChanged();
		}

		/// <summary>
		/// Add an element to the selection
		/// </summary>
		/// <param name="element">The element to add.</param>
		public void AddElement(Element element)
		{
			// Adding an element that is already selected raises no events at all.
			if (this.elements.Contains(element) == true)
			{
				return;
			}

			this.OnChanging();
			this.elements.Add(element);

			this.OnElementAdded(element);
			this.OnChanged();
		}

		/// <summary>
		/// Adds all of the elements to the selection
		/// </summary>
		/// <param name="elementsToAdd">The elements to add.</param>
		public void AddElements(IEnumerable<Element> elementsToAdd)
		{
			if (elementsToAdd == null)
				return;

			this.SuspendUpdates();
			try
			{
				foreach (Element el in elementsToAdd)
				{
					this.AddElement(el);
				}
				// The finally block still runs, so ResumeUpdates is balanced on return and on
				// exception.
				return;
			}
			finally
			{
				this.ResumeUpdates();
			}
		}

		/// <summary>
		/// Removes an element from the selection.
		/// </summary>
		/// <param name="element">The element to remove.</param>
		public void RemoveElement(Element element)
		{
			// Changing, ElementRemoved and Changed fire even when the element was not in the
			// selection.
			this.OnChanging();
			this.elements.Remove(element);

			this.OnElementRemoved(element);
			this.OnChanged();
		}

		/// <summary>
		/// Removes all of the elements from the selection.
		/// </summary>
		/// <param name="elementsToRemove">The elements to remove.</param>
		public void RemoveElements(IEnumerable<Element> elementsToRemove)
		{
			this.SuspendUpdates();
			try
			{
				// A null argument throws here, unlike AddElements, which returns early;
				// ResumeUpdates still runs.
				foreach (Element el in elementsToRemove)
				{
					this.RemoveElement(el);
				}
				return;
			}
			finally
			{
				this.ResumeUpdates();
			}
		}

		/// <summary>
		/// Whether an element is selected or not.
		/// </summary>
		/// <param name="element">The element to check.</param>
		internal bool Contains(Element element)
		{
			return this.elements.Contains(element);
		}

		/// <summary>
		/// Toggles the selection status of an element; if the element is not currently selected it is added to the selection, otherwise it is removed.
		/// </summary>
		/// <param name="element">The element to toggle the selection status of.</param>
		internal void ToggleElement(Element element)
		{
			if (this.Contains(element) == true)
			{
				this.RemoveElement(element);
				return;
			}
			this.AddElement(element);
		}

		/// <summary>
		/// Fires once an element has been deselected.
		/// </summary>
		public event EventHandler<IXLAVO.Util.EventArgs<Element>> ElementRemoved;

		/// <summary>
		/// Fires the ElementRemoved event.
		/// </summary>
		/// <param name="element">The deselected element.</param>
		private void OnElementRemoved(Element element)
		{
			if (this.ElementRemoved != null)
			{
				this.ElementRemoved(this, new IXLAVO.Util.EventArgs<Element>(element));
			}
		}

		/// <summary>
		/// Fires once an element has been selected.
		/// </summary>
		public event EventHandler<IXLAVO.Util.EventArgs<Element>> ElementAdded;

		/// <summary>
		/// Fires the ElementAdded event.
		/// </summary>
		/// <param name="element">The selected element.</param>
		private void OnElementAdded(Element element)
		{
			if (this.ElementAdded != null)
			{
				this.ElementAdded(this, new IXLAVO.Util.EventArgs<Element>(element));
			}
		}

		/// <summary>
		/// Fires once after the selected collection has been cleared.
		/// </summary>
		public event EventHandler Cleared;

		private void OnCleared()
		{
			if (this.Cleared != null)
			{
				this.Cleared(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Fires once before the selection has been changed (signifycantly enough that the selection is dirty)
		/// </summary>
		public event EventHandler Changing;

		private void OnChanging()
		{
			if (this.Changing != null)
			{
				this.Changing(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Fires once after the selection has been changed (significantly enough that the selection is dirty)
		/// </summary>
		public event EventHandler Changed;

		private void OnChanged()
		{
			// Only Changed is held back; Changing, Cleared, ElementAdded and ElementRemoved fire
			// at once even inside a suspended batch.
			if (this.updateDepth > 0)
			{
				return;
			}
			if (this.Changed != null)
			{
				this.Changed(this, EventArgs.Empty);
			}
		}

		public class ItemState
		{
			public Element Target;
			public bool Selected = false;
		}

		public class SelectionItem
		{
			public Element Element;
			public ElementSelection.ItemState state;

			/// <summary>
			/// Creates the state on first use and overwrites both fields on every call.
			/// </summary>
			public void SetState(Element element,bool selected = false)
			{
				if (this.state == null)
				{
					this.state = new ElementSelection.ItemState();
				}
				this.state.Target = element;
				this.state.Selected = selected;
			}
		}
	}
}
