using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Scheduler.Actions {
    /// <summary>
    /// A list of tasks to be executed in parallel
    /// </summary>
    public class ParallelTaskAction : ListTaskAction {
        private readonly object m_syncLock = new object();

        public ParallelTaskAction() {
            Actions = new List<TaskAction>();
        }

        public override TaskActionType ActionType => TaskActionType.ParallelList;


        /// <summary>
        /// Run the list of tasks
        /// </summary>
        /// <returns>False if one of the failures throws false</returns>
        public override bool Execute(ContextBase context) {
            // Starting at true makes an empty list report success. Every child still runs, and any
            // single false makes the whole result false.
            bool result = true;

            // Execute in pararalel, logically evaluating the results of each correctly
            // and ensuring that no two tasks update the result at the same time
            Actions.AsParallel()
                .Select(ta => {
                    // Each child takes this list's Master before it runs, so nested actions share
                    // the same master.
                    ta.Master = Master;
                    return ta.Execute(context);
                })
                .ForAll(r => {
                    // ForAll delivers results on several threads. The lock keeps the &=
                    // read-modify-write from losing a false.
                    lock (m_syncLock) {
                        result &= r;
                    }
                });

            return result;
        }

        public override string ActionTypeName() {
            return Trans("Parallel");
        }

        public override string ToString() {
            return Trans("Parellel list tasks") + ": " + Actions.Count +
                       " tasks";
        }
    }
}
