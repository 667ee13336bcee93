using System.Collections.Generic;
using IntegritiDiff.DataSource;

namespace App.Differencing
{
    /// <summary>
    /// A value found only in the right file.
    /// </summary>
    public sealed class MissingOnLeftDifference : DiffResult
    {
        private readonly string value;

        public MissingOnLeftDifference(string name, string value) : base(name)
        {
            this.value = value;
        }

        public override List<SourecDataItem> GetDataItems()
        {
            return new List<SourecDataItem> { new SourecDataItem(ItemName, null, value) };
        }
    }
}
