using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.ORM.Criteria
{
	/// <summary>
	/// Defines the precedence rules for ordering a list of objects.
	/// </summary>
	public class SortExpression
	{
		private readonly List<SortElement> sortCriteria = new List<SortElement>();

		public SortExpression()
		{
		}

		public SortExpression(params SortElement[] sortElements)
			: this((IEnumerable<SortElement>)sortElements)
		{
		}

		public SortExpression(IEnumerable<SortElement> sortElements)
		{
            // The list is copied, so the caller's sequence is not shared.
            sortCriteria = new List<SortElement>(sortElements);
		}

		public SortExpression(string propertyName, SortOrder sortOrder)
		{
		    this.Add(propertyName, sortOrder);
		}

		/// <summary>
		/// Add a new PropertySort to the current SortExpression.
		/// </summary>
		/// <param name="propertyName">Name of the property where the sort should be based</param>
		/// <param name="sortOrder">Direction of the sort</param>
		/// <returns>The current SortExpression</returns>
        public SortExpression Add(string propertyName, SortOrder sortOrder)
		{
            //Remove any pre-existing sort on the same property that would be redundant with the 
            //sort list or which would sort in a different order than the explicitly added one
            RemoveSortElement(propertyName);
			// Appended last, so a re-added property moves to the lowest precedence. For example,
			// sorts A, B followed by Add(A) give B, A.
			this.SortCriteria.Add(new PropertySort(propertyName, sortOrder));
			return this;
		}

	    /// <summary>
	    /// Only the first match is removed, and only plain property sorts are matched, so a
	    /// coalesced sort that names the same property stays. Matching is ordinal and
	    /// case-sensitive, and an element with a null name throws.
	    /// </summary>
	    private void RemoveSortElement(string propertyName)
	    {
            int preExisting = this.SortCriteria.FindIndex(p => p is PropertySort && ((PropertySort)p).PropertyName.Equals(propertyName));
            if (preExisting >= 0) SortCriteria.RemoveAt(preExisting);
        }

        public List<SortElement> SortCriteria
		{
			get { return this.sortCriteria; }
		}

        internal bool IsEmpty()
        {
            return !this.SortCriteria.Any();
        }
    }
}
