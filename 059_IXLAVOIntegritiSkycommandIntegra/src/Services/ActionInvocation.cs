/*
 * Defines request objects that each turn one Skycommand command into broadcast messages, and
 * usually audit reviews, through the shared Invoke signature. The base type gives every instance a
 * fresh ID and an originator. GeneralActionInvocation saves a review, then broadcasts an
 * InvokeActionMessage that carries the serialized action and a reference to the user. The
 * unsealed-inputs variant invokes nothing and only broadcasts a failed status message.
 * Isolate-and-arm sends one isolate invocation per input and then the arm invocation.
 */
using IXLAVO.Integriti.DbObjects;
using System;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.ORM.XML;
using System.Collections.Generic;
using Action = IXLAVO.Integriti.DbObjects.Action;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public abstract class ActionInvocation
    {
        /// <summary>
        /// Each instance starts with a new Guid, so invocations get distinct IDs unless a caller
        /// overwrites this one.
        /// </summary>
        private Guid m_ID = Guid.NewGuid();

        public Guid ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        private Guid m_originatorID;

        public Guid OriginatorID
        {
            get { return m_originatorID; }
            set { m_originatorID = value; }
        }

        /// <summary>
        /// Implementations return the ID of the message they broadcast, which callers can use to
        /// match later status replies.
        /// </summary>
        public abstract Guid Invoke(IMessagingServices messagingServices, IReviewManager reviewManager, ISession session, User user);
    }

    public partial class GeneralActionInvocation : ActionInvocation
    {
        private Action m_dboAction;

        public Action DboAction
        {
            get { return m_dboAction; }
            set { m_dboAction = value; }
        }
        private ActionEdgeType m_edge;

        public ActionEdgeType Edge
        {
            get { return m_edge; }
            set { m_edge = value; }
        }

        public GeneralActionInvocation()
        {
        }

        /// <summary>Audit entry for one invocation, tied to the integration transition like api/Reviews/Write.</summary>
        protected Review GetActionInvocationReview(User user, Action action, ActionEdgeType edge)
        {
            // The review has no actor or controller, and its text is the user name followed by the
            // action description for the given edge.
            var review = new Review(DateTimeOffset.Now, (Actor)null, ReviewBase.Transitions.SkycommandIntegration, ReviewBase.Levels.User,
                                    $"{user.Name}: {action.GetActionDescription(edge)}", (ControllerBase)null);
            // Only EntityAction carries an entity, so any other action, or one with no entity,
            // records 0 here. Likewise a missing qualifier records 0 on the next line.
            review.Entity_1_ID = (action as EntityAction)?.Entity?.ID ?? 0;
            review.Entity_2_ID = action.Qualifier?.ID ?? 0;
            return review;
        }

        public override Guid Invoke(IMessagingServices messagingServices, IReviewManager reviewManager, ISession session, User user)
        {
            Review review = GetActionInvocationReview(user, DboAction, Edge);
            // The review is saved before the broadcast, so the audit entry exists even if
            // broadcasting later throws.
            reviewManager.SaveReview(review);

            InvokeActionMessage invokeActionMessage = GetActionInvocationMessage(session, user, DboAction, Edge);
            // Stamping the message with this invocation's ID makes the returned Guid match the
            // broadcast message.
            invokeActionMessage.ID = ID;
            messagingServices.BroadcastMessage(invokeActionMessage);
            return invokeActionMessage.ID;
        }

        protected InvokeActionMessage GetActionInvocationMessage(ISession session, User user, Action action, ActionEdgeType edge)
        {
            // A serializer comes from the session, so the action and user are serialized in that
            // session's context. The user is sent only as a reference.
            DBObjectXMLSerializer xmlSerializer = session.CreateXMLSerializer();
            return new InvokeActionMessage(OriginatorID, xmlSerializer.Serialize(action), xmlSerializer.SerializeRef(user), edge);
        }
    }

    //ARM FAILED SOLUTION
    public class ActionInvocation_FailOnUnsealedInputs : ActionInvocation
    {
        private SkycommandActionStatusMessage.Results m_result;
        private List<string> m_details = new List<string>();


        public List<string> Details
        {
            get { return m_details; }
            set { m_details = value; }
        }

        public SkycommandActionStatusMessage.Results Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        public ActionInvocation_FailOnUnsealedInputs()
        {
        }

        public override Guid Invoke(IMessagingServices messagingServices, IReviewManager reviewManager, ISession session, User user)
        {

            // The status is built straight away as finished and failed, with controller 0. Its ID
            // and RequestID are both this invocation's ID, so the caller gets a reply tied to its
            // own request.
            SkycommandActionStatusMessage actionstatusmessage = new SkycommandActionStatusMessage()
            {
                ID = ID,
                Result = SkycommandActionStatusMessage.Results.Fail_Arm_UnsealedInputs,
                ControllerId = 0,
                Error = InvokeActionStatusMessage.ActionErrors.UnsealedInputs,
                Detail = InvokeActionStatusMessage.ResponseDetail.Request,
                OriginatorID = OriginatorID,
                State = AsyncOperationState.DoneFail,
                Description = "Unsealed Input",
                Details = Details,
                RequestID=ID
            };

            messagingServices.BroadcastMessage(actionstatusmessage);

            return actionstatusmessage.ID;
        }
    }


    //ISOLATE AREA AND ARM SOLUTION
    public class ActionInvocation_IsolateAndArm : GeneralActionInvocation
    {
        /// <summary>
        /// Must be set before Invoke, because the foreach would throw on null.
        /// </summary>
        private List<Input> m_inputToIsolate;
        private AreaActionBase m_armAction;

        public List<Input> InputsToIsolate
        {
            get { return m_inputToIsolate; }
            internal set { m_inputToIsolate = value; }
        }

        public AreaActionBase ArmAction
        {
            get { return m_armAction; }
            internal set { m_armAction = value; }
        }

        public ActionInvocation_IsolateAndArm()
        { }

        public override Guid Invoke(IMessagingServices messagingServices, IReviewManager reviewManager, ISession session, User user)
        {

            // Each input gets its own review and its own isolate message, asserted with TurnOn,
            // before the arm is sent. With two inputs this gives two reviews and three broadcasts
            // in all.
            foreach (var input in InputsToIsolate)
            {

                IsolateAction isolateAction = new IsolateAction()
                {
                    Entity = input,
                    OnAssert = ActionPredicate.TurnOn
                };

                ActionEdgeType edge = ActionEdgeType.Assert;
                Review review = GetActionInvocationReview(user, isolateAction, edge);
                reviewManager.SaveReview(review);
                // These isolate messages do not receive the invocation ID. Only the arm message
                // below carries it.
                messagingServices.BroadcastMessage(GetActionInvocationMessage(session, user, isolateAction, edge));
            }

            // The arm is always sent on the Assert edge, so the inherited Edge property is not
            // used here, and no review is saved for the arm itself.
            InvokeActionMessage invokeActionMessage = GetActionInvocationMessage(session, user, ArmAction, ActionEdgeType.Assert);
            invokeActionMessage.ID = ID;
            messagingServices.BroadcastMessage(invokeActionMessage);
            return invokeActionMessage.ID;
        }
    }
}
