using System.Collections.Generic;
using IntegritiDiff.DataSource;

namespace App.Differencing
{
    /// <summary>
    /// One reported difference, named after the property or item it concerns.
    /// </summary>
    public abstract class DiffResult
    {
        protected DiffResult(string name)
        {
            ItemName = name;
        }

        public string ItemName { get; }

        /// <summary>
        /// The grid rows of this difference; the base has none of its own.
        /// </summary>
        public virtual List<SourecDataItem> GetDataItems()
        {
            return new List<SourecDataItem>();
        }
    }
}
