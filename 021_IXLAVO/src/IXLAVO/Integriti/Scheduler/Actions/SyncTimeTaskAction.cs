/*
 * Defines a scheduled task action that asks controllers to query their date and time by
 * broadcasting ControllerOperationMessage requests. The persisted selection is Controllers, a list
 * of ID and name stubs built from full Controller objects when ControllersList is set. When no
 * controllers are selected, a single message with controller ID 0 is broadcast, and otherwise one
 * message is sent per selected stub.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using Scheduling;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public class SyncTimeTaskAction : TaskAction
    {
        private List<Controller> m_controllers = new List<Controller>();

        public SyncTimeTaskAction() : base()
        {
        }

        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.SyncTime;
            }
        }

        /// <summary>
        /// Excluded from XML, so the selection survives serialization only through the Controllers
        /// stubs.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<Controller> ControllersList
        {
            get
            {
                return m_controllers;
            }
            set
            {
                m_controllers = value;
                // Every assignment rebuilds Controllers from scratch, keeping only each
                // controller's Name and ID.
                Controllers = m_controllers.Select(c =>
                {
                    var cont = new ControllerStub();
                    cont.Name = c.Name;
                    cont.ID = c.ID;

                    return cont;
                }).ToList();
            }
        }

        public List<ControllerStub> Controllers { get; set; }

        public override bool Execute(ContextBase context)
        {
            using (var session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
            {
                // A null or empty selection produces one broadcast with ID 0 in place of one per
                // controller.
                if (this.Controllers == null || this.Controllers.Count == 0)
                {
                    var msg = new ControllerOperationMessage();
                    msg.Action = ControllerOperationMessage.Operation.QueryDateTimeWithRetry;
                    msg.ControllerID = 0;
                    SchedulerService.Instance.SchedulerEnvironment.Messaging.BroadcastMessage(msg);
                    return true;
                }
                else
                {
                    foreach (ControllerStub controller in this.Controllers)
                    {
                        var msg = new ControllerOperationMessage();
                        msg.Action = ControllerOperationMessage.Operation.QueryDateTimeWithRetry;
                        // The stub's int ID is narrowed to the message's ushort field.
                        msg.ControllerID = (ushort)controller.ID;
                        SchedulerService.Instance.SchedulerEnvironment.Messaging.BroadcastMessage(msg);
                    }

                    // Always reports success once the messages are broadcast, and no reply from a
                    // controller is awaited here.
                    return true;
                }
            }
        }

        public override string ActionTypeName()
        {
            return StringLoader.GetString("Synchronise_Time");
        }

        public override string ToString()
        {
            if (this.Controllers == null || this.Controllers.Count == 0)
            {
                return StringLoader.GetString("Synchronise_Time_All_Controllers");
            }
            else
            {
                // Names are joined with ", ", so stubs named A and B produce "A, B" inside the
                // localized text.
                var tmp = new List<string>();
                foreach (ControllerStub controller in this.Controllers)
                {
                    tmp.Add(controller.Name);
                }
                return StringLoader.GetString("Synchronise_Time_Named_X", new object[] { string.Join(", ", tmp) });
            }
        }

        public class ControllerStub
        {
            public ControllerStub()
            {
            }

            public int ID { get; set; }

            public string Name { get; set; }
        }
    }
}
