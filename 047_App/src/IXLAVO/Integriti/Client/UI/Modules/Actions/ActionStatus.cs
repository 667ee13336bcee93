/*
 * Tracks the outcome of one action run across controllers. Each controller report goes through
 * UpdateActionStatusDetail, which finds or creates that controller's entry in the binding list. It
 * then stores the entry's description and state and recounts all entries to derive the overall
 * Status.
 */
using App.Schematics;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects.Messages;

namespace IXLAVO.Integriti.Client.UI.Modules.Actions
{
    public class ActionStatus
    {
        /// <summary>
        /// The description attributes supply display text through the converter; None has none.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum State
        {
            None,
            [IRDescription("Running")]
            InProgress,
            [IRDescription("OK")]
            DoneAllOK,
            [IRDescription("Warning")]
            DoneSomeFail,
            [IRDescription("Failed")]
            DoneAllFail,
            [IRDescription("Searching For Controller")]
            SearchingForController
        }

        public ActionStatus(Guid actionID)
        {
            ActionID = actionID;
            DateTime = DateTime.Now;
            Detail = new BindingList<ControllerActionDetail>();
        }

        public ActionStatus(Guid actionID, IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge) : this(actionID)  
        {
            EntityAffected = action is EntityAction ? ((EntityAction)action).Entity : null;
            // Names the state the action takes for the given edge; a null action leaves this
            // empty, and EntityAffected stays null unless the action is an EntityAction.
            ActionPerformed = action != null ? ActionInfo.GetStateName(action.ActionType, action.GetActionToTake(edge)) : "";
        }

        public Guid ActionID { get; set; }

        [IRDisplayName("Entity")]
        public DBObject EntityAffected { get; set; }

        [IRDisplayName("Date Time")]
        public DateTime DateTime { get; private set; }

        [IRDisplayName("Action Performed")]
        public string ActionPerformed { get; set; }

        [IRDisplayName("Status")]
        public State Status { get; set; }

        public BindingList<ControllerActionDetail> Detail { get; set; }

        public void UpdateActionStatusDetail(int controllerId, string description, AsyncOperationState state)
        {
            // Matches on controller ID only; entries without a controller never match.
            ControllerActionDetail detail = Detail.FirstOrDefault(asDetail => asDetail.Controller != null && asDetail.Controller.ID == controllerId);
            if (detail == null)
            {
                detail = new ControllerActionDetail();
                // With an ID of 0 the new detail is updated but never added to the list, so it
                // does not change the counts below.
                if (controllerId != 0)
                {
                    detail.Controller = ClientContext.ClientSession.DataServices.GetObject(typeof(ControllerBase), controllerId) as ControllerBase;

                    Detail.Add(detail);
                }
            }

            detail.Description = description;
            detail.State = state;

            // Counts run over all entries; one entry can count as both completed and failed.
            int cAll = Detail.Count;
            int cDone = 0;
            int cFail = 0;
            foreach (var asDetail in Detail)
            {
                if (asDetail.IsCompleted)
                    cDone++;
                if (asDetail.IsFailed)
                    cFail++;

            }

            // Order matters: any unfinished entry gives InProgress, and an empty list reaches the
            // next branch because 0 < 0 is false. Example: 3 entries all completed with 1 failed
            // gives DoneSomeFail; with 3 failed it gives DoneAllFail.
            if (cDone < cAll)
                Status = State.InProgress;
            else if (cAll == 0)
                Status = State.SearchingForController;
            else if (cFail == 0)
                Status = State.DoneAllOK;
            else if (cFail == cAll)
                Status = State.DoneAllFail;
            else
                Status = State.DoneSomeFail;



        }
    }
}
