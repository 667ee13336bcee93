using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// A step made of other steps; its own children are never run or summarised here beyond what
    /// each child returns.
    /// </summary>
    public abstract class ListTaskAction : TaskAction
    {
        public List<TaskAction> Actions { get; set; }


        protected ListTaskAction()
        {
        }

        /// <summary>
        /// Null Actions gives an empty list. Only what each child's GetFlattenedChildren returns is
        /// collected, recursively and in list order, so nesting depth is set by the children.
        /// </summary>
        public override IList<TaskAction> GetFlattenedChildren()
        {
            IList<TaskAction> flattened = new List<TaskAction>();
            if (Actions == null)
            {
                return flattened;
            }
            foreach (TaskAction action in Actions)
            {
                foreach (TaskAction child in action.GetFlattenedChildren())
                {
                    flattened.Add(child);
                }
            }
            return flattened;
        }

        public override string GetActionSummary()
        {
            // A null or empty list falls back to the base summary.
            if (Actions == null || !Actions.Any())
            {
                return base.GetActionSummary();
            }
            // For example, two children summarised "A" and "B" give "<TypeName> where A,B".
            return $"{GetType().Name} where {string.Join(",", Actions.Select(a => a.GetActionSummary()))}";
        }
    }
}
