using System.Collections.Generic;
using IntegritiDiff.DataSource;

namespace App.Differencing
{
    /// <summary>
    /// A value present on both sides that differs.
    /// </summary>
    public sealed class DataDifference : DiffResult
    {
        private readonly string leftValue;
        private readonly string rightValue;

        public DataDifference(string name, string leftValue, string rightValue) : base(name)
        {
            this.leftValue = leftValue;
            this.rightValue = rightValue;
        }

        public override List<SourecDataItem> GetDataItems()
        {
            return new List<SourecDataItem> { new SourecDataItem(ItemName, leftValue, rightValue) };
        }
    }
}
