using System.Collections.Generic;

namespace App.Differencing
{
    /// <summary>
    /// One compared item: an entity from the left file, the right file or both, or a named
    /// container found on one side only. The name is the entity's name, or its address when the
    /// name is blank.
    /// </summary>
    public abstract class DiffItemBase
    {
        protected EntityKey leftItem;
        protected EntityKey rightItem;
        protected ExportLoader.MatchMode compareMode;

        protected DiffItemBase(EntityKey left, EntityKey right, ExportLoader.MatchMode matchMode)
        {
            leftItem = left;
            rightItem = right;
            compareMode = matchMode;
            var entity = (left ?? right).Entity;
            Name = string.IsNullOrWhiteSpace(entity.Name) ? entity.Address : entity.Name;
        }

        protected DiffItemBase(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public EntityKey LeftItem => leftItem;
        public EntityKey RightItem => rightItem;

        public abstract List<DiffResult> GetDiffResults();
    }
}
