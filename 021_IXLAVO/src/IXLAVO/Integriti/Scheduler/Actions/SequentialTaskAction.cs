/*
 * Runs a list of task actions one after another and combines their results. Each child gets the
 * container's context before it runs. A failure is logged and stops the run unless that child
 * ignores errors, and a scheduler shutdown ends the run at once with false.
 */
namespace IXLAVO.Integriti.Scheduler.Actions
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    using IXLAVO.Integriti.Common.Qualification;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.Integriti.Scheduler;
    using IXLAVO.Integriti.Scheduler.Actions;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using IXLAVO.UI;
    using IXLAVO.Util;
    using Scheduling;

    /// <summary>
    /// The IXLAVO.Integriti.Scheduler.Actions.SequentialTaskAction class represents the Sequential Task
    /// Sequentially execute each task in the contained list.
    /// \ingroup schedulerContainerTasks
    /// </summary>
    /// <remarks>
    /// <para>
    /// <para>Tasks are added to the <see cref="SequentialTaskAction.Tasks"/> property.</para>
    /// </para>
    /// </remarks>
    public class SequentialTaskAction : ListTaskAction
    {
        public SequentialTaskAction()
        {
            this.Actions = new System.Collections.Generic.List<TaskAction>();
        }

        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.SequentialList;
            }
        }

        public override bool Execute(IXLAVO.Integriti.DbObjects.Contexts.ContextBase context)
        {
            // Starts true, so an empty list succeeds, and any failed child makes the final result
            // false, even one whose error is ignored. For children ok, failed with IgnoreErrors,
            // ok, all three run and the result is false.
            var result = true;
            using (System.Collections.Generic.List<TaskAction>.Enumerator enumerator = this.Actions.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TaskAction item = enumerator.Current;
                    // Children receive this container's Context, while the context argument is
                    // handed on to their Execute.
                    item.SetContext(this.Context);
                    var result_1 = item.Execute(context);
                    // Checked after each child, so a shutdown stops the list before the next child
                    // starts and reports false whatever the earlier results were.
                    if (SchedulerService.Instance.ShuttingDown)
                    {
                        return false;
                    }
                    result &= result_1;
                    if (!result_1)
                    {
                        Log.Write(LogLevel.Error, StringResourceReader.ReadString(10933), new object[] {item});
                        if (!item.IgnoreErrors)
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }

        public override string ActionTypeName()
        {
            return ActionTypeNameFormatter.Format(StringResourceReader.ReadString(10982));
        }

        public override string ToString()
        {
            // The formatted text includes the number of child actions.
            return string.Format(ActionTypeNameFormatter.Format(StringResourceReader.ReadString(11019)), this.Actions.Count);
        }
    }
}
