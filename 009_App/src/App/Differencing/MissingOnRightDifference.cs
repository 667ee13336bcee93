using System.Collections.Generic;
using IntegritiDiff.DataSource;

namespace App.Differencing
{
    /// <summary>
    /// A value found only in the left file.
    /// </summary>
    public sealed class MissingOnRightDifference : DiffResult
    {
        private readonly string value;

        public MissingOnRightDifference(string name, string value) : base(name)
        {
            this.value = value;
        }

        public override List<SourecDataItem> GetDataItems()
        {
            return new List<SourecDataItem> { new SourecDataItem(ItemName, value, null) };
        }
    }
}
