namespace Utilities
{
    using System.Collections.Generic;

    /// <summary>
    /// Generic collection of values stored in a list, with an optional dictionary for looking up their indices.<para/>
    /// The indices of values are equal to the order in which they were added.
    /// </summary>
    /// <typeparam name="T">Type parameter.</typeparam>
    public class IndexTable<T>
    {
        private SortOrder mode;
        private List<T> items;
        private Dictionary<T, int> indices;

        /// <summary>
        /// Only Ascending builds the lookup, and it matches by reference. In any other mode, Intern
        /// always appends and returns -1, and Clear leaves indices null.
        /// </summary>
        public IndexTable(SortOrder sortOrder)
        {
            mode = sortOrder;
            items = new List<T>();
            if (mode == SortOrder.Ascending)
            {
                indices = new Dictionary<T, int>(new ReferenceComparer<T>());
            }
        }

        /// <summary>
        /// This overload matches by the type's default equality, not by reference.
        /// </summary>
        public IndexTable()
        {
            mode = SortOrder.Ascending;
            items = new List<T>();
            indices = new Dictionary<T, int>();
        }

        /// <summary>
        /// Add a value.<para/>
        /// If the value is already present in collection, its index is returned.<para/>
        /// Otherwise the value is added to the collection and -1 is returned.
        /// </summary>
        /// <param name="value">The value to store in the collection.</param>
        /// <returns>Index of an already present value, or -1.</returns>
        public int Intern(T value)
        {
            if (mode == SortOrder.Ascending)
            {
                if (indices.TryGetValue(value, out int existingIndex))
                {
                    return existingIndex;
                }
            }

            // A new value's index is the list count before adding. The caller has to track it,
            // because -1 is returned.
            var newIndex = items.Count;
            items.Add(value);
            if (mode == SortOrder.Ascending)
            {
                indices.Add(value, newIndex);
            }

            return -1;
        }

        /// <summary>
        /// Get a value at index.
        /// </summary>
        /// <param name="index">Index of value in the array.</param>
        /// <returns>Value.</returns>
        public T GetItem(int index)
        {
            return items[index];
        }

        /// <summary>
        /// Remove all values from the collection.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            indices?.Clear();
        }
    }
}
