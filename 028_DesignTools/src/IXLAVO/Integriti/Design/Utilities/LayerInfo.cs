/*
 * A layer records its members twice: as live Element objects in a private set, and as their Guid
 * IDs in StoredElementGuids, the only membership form not excluded from XML serialization.
 * AddElement and RemoveElement change both sets together. After loading, PopulateElementsFromIds
 * rebuilds the object set by looking up the stored IDs in a given element list, while
 * CleanStoredElementGuids rewrites only the IDs. Setting Visible raises VisibilityChanged for
 * listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using DesignTools;

namespace IXLAVO.Integriti.Design.Utilities
{
	public abstract class LayerInfo
	{
        public HashSet<Guid> StoredElementGuids { get; set; } = new HashSet<Guid>();

        public LayerInfo()
		{

		}

		public LayerInfo(int id)
		{
			ID = id;

		}

		public int ID { get; set; }

		/// <summary>
		/// Name of the layer
		/// </summary>
		public string Name { get; set; }


		[XmlIgnore]
		public SchematicDocument VGDocument { get; set; }


		/// <summary>
		/// Elements that belong to the layer
		/// </summary>
        [XmlIgnore]
        public ReadOnlyCollection<Element> Elements { get { return m_elements.ToList().AsReadOnly(); } }
        /// <summary>
        /// Membership uses Element's own equality. Elements returns a new read-only copy on each
        /// call, so later changes do not show in an earlier copy.
        /// </summary>
        HashSet<Element> m_elements = new HashSet<Element>();
		public void AddElement(Element e)
		{
			m_elements.Add(e);
            StoredElementGuids.Add(e.ID);
		}

		public void AddElements(List<Element> elements)
		{
			foreach (Element e in elements)
			{
				AddElement(e);
			}
		}

		public void RemoveElement(Element e)
		{
			m_elements.Remove(e);
            StoredElementGuids.Remove(e.ID);
		}

		public void RemoveElements(List<Element> elements)
		{
			foreach (Element e in elements)
			{
				RemoveElement(e);
			}
		}

		public bool ContainsElement(Element e)
		{
			return m_elements.Contains(e);
		}

		/// <summary>
		/// Visibility delegates
		/// </summary>
		public delegate void VisibilityChangedEventHandler(object sender, EventArgs e);

		public event VisibilityChangedEventHandler VisibilityChanged;

        /// <summary>
        /// A null list gives an empty result; otherwise the result holds each element found both in
        /// the layer and in the list, once.
        /// </summary>
        public List<Element> GetCommonElements(List<Element> elements)
        {
            if (elements == null)
                return new List<Element>();

            var Intersection = new HashSet<Element>(m_elements);
            Intersection.IntersectWith(elements);
            return Intersection.ToList();
        }

        public bool IsSupersetOf(IEnumerable<Element> other)
        {
            return m_elements.IsSupersetOf(other);
        }

        /// <summary>
        /// IDs missing from elementList are dropped, and a stored group is replaced by its
        /// flattened elements, so afterwards the IDs are those of the group's members, not of the
        /// group.
        /// </summary>
        public void PopulateElementsFromIds(List<Element> elementList)
        {
            var foundElements = GetFoundElementList(elementList);

            StoredElementGuids = foundElements.Select(e => e.ID).ToHashSet();
            m_elements = foundElements.ToHashSet();
        }


        /// <summary>
        /// Uses the same lookup as PopulateElementsFromIds but leaves the element set untouched, so
        /// the two sets can disagree afterwards.
        /// </summary>
        public void CleanStoredElementGuids(List<Element> elementList)
        {
            var foundElements = GetFoundElementList(elementList);

            StoredElementGuids = foundElements.Select(e => e.ID).ToHashSet();
        }

        private List<Element> GetFoundElementList(List<Element> elementList)
        {
            List<Element> foundElements = new List<Element>();
            foreach (var id in StoredElementGuids)
            {
                // Linear search for each stored ID, so the cost grows with the number of IDs times
                // the list length.
                var foundElement = elementList.FirstOrDefault(e => e.ID.Equals(id));
                if (foundElement != null)
                {
                    if (foundElement is GroupElement)
                    {
                        foundElements.AddRange((foundElement as GroupElement).GetFlattenedElements(false));
                    }
                    else
                    {
                        foundElements.Add(foundElement);
                    }
                }
            }

            return foundElements;
        }

		protected virtual void OnVisibilityChanged(EventArgs e)
		{
			VisibilityChanged?.Invoke(this, e);
		}

		private bool m_visible;
		/// <summary>
		/// Whether elements on the layer are visible
		/// </summary>
		public bool Visible
		{
			get { return m_visible; }
			// Raises the event on every assignment, even when the value is unchanged.
			set { m_visible = value; OnVisibilityChanged(EventArgs.Empty); }
		}


		/// <summary>
		/// Whether or not the layer should be made visible when a page is loaded for viewing
		/// </summary>
		[XmlIgnore]
		public virtual bool IsViewable { get { return true; } }

		public override string ToString()
		{
			// For example, Name "Walls" and ID 3 give "Walls (3)".
			return string.Format("{0} ({1})", Name, ID);
		}

		/// <summary>
		/// Used by the diagram control to show/hide a layer when previewing
		/// it's elements on hover. If true then it indicates the layer 
		/// visibility that will be applied.
		/// </summary>
		[XmlIgnore]
		public bool PreviewVisibility { get; set; }
	}
}
