/*
 * Maps the automation comms task to a table, extending the shared printer and automation base and
 * reporting the Automation task type.
 */
using IXLAVO.ORM.Mapping;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [Table, TypeId(CommsTask.CommsTaskType.Automation)]
    public class AutomationCTProgramming : Printer_Automation_CTCommon
    {
        public AutomationCTProgramming() { }

        /// <summary>
        /// Returns the same value given to the TypeId attribute on this class.
        /// </summary>
        public override CommsTask.CommsTaskType Type => CommsTask.CommsTaskType.Automation;
    }
}
