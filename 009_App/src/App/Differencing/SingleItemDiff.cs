using System.Collections.Generic;

namespace App.Differencing
{
    /// <summary>
    /// Stands for an entity found only in the left-hand configuration, labelled with its runtime
    /// type name.
    /// </summary>
    internal sealed class SingleItemDiff : DiffItemBase
    {
        public SingleItemDiff(EntityKey key, ExportLoader.MatchMode matchMode) : base(key, null, matchMode)
        {
        }

        public override List<DiffResult> GetDiffResults()
        {
            return new List<DiffResult> { new MissingOnRightDifference(leftItem.Entity.GetType().Name, Name) };
        }
    }
}
