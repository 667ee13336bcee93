using System.Collections.Generic;

namespace App.Differencing
{
    /// <summary>
    /// Reports a single named value present only on the left side.
    /// </summary>
    internal sealed class NamedItemDiff : DiffItemBase
    {
        private readonly string value;

        public NamedItemDiff(string name, string value) : base(name)
        {
            this.value = value;
        }

        public override List<DiffResult> GetDiffResults()
        {
            return new List<DiffResult> { new MissingOnRightDifference(value, Name) };
        }
    }
}
