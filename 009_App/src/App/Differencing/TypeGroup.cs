using System.Collections.Generic;

namespace App.Differencing
{
    /// <summary>
    /// The differences found for one compared item.
    /// </summary>
    public sealed class TypeGroup
    {
        public TypeGroup(string name, List<DiffResult> results)
        {
            ItemName = name;
            Results = results;
        }

        public string ItemName { get; }
        public List<DiffResult> Results { get; }
    }
}
