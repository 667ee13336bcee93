using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;

namespace App.Differencing
{
    /// <summary>
    /// A container of one export's entities (the globals, or one controller's), listed by entity
    /// type.
    /// </summary>
    public abstract class ComparableItem
    {
        protected ComparableItem(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }
        public string Name { get; }
        public ConcurrentDictionary<EntityType, List<EntityKey>> ItemsByType { get; } = new ConcurrentDictionary<EntityType, List<EntityKey>>();

        /// <summary>
        /// The globals containers match each other. Controllers match by ID, and in
        /// ByNameAndAddress mode by name (ignoring case), so a renumbered controller still pairs.
        /// </summary>
        public bool Matches(ComparableItem other, ExportLoader.MatchMode mode)
        {
            if (Id == 0 || other.Id == 0)
                return Id == other.Id;
            if (mode == ExportLoader.MatchMode.ByNameAndAddress && !string.IsNullOrWhiteSpace(Name))
                return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
            return Id == other.Id;
        }
    }
}
