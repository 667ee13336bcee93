/*
 * A ComparableItem for global entities, built with 0 and the label "Global Entities".
 */
using App.Differencing;

namespace IntegritiDiff.data
{
    public class DiffDataGlobalContainer: ComparableItem
    {
        public DiffDataGlobalContainer() : base(0, "Global Entities") { }
    }
}
