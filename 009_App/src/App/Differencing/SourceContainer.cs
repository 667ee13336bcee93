using System.Collections.Generic;

namespace App.Differencing
{
    /// <summary>
    /// The differences of one container (globals, a controller, or -1 for whole controllers),
    /// grouped by type name.
    /// </summary>
    public sealed class SourceContainer
    {
        public SourceContainer(int id, string name)
        {
            Id = id;
            ItemName = name;
        }

        public int Id { get; }
        public string ItemName { get; }
        public Dictionary<string, List<TypeGroup>> Groups { get; } = new Dictionary<string, List<TypeGroup>>();
    }
}
